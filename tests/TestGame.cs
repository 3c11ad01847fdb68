using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using FinalGamePD1Version1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WitchGame.Tests;

/// <summary>
/// The game in a real window (run the tests under Xvfb), played frame by frame on one thread, the
/// one that owns its GL context. A frame is what the game does in Update and Draw, with the given
/// keys held down instead of the keyboard's.
/// </summary>
internal class TestGame : Game1
{
    private static readonly BlockingCollection<Action> Work = new();
    private static TestGame _game;

    static TestGame()
    {
        new Thread(() =>
        {
            foreach (var work in Work.GetConsumingEnumerable())
            {
                work();
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>Runs a test on the game's thread, on a new game at the start screen.</summary>
    public static void Play(Action<TestGame> test)
    {
        ExceptionDispatchInfo failure = null;
        using var done = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try
            {
                if (_game == null)
                {
                    _game = new TestGame();
                    _game.RunOneFrame();
                }
                _game.NewGame();
                test(_game);
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
            done.Set();
        });
        done.Wait();
        failure?.Throw();
    }

    private void NewGame()
    {
        GameSettings.Score = 0;
        GameSettings.Difficulty = 1;
        GameSettings.IsGameStarted = false;
        GameSettings.IsGameFrozen = false;
        GameSettings.Bombs.Clear();
        UserInput.Update(new KeyboardState());
        UserInput.Update(new KeyboardState());
        LoadContent();
    }

    public void Frame(params Keys[] keys)
    {
        UserInput.Update(new KeyboardState(keys));
        GameSettings.CurrentScreen.Update(new GameTime());
        Draw(new GameTime());
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Frame();
        }
    }

    public void Press(Keys key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Frame(key);
            Frame();
        }
    }

    /// <summary>The colour drawn last at a point of the window.</summary>
    public Color Pixel(Vector2 point)
    {
        var pixel = new Color[1];
        GraphicsDevice.GetBackBufferData(new Rectangle((int)point.X, (int)point.Y, 1, 1), pixel, 0, 1);
        return pixel[0];
    }

    /// <summary>The plain colour of a placeholder texture.</summary>
    public static Color ColorOf(Texture2D texture)
    {
        var pixels = new Color[texture.Width * texture.Height];
        texture.GetData(pixels);
        return pixels[0];
    }
}
