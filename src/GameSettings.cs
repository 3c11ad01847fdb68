/*
 * Holds the game's global state in static properties: content loaded once by Game1, layout
 * constants, tuning values, run flags, and the live player, witch, grid and screen. None of it
 * resets itself. Whoever starts a new game must set Score, Difficulty, the flags and Bombs back,
 * as the test harness does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Shared state of the game: the loaded content, the grid's measures, the score and the flags that
/// every screen and obstacle reads.
/// </summary>
internal static class GameSettings
{
    public static Texture2D StartScreenTexture { get; set; }
    public static Texture2D GridTexture { get; set; }
    public static Texture2D PlayerTexture { get; set; }
    public static Texture2D WitchTexture { get; set; }
    public static Texture2D HeartTexture { get; set; }
    public static Texture2D WitchHealthBarTexture { get; set; }
    public static Texture2D DeathScreenTexture { get; set; }
    public static Texture2D WinScreenTexture { get; set; }
    public static Texture2D BombTexture { get; set; }
    public static Texture2D DamageItemTexture { get; set; }
    public static Texture2D HealthItemTexture { get; set; }
    public static Texture2D Obstacle1Texture { get; set; }
    public static Texture2D Obstacle2Texture { get; set; }
    public static Texture2D Obstacle3Texture { get; set; }
    public static Texture2D Obstacle4TextureOff { get; set; }
    public static Texture2D Obstacle4TextureOn { get; set; }
    public static Texture2D Obstacle5Texture { get; set; }
    public static SpriteFont DefaultFont { get; set; }
    public static SoundEffect HurtSFX { get; set; }
    public static SoundEffect PickupSFX { get; set; }
    public static SoundEffect DeathSFX { get; set; }
    public static SoundEffect VictorySFX { get; set; }

    public const int CellWidth = 64;
    public const int CellHeight = 64;
    // One cell of room around the 11 x 11 grid holds the HUD and the witch.
    public const int GridPadding = 64;
    /// <summary>
    /// With 64-pixel cells this is 11 × 64 + 2 × 64 = 832 pixels in each direction.
    /// </summary>
    public static readonly Vector2 WindowSize = new(11 * CellWidth + 2 * GridPadding, 11 * CellHeight + 2 * GridPadding);

    /// <summary>
    /// Difficulty starts at 1 and multiplies obstacle speeds, for example an Obstacle1 piece's 0.5
    /// pixels per update. The tests see one damage item raise it to 1.1.
    /// </summary>
    public static float Difficulty { get; set; } = 1;
    public static int Score { get; set; }
    public const float Obstacle3Speed = 1f;
    public const float Obstacle5Speed = 3f;
    /// <summary>
    /// This value and ItemDespawnRate are counted in frames. The tests see an item appear on frame
    /// 300 and the oldest one vanish on frame 600.
    /// </summary>
    public const int ItemSpawnRate = 300;
    public const int ItemDespawnRate = 600;

    public static bool IsGameStarted { get; set; }
    public static bool IsGameFrozen { get; set; }
    /// <summary>
    /// The list is read-only as a property, so a new game clears it instead of replacing it.
    /// </summary>
    public static List<Bomb> Bombs { get; } = new();

    public static Player Player { get; set; }
    public static Witch Witch { get; set; }
    public static Grid Grid { get; set; }
    public static Screen CurrentScreen { get; set; }
}
