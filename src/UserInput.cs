using Microsoft.Xna.Framework.Input;

namespace FinalGamePD1Version1;

/// <summary>
/// Keyboard state of this update and the last one; the game hands it the state once per Update.
/// </summary>
internal static class UserInput
{
    private static KeyboardState _previousState;
    private static KeyboardState _currentState;

    public static void Update(KeyboardState state)
    {
        _previousState = _currentState;
        _currentState = state;
    }

    // True only on the update on which the key went down.
    public static bool WasKeyPressed(Keys key)
    {
        return _currentState.IsKeyDown(key) && _previousState.IsKeyUp(key);
    }
}
