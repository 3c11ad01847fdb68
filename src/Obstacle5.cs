/*
 * A projectile aimed once, at construction, at the player's top-left corner; its velocity and
 * rotation are fixed then and it flies in that straight line. While the game is frozen it holds
 * still, and afterwards it resumes its stored velocity. Touching the player deactivates it and
 * costs one health and 30 points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle5 : GameObject
{
    private Vector2 _storedVelocity;
    private bool _isFrozen = false;

    public Obstacle5(Vector2 velocity, SpriteSheet spriteSheet, Player player) : base(velocity, spriteSheet)
    {
        SetVelocity(player);
        SetRotation(player);
    }

    public void Update(Player player)
    {
        base.Update();

        if (GameSettings.IsGameFrozen)
        {
            Velocity = Vector2.Zero;
            _isFrozen = true;
        }
        // The restore must run before the store below; storing first would overwrite the saved
        // velocity with the zero set during the freeze.
        if (!GameSettings.IsGameFrozen && _isFrozen)
        {
            Velocity = _storedVelocity;
            _isFrozen = false;
        }
        if (!GameSettings.IsGameFrozen)
        {
            _storedVelocity = Velocity;
        }

        if (IsCollidingWithOtherCenter(player))
        {
            IsActive = false;
            player.Health -= 1;
            GameSettings.Score -= 30;
            GameSettings.HurtSFX.Play();
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);
    }

    public void SetVelocity(Player player)
    {
        Vector2 playerPosition = player.TopLeftPosition;
        Vector2 distance = playerPosition - TopLeftPosition;
        float length = distance.Length();

        if (length != 0)
            distance.Normalize();

        Velocity = distance * GameSettings.Obstacle5Speed * GameSettings.Difficulty;
    }

    public void SetRotation(Player player)
    {
        Vector2 playerPosition = player.TopLeftPosition;
        Vector2 distance = playerPosition - TopLeftPosition;
        float angle = (float)Math.Atan2(distance.Y, distance.X);

        // Atan2 measures the angle from the +X axis, and adding a quarter turn makes rotation 0
        // mean pointing up. For example, a player straight to the right gives π/2.
        Rotation = angle + MathHelper.PiOver2;
    }
}
