/*
 * The title screen draws the background, the player and the instructions, and lets the player move
 * before play begins. Pressing Enter replaces the current screen with a new game screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FinalGamePD1Version1;

internal class StartupScreen : TextureScreen
{
    public StartupScreen()
    {
        Texture = GameSettings.StartScreenTexture;
    }

    void UpdateScreen()
    {
        if (UserInput.WasKeyPressed(Keys.Enter))
        {
            GameSettings.CurrentScreen = new GameScreen();
        }
    }

    public override void Update(GameTime gameTime)
    {
        base.Update(gameTime);

        // The player and witch are passed in from GameSettings so the player runs its usual update
        // on this screen too.
        GameSettings.Player.Update(GameSettings.Witch, GameSettings.Player);
        UpdateScreen();
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        // The background is drawn first so that the player and the text appear on top of it.
        base.Draw(spriteBatch);
        // Movement input is read here in Draw, not in Update.
        GameSettings.Player.UpdatePosition(GameSettings.Grid, spriteBatch);

        GameSettings.Player.Draw(spriteBatch);
        spriteBatch.DrawString(GameSettings.DefaultFont, "Press Enter to Start\nUse the arrow keys to move around\nand avoid the attacks from the witch.\nRed potions give health\nand purple potions damage the witch.", new Vector2(GameSettings.WindowSize.X / 2 - GameSettings.CellWidth * 4, GameSettings.WindowSize.Y / 2), Color.White);
    }
}
