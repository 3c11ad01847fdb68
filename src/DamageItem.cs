using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Purple potion; picking it up costs the witch one health.
/// </summary>
internal class DamageItem : GameObject
{
    public DamageItem(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
