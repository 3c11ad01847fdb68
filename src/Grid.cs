using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// The 11 x 11 playing field; the player is kept inside its rectangle.
/// </summary>
internal class Grid : GameObject
{
    public Grid(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
