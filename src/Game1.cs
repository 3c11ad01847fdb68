/*
 * Sets up the window and content, then runs the loop that drives whichever screen is current.
 * LoadContent puts every texture, font and sound into GameSettings, then builds the grid, player
 * and witch from them and starts on a StartupScreen. Screens and objects read all of this back
 * from GameSettings, so LoadContent must finish before any screen updates. Each Update hands the
 * keyboard to UserInput before the current screen updates. Draw clears to black and lets the
 * current screen draw inside a single SpriteBatch Begin/End pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FinalGamePD1Version1;

public class Game1 : Game
{
    private GraphicsDeviceManager _graphics;
    private SpriteBatch _spriteBatch;

    public Game1()
    {
        _graphics = new GraphicsDeviceManager(this);
        Content.RootDirectory = "Content";
        IsMouseVisible = true;
    }

    protected override void Initialize()
    {
        // The window size comes from GameSettings: 11 cells plus padding on both sides, 11 × 64 +
        // 2 × 64 = 832 pixels each way.
        _graphics.PreferredBackBufferWidth = (int)GameSettings.WindowSize.X;
        _graphics.PreferredBackBufferHeight = (int)GameSettings.WindowSize.Y;
        _graphics.ApplyChanges();

        base.Initialize();
    }

    protected override void LoadContent()
    {
        _spriteBatch = new SpriteBatch(GraphicsDevice);

        GameSettings.StartScreenTexture = Content.Load<Texture2D>("StartScreen");
        GameSettings.GridTexture = Content.Load<Texture2D>("Grid");
        GameSettings.PlayerTexture = Content.Load<Texture2D>("Player");
        GameSettings.WitchTexture = Content.Load<Texture2D>("Witch");
        GameSettings.HeartTexture = Content.Load<Texture2D>("Heart");
        GameSettings.WitchHealthBarTexture = Content.Load<Texture2D>("WitchHealthBar");
        GameSettings.DeathScreenTexture = Content.Load<Texture2D>("DeathScreen");
        GameSettings.WinScreenTexture = Content.Load<Texture2D>("WinScreen");
        GameSettings.BombTexture = Content.Load<Texture2D>("Bomb");
        GameSettings.DamageItemTexture = Content.Load<Texture2D>("DamageItem");
        GameSettings.HealthItemTexture = Content.Load<Texture2D>("HealthItem");
        GameSettings.Obstacle1Texture = Content.Load<Texture2D>("Obstacle1");
        GameSettings.Obstacle2Texture = Content.Load<Texture2D>("Obstacle2");
        GameSettings.Obstacle3Texture = Content.Load<Texture2D>("Obstacle3");
        GameSettings.Obstacle4TextureOff = Content.Load<Texture2D>("Obstacle4Off");
        GameSettings.Obstacle4TextureOn = Content.Load<Texture2D>("Obstacle4On");
        GameSettings.Obstacle5Texture = Content.Load<Texture2D>("Obstacle5");
        GameSettings.DefaultFont = Content.Load<SpriteFont>("DefaultFont");
        GameSettings.HurtSFX = Content.Load<SoundEffect>("Hurt");
        GameSettings.PickupSFX = Content.Load<SoundEffect>("Pickup");
        GameSettings.DeathSFX = Content.Load<SoundEffect>("Death");
        GameSettings.VictorySFX = Content.Load<SoundEffect>("Victory");

        Vector2 cellSize = new(GameSettings.CellWidth, GameSettings.CellHeight);
        // The grid is one frame drawn one padding in from the top-left and spans 11 × 11 cells,
        // 704 pixels square.
        GameSettings.Grid = new Grid(new SpriteSheet(GameSettings.GridTexture, new Vector2(GameSettings.GridPadding), cellSize * 11, 1, 1, 0, 0));
        // The player starts on the middle cell, the witch in the padding row above the grid.
        GameSettings.Player = new Player(Vector2.Zero, new SpriteSheet(GameSettings.PlayerTexture, new Vector2(GameSettings.GridPadding) + cellSize * 5, cellSize, 1, 1, 0, 0), 3);
        // The witch sits at x = 64 + 7 × 64 = 512 and y 0, in the top padding row.
        GameSettings.Witch = new Witch(Vector2.Zero, new SpriteSheet(GameSettings.WitchTexture, new Vector2(GameSettings.GridPadding + GameSettings.CellWidth * 7, 0), cellSize, 1, 1, 0, 0), 5);
        // This replaces any earlier screen. The test harness calls LoadContent again so that each
        // test gets a fresh player, witch and start screen.
        GameSettings.CurrentScreen = new StartupScreen();
    }

    protected override void Update(GameTime gameTime)
    {
        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
            Exit();

        // This must run before the screen's Update so that WasKeyPressed compares this frame's
        // keys with the last frame's.
        UserInput.Update(Keyboard.GetState());
        GameSettings.CurrentScreen.Update(gameTime);

        base.Update(gameTime);
    }

    protected override void Draw(GameTime gameTime)
    {
        GraphicsDevice.Clear(Color.Black);

        _spriteBatch.Begin();
        GameSettings.CurrentScreen.Draw(_spriteBatch);
        _spriteBatch.End();

        base.Draw(gameTime);
    }
}
