/*
 * Adds nothing to GameObject; Player draws one per health point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class PlayerHeart : GameObject
{
    public PlayerHeart(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }
}
