/*
 * A homing obstacle that re-aims at the player's top-left corner on every unfrozen update and
 * holds still while the game is frozen. It expires after 1000 unfrozen updates, and touching the
 * player deactivates it and costs one health and 30 points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle3 : GameObject
{
    private int _maxTimeToLive = 1000;
    private int _timeToLive = 0;

    public Obstacle3(Vector2 velocity, SpriteSheet spriteSheet) : base(velocity, spriteSheet)
    {

    }

    public void Update(Player player)
    {
        base.Update();
        if (!GameSettings.IsGameFrozen)
        {
            SetVelocity(player);
        }

        if (GameSettings.IsGameFrozen)
        {
            Velocity = Vector2.Zero;
        }

        DisableAfterTimeToLive();

        if (IsCollidingWithOtherCenter(player))
        {
            IsActive = false;
            player.Health -= 1;
            GameSettings.Score -= 30;
            GameSettings.HurtSFX.Play();
        }
    }

    private void DisableAfterTimeToLive()
    {
        if (!GameSettings.IsGameFrozen)
        {
            // Frozen updates don't count toward the 1000-update lifetime.
            _timeToLive++;
        }

        if (_timeToLive >= _maxTimeToLive)
        {
            IsActive = false;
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

        // Normalizing a zero vector would give NaN; skipping it leaves the velocity at zero when
        // the obstacle sits exactly on the player.
        if (length != 0)
            distance.Normalize();

        Velocity = distance * GameSettings.Obstacle3Speed * GameSettings.Difficulty;
    }
}
