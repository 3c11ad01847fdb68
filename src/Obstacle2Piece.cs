/*
 * Moves the piece by its velocity on each update unless the game is frozen, and deactivates it
 * once its left edge passes the window's right edge, whether frozen or not.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle2Piece : GameObject
{
    public Obstacle2Piece(Vector2 velocity, SpriteSheet spriteSheet) : base(velocity, spriteSheet)
    {
    }

    public override void Update()
    {
        if (!GameSettings.IsGameFrozen)
        {
            TopLeftPosition += Velocity;
        }

        if (TopLeftPosition.X > GameSettings.WindowSize.X)
        {
            IsActive = false;
        }
    }
}
