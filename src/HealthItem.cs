using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Red potion; picking it up gives the player one health, at most 3.
/// </summary>
internal class HealthItem : GameObject
{
    public HealthItem(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
