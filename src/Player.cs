/*
 * Runs the player during play: it moves one cell per arrow-key press, keeps the player inside the
 * grid, spawns and expires potions, applies pickups, lowers the score over time and draws the HUD.
 * Update runs the timed and collision logic only after the game has started, but the grid clamp
 * runs every time. Items are kept in two lists in spawn order, so index 0 is the oldest and is the
 * first to expire. A damage pickup lowers the witch's health and raises the shared difficulty that
 * scales obstacle speeds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FinalGamePD1Version1;

internal class Player : GameObject
{
    public int Health { get; set; }
    private Random _random = new();
    private int _spawnTimer = GameSettings.ItemSpawnRate;
    private int _currentSpawnTimer = 0;
    private int _despawnTimer = GameSettings.ItemDespawnRate;
    private int _currentDespawnTimer = 0;
    private int _scoreDecreaseTime = 300;
    private int _currentScoreDecreaseTime = 0;
    /// <summary>
    /// Health items never raise health above this value.
    /// </summary>
    private int _maxHealth = 3;

    public List<DamageItem> _damageItems = new();
    public List<HealthItem> _healthItems = new();
    private bool _deathHasBeenPlayed = false;

    public Player(Vector2 velocity, SpriteSheet spriteSheet, int health) : base(velocity, spriteSheet)
    {
        Velocity = velocity;
        Health = health;
    }

    public void Update(Witch witch, Player player)
    {
        base.Update();

        if (GameSettings.IsGameStarted)
        {
            if (!GameSettings.IsGameFrozen)
            {
                // Both item timers pause while the game is frozen, unlike the score timer.
                _currentSpawnTimer++;
                _currentDespawnTimer++;
            }

            // No new items once either the player or the witch is down to health 0 or below.
            if (_currentSpawnTimer >= _spawnTimer && Health > 0 && witch.Health > 0)
            {
                SpawnItem();
                _currentSpawnTimer = 0;
            }

            // At most one item of each kind expires per despawn period, the oldest first, on a
            // timer separate from the spawn timer.
            if (_currentDespawnTimer >= _despawnTimer)
            {
                if (_damageItems.Count != 0)
                {
                    _damageItems[0].IsActive = false;
                    _damageItems.RemoveAt(0);
                }
                if (_healthItems.Count != 0)
                {
                    _healthItems[0].IsActive = false;
                    _healthItems.RemoveAt(0);
                }

                _currentDespawnTimer = 0;
            }

            CheckCollisionWithDamageItem(witch);
            CheckCollisionWithHealthItem();
            CheckIfPlayerIsDead(player);
            DecreaseScore(witch);
            PlaceBomb();
        }

        // This runs even before the game starts, so the player can't leave the grid on the start
        // screen either.
        CheckPlayerBoundaries();
    }

    private void PlaceBomb()
    {
        if (UserInput.WasKeyPressed(Keys.B))
        {
            SpriteSheet spriteSheet = new(GameSettings.BombTexture, TopLeftPosition, new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
            var bomb = new Bomb(spriteSheet);
            // Bombs go into the shared GameSettings list and are updated right here, so they only
            // update while the game has started.
            GameSettings.Bombs.Add(bomb);
        }

        foreach (var bomb in GameSettings.Bombs)
        {
            bomb.Update();
        }
    }

    private void CheckPlayerBoundaries()
    {
        // Acts on GameSettings.Player and clamps each side on its own. For example, with the
        // grid's left edge at 50 and the player at X 30, X is set to 50. The right and bottom
        // sides use the far edge minus the player's size.
        if (GameSettings.Player.TopLeftPosition.X < GameSettings.Grid.TopLeftPosition.X)
        {
            GameSettings.Player.TopLeftPosition = new Vector2(GameSettings.Grid.TopLeftPosition.X,
                GameSettings.Player.TopLeftPosition.Y);
        }
        if (GameSettings.Player.TopLeftPosition.Y < GameSettings.Grid.TopLeftPosition.Y)
        {
            GameSettings.Player.TopLeftPosition = new Vector2(GameSettings.Player.TopLeftPosition.X,
                GameSettings.Grid.TopLeftPosition.Y);
        }
        if (GameSettings.Player.TopLeftPosition.X + GameSettings.Player.Size.X > GameSettings.Grid.TopLeftPosition.X + GameSettings.Grid.Size.X)
        {
            GameSettings.Player.TopLeftPosition = new Vector2(GameSettings.Grid.TopLeftPosition.X + GameSettings.Grid.Size.X - GameSettings.Player.Size.X,
            GameSettings.Player.TopLeftPosition.Y);
        }
        if (GameSettings.Player.TopLeftPosition.Y + GameSettings.Player.Size.Y > GameSettings.Grid.TopLeftPosition.Y + GameSettings.Grid.Size.Y)
        {
            GameSettings.Player.TopLeftPosition = new Vector2(GameSettings.Player.TopLeftPosition.X,
                GameSettings.Grid.TopLeftPosition.Y + GameSettings.Grid.Size.Y - GameSettings.Player.Size.Y);
        }
    }

    private void DecreaseScore(Witch witch)
    {
        // The counter ticks on every call, frozen or not, and deducts only while both player and
        // witch are active. The counter reaches 300 after 300 calls, so the 301st call deducts and
        // resets.
        if (_currentScoreDecreaseTime >= _scoreDecreaseTime && witch.IsActive && IsActive)
        {
            GameSettings.Score -= 5;
            _currentScoreDecreaseTime = 0;
        }
        else
        {
            _currentScoreDecreaseTime += 1;
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        // Hearts, death screen, score and bombs are drawn only after the game has started.
        if (GameSettings.IsGameStarted)
        {
            DrawPlayerHearts(spriteBatch);
            DrawDeathScreen(spriteBatch);
            DrawScore(spriteBatch);
            DrawBombs(spriteBatch);
        }
    }

    private void DrawBombs(SpriteBatch spriteBatch)
    {
        foreach (var bomb in GameSettings.Bombs)
        {
            bomb.Draw(spriteBatch);
        }
    }

    private void DrawScore(SpriteBatch spriteBatch)
    {
        // Placed four cells in from the window's right edge, at the top.
        spriteBatch.DrawString(GameSettings.DefaultFont, $"Score: {GameSettings.Score}", new Vector2(GameSettings.WindowSize.X - GameSettings.CellWidth * 4, 0), Color.White);
    }

    private void DrawDeathScreen(SpriteBatch spriteBatch)
    {
        if (Health <= 0)
        {
            // The box is 4 by 2 cells and is offset by half that size from the window centre, so
            // it is centred; a new end screen is built on every draw.
            SpriteSheet spriteSheet = new(GameSettings.DeathScreenTexture, new Vector2(GameSettings.WindowSize.X / 2 - GameSettings.CellWidth * 2, GameSettings.WindowSize.Y / 2 - GameSettings.CellHeight), new Vector2(GameSettings.CellWidth * 4, GameSettings.CellHeight * 2), 1, 1, 0, 0);
            var deathScreen = new EndScreen(spriteSheet);
            deathScreen.Draw(spriteBatch);
            spriteBatch.DrawString(GameSettings.DefaultFont, "You Died", new Vector2(deathScreen.TopLeftPosition.X + deathScreen.DestinationRectangle.Width / 4, deathScreen.TopLeftPosition.Y + deathScreen.DestinationRectangle.Height / 2.6f), Color.White);
        }
    }

    private void DrawPlayerHearts(SpriteBatch spriteBatch)
    {
        // Draws one heart per health point from the top-left: health 3 puts hearts at X 0, one
        // cell width and two cell widths, and zero or negative health draws none.
        for (int i = 0; i < Health; i++)
        {
            SpriteSheet spriteSheet = new(GameSettings.HeartTexture, new Vector2(i * GameSettings.CellWidth, 0), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
            var playerHeart = new PlayerHeart(spriteSheet);
            playerHeart.Draw(spriteBatch);
        }
    }

    private void CheckIfPlayerIsDead(Player player)
    {
        if (player.Health <= 0)
        {
            player.IsActive = false;
            // The flag keeps the death sound to a single play, while IsActive is set to false on
            // every update.
            if (!_deathHasBeenPlayed)
            {
                GameSettings.DeathSFX.Play();
                _deathHasBeenPlayed = true;
            }
        }
    }

    private void SpawnItem()
    {
        // Results 0 and 1 give a damage item and 2 gives a health item, so damage items come twice
        // as often.
        int itemToSpawn = _random.Next(0, 3);

        if (itemToSpawn == 0 || itemToSpawn == 1)
        {
            // Picks a random cell of the 11 by 11 grid, with padding on both axes; nothing stops
            // an item landing on a cell that is already used.
            SpriteSheet spriteSheet = new SpriteSheet(GameSettings.DamageItemTexture, new Vector2(_random.Next(0, 11) * GameSettings.CellWidth + GameSettings.GridPadding, _random.Next(0, 11) * GameSettings.CellHeight + GameSettings.GridPadding), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
            var damageItem = new DamageItem(spriteSheet);
            _damageItems.Add(damageItem);
        }
        else
        {
            SpriteSheet spriteSheet = new SpriteSheet(GameSettings.HealthItemTexture, new Vector2(_random.Next(0, 11) * GameSettings.CellWidth + GameSettings.GridPadding, _random.Next(0, 11) * GameSettings.CellHeight + GameSettings.GridPadding), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
            var healthItem = new HealthItem(spriteSheet);
            _healthItems.Add(healthItem);
        }
    }

    public void UpdatePosition(Grid grid, SpriteBatch spriteBatch)
    {
        // Keys are checked in this order, so Down wins over Up, Left and Right when several are
        // pressed in one frame. Velocity is zeroed on frames without a press, which gives one cell
        // of movement per press.
        if (UserInput.WasKeyPressed(Keys.Down))
        {
            Velocity = new(0, GameSettings.CellHeight);
        }
        else if (UserInput.WasKeyPressed(Keys.Up))
        {
            Velocity = new(0, -GameSettings.CellHeight);
        }
        else if (UserInput.WasKeyPressed(Keys.Left))
        {
            Velocity = new(-GameSettings.CellWidth, 0);
        }
        else if (UserInput.WasKeyPressed(Keys.Right))
        {
            Velocity = new(GameSettings.CellWidth, 0);
        }
        else
        {
            Velocity = new(0, 0);
        }
    }

    public void CheckCollisionWithDamageItem(Witch witch)
    {
        for (int i = 0; i < _damageItems.Count; i++)
        {
            // A pickup needs the two top-left corners to match exactly, not merely to overlap.
            if (TopLeftPosition.X == _damageItems[i].TopLeftPosition.X && TopLeftPosition.Y == _damageItems[i].TopLeftPosition.Y)
            {
                _damageItems[i].IsActive = false;
                _damageItems.RemoveAt(i);
                witch.Health--;
                // Raising the difficulty speeds up the obstacles, which multiply their velocity by
                // it.
                GameSettings.Difficulty += .1f;
                GameSettings.Score += 100;
                GameSettings.PickupSFX.Play();
                // Returning right after RemoveAt avoids skipping the item that shifted into this
                // index, and limits pickups to one per update.
                return;
            }
        }
    }

    private void CheckCollisionWithHealthItem()
    {
        for (int i = 0; i < _healthItems.Count; i++)
        {
            if (TopLeftPosition.X == _healthItems[i].TopLeftPosition.X && TopLeftPosition.Y == _healthItems[i].TopLeftPosition.Y)
            {
                _healthItems[i].IsActive = false;
                _healthItems.RemoveAt(i);
                if (Health < _maxHealth)
                {
                    Health++;
                }
                // The points are awarded even when health is already full.
                GameSettings.Score += 50;
                GameSettings.PickupSFX.Play();
                return;
            }
        }
    }
}
