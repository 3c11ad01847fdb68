using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Left on the player's cell with B; it is only updated and drawn.
/// </summary>
internal class Bomb : GameObject
{
    public Bomb(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
