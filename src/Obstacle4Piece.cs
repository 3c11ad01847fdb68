/*
 * A grid piece built from a sprite sheet alone, with no velocity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle4Piece : GameObject
{
    public Obstacle4Piece(SpriteSheet spriteSheet) : base(spriteSheet)
    {
    }

}
