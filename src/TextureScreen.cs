/*
 * Fills the whole window with the start screen texture, stretched over a rectangle from the origin
 * to the window size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class TextureScreen : Screen
{
    public Texture2D Texture { get; set; }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        spriteBatch.Draw(GameSettings.StartScreenTexture, new Rectangle(0, 0, (int)GameSettings.WindowSize.X, (int)GameSettings.WindowSize.Y), Color.White);
    }
}
