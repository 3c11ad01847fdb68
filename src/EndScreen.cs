using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Panel behind the "You Died" and "You Win!" text.
/// </summary>
internal class EndScreen : GameObject
{
    public EndScreen(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
