/*
 * Plays the real game frame by frame through TestGame and checks what each rule does to shared
 * state and to the pixels drawn. Every test starts a new game at the start screen and usually
 * presses Enter to reach the play screen. Each test then drives keys and frame counts, placing
 * items and obstacles on known cells. Pixels are compared against the first pixel of the texture
 * expected there. Some tests set the witch's delay to int.MaxValue so no attack interferes, and
 * nudge the player one pixel so a spawned item cannot land under it.
 */
using FinalGamePD1Version1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FinalGamePD1Version1.GameSettings;

namespace WitchGame.Tests;

public class GameTests
{
    /// <summary>
    /// One cell as a vector, 64 × 64. Multiplying it by a cell count gives a pixel offset.
    /// </summary>
    private static readonly Vector2 Cell = new(CellWidth, CellHeight);
    private static Player Player => GameSettings.Player;
    private static Witch Witch => GameSettings.Witch;

    /// <summary>
    /// The centre of an object's drawn rectangle, which is the point IsCollidingWithOtherCenter
    /// tests.
    /// </summary>
    private static Vector2 Centre(GameObject gameObject) => gameObject.TopLeftPosition + gameObject.Size / 2;

    private static SpriteSheet SheetAt(Microsoft.Xna.Framework.Graphics.Texture2D texture, Vector2 position) =>
        new(texture, position, Cell, 1, 1, 0, 0);

    /// <summary>
    /// The top-left of the cell one step right of the player. One move right puts the player's
    /// centre inside an item placed here.
    /// </summary>
    private static Vector2 RightOfPlayer => Player.TopLeftPosition + new Vector2(CellWidth, 0);

    // Items land exactly on cells; one pixel off, the player can pick none up by chance.
    private static void KeepOffTheItemCells() => Player.TopLeftPosition += Vector2.One;

    // Attack 1, as the witch launches it.
    private static Obstacle1 LaunchColumn()
    {
        var column = new Obstacle1();
        // DrawObstacle1 never touches its sprite batch, so passing null is enough to generate the
        // four pieces.
        column.DrawObstacle1(null);
        // Once the column is in the witch's list, GameScreen updates and draws it.
        Witch._obstacle1s.Add(column);
        return column;
    }

    private static IEnumerable<GameObject> Items() => Player._damageItems.Concat<GameObject>(Player._healthItems);

    /// <summary>
    /// Counts obstacle groups, not pieces, across the witch's five lists.
    /// </summary>
    private static int ObstacleCount() =>
        Witch._obstacle1s.Count + Witch._obstacle2s.Count + Witch._obstacle3s.Count + Witch._obstacle4s.Count + Witch._obstacle5s.Count;

    [Fact]
    public void StartScreen_ShowsItsPicture_MovesThePlayerOneCellAPress_AndEnterStartsTheGame()
    {
        TestGame.Play(game =>
        {
            Vector2 start = Player.TopLeftPosition;
            // Two frames with Right held make one press, since WasKeyPressed fires only on the
            // frame the key goes down.
            game.Frame(Keys.Right);
            game.Frame(Keys.Right);
            game.Frame();
            Assert.Equal(start + new Vector2(CellWidth, 0), Player.TopLeftPosition);
            // Point (10, 10) lies in the padding, where only the start screen picture is drawn.
            Assert.Equal(TestGame.ColorOf(StartScreenTexture), game.Pixel(new Vector2(10, 10)));
            Assert.Equal(TestGame.ColorOf(PlayerTexture), game.Pixel(Centre(Player)));

            // From row 5, seven Up presses would reach y 384 − 448 = −64, but the player stops at
            // the grid's top edge, y 64.
            game.Press(Keys.Up, 7);
            Assert.Equal(GridPadding, Player.TopLeftPosition.Y);
            Assert.IsType<StartupScreen>(CurrentScreen);

            game.Frame(Keys.Enter);
            Assert.IsType<GameScreen>(CurrentScreen);
            Assert.True(IsGameStarted);
        });
    }

    [Fact]
    public void Game_MovesThePlayerOneCellAPress_AndKeepsItOnTheGrid()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Vector2 start = Player.TopLeftPosition;
            // Press holds the key for one frame and releases it for the next, so each call is
            // exactly one move.
            game.Press(Keys.Down);
            Assert.Equal(start + new Vector2(0, CellHeight), Player.TopLeftPosition);

            // Starting from row 6 and column 5, six more moves each way would pass row and column
            // 10. The player is held at the bottom-right cell instead, 64 + 10 × 64 = 704 on both
            // axes.
            game.Press(Keys.Down, 6);
            game.Press(Keys.Right, 6);
            Assert.Equal(new Vector2(GridPadding) + Cell * 10, Player.TopLeftPosition);
        });
    }

    [Fact]
    public void Items_AppearOnACellEverySpawnPeriod_AndTheOldestGoesEveryDespawnPeriod()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            // An attack delay that never runs out keeps obstacles out of this test.
            Witch._delay = int.MaxValue;
            KeepOffTheItemCells();

            // After 299 frames there is nothing, and the next frame, number 300, spawns the first
            // item.
            game.Frames(ItemSpawnRate - 1);
            Assert.Empty(Items());
            game.Frame();
            GameObject item = Assert.Single(Items());
            // Converting the item's position back to cell units: whole numbers from 0 to 10 mean
            // it sits exactly on a grid cell.
            Vector2 cell = (item.TopLeftPosition - new Vector2(GridPadding)) / Cell;
            Assert.Equal(new Vector2(MathF.Floor(cell.X), MathF.Floor(cell.Y)), cell);
            Assert.InRange(cell.X, 0, 10);
            Assert.InRange(cell.Y, 0, 10);

            // 600 − 300 − 1 = 299 more frames reach frame 599, where the item is still active.
            // Frame 600 removes it.
            game.Frames(ItemDespawnRate - ItemSpawnRate - 1);
            Assert.True(item.IsActive);
            game.Frame();
            Assert.False(item.IsActive);
            Assert.DoesNotContain(item, Items());
        });
    }

    [Fact]
    public void DamageItem_CostsTheWitchOneHealth_RaisesDifficulty_AndScores100()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            // Adding the item straight to the player's list makes it drawn on the next frame.
            Player._damageItems.Add(new DamageItem(SheetAt(DamageItemTexture, RightOfPlayer)));
            game.Frame();
            Assert.Equal(TestGame.ColorOf(DamageItemTexture), game.Pixel(RightOfPlayer + Cell / 2));
            // Stepping onto the item takes the witch from 5 health to 4, difficulty from 1 to 1.1,
            // and the score from 0 to 100.
            game.Press(Keys.Right);

            Assert.Equal(4, Witch.Health);
            Assert.Equal(1.1f, Difficulty, 0.0001f);
            Assert.Equal(100, Score);
            Assert.Empty(Player._damageItems);
        });
    }

    [Fact]
    public void HealthItem_GivesOneHealthUpToThree_AndScores50Always()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Player.Health = 2;
            Player._healthItems.Add(new HealthItem(SheetAt(HealthItemTexture, RightOfPlayer)));
            game.Frame();
            Assert.Equal(TestGame.ColorOf(HealthItemTexture), game.Pixel(RightOfPlayer + Cell / 2));
            // At health 2 the potion restores to 3 and adds 50. A second potion at full health
            // still scores 50 but leaves health at 3.
            game.Press(Keys.Right);
            Assert.Equal(3, Player.Health);
            Assert.Equal(50, Score);

            Player._healthItems.Add(new HealthItem(SheetAt(HealthItemTexture, RightOfPlayer)));
            game.Press(Keys.Right);
            Assert.Equal(3, Player.Health);
            Assert.Equal(100, Score);
        });
    }

    [Fact]
    public void Witch_AttacksEvery200Frames_AndAHitCostsOneHeartAnd30ScoreOnce()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            // A motionless Obstacle3 on the player's cell hits on the next frame, taking health
            // from 3 to 2 and the score to −30.
            Witch._obstacle3s.Add(new Obstacle3(Vector2.Zero, SheetAt(Obstacle3Texture, Player.TopLeftPosition)));
            game.Frame();
            Assert.Equal(2, Player.Health);
            Assert.Equal(-30, Score);
            // The same obstacle does not hit twice, even though it stays in its list.
            game.Frame();
            Assert.Equal(2, Player.Health);

            // Counting the two frames above, 199 frames have passed since Enter. The 200th
            // launches the witch's first attack and adds a second group.
            game.Frames(197);
            Assert.Equal(1, ObstacleCount());
            game.Frame();
            Assert.Equal(2, ObstacleCount());
        });
    }

    [Fact]
    public void Score_FallsBy5Every301Frames_OnlyWhileTheWitchLives()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Witch._delay = int.MaxValue;
            KeepOffTheItemCells();
            // The score holds for 300 frames, and frame 301 takes 5 off.
            game.Frames(300);
            Assert.Equal(0, Score);
            game.Frame();
            Assert.Equal(-5, Score);

            // With the witch inactive, another 301 frames leave the score unchanged.
            Witch.IsActive = false;
            game.Frames(301);
            Assert.Equal(-5, Score);
        });
    }

    [Fact]
    public void Hud_DrawsAHeartPerHealthPoint_TheScore_AndABarCellPerWitchHealthPoint()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Player.Health = 2;
            game.Frame();

            // At health 2, the point at x 96 in the top padding row falls on a heart, and the
            // point at x 160 does not.
            Assert.Equal(TestGame.ColorOf(HeartTexture), game.Pixel(new Vector2(CellWidth * 1.5f, CellHeight - 5)));
            Assert.NotEqual(TestGame.ColorOf(HeartTexture), game.Pixel(new Vector2(CellWidth * 2.5f, CellHeight - 5)));
            // The bar should end at 64 + 32 + 64 per witch health point, which is 416 at 5 health.
            // Points 5 pixels either side of that edge are sampled.
            float barEnd = GridPadding + CellWidth / 2 + CellWidth * Witch.Health;
            Assert.Equal(TestGame.ColorOf(WitchHealthBarTexture), game.Pixel(new Vector2(barEnd - 5, 20)));
            Assert.NotEqual(TestGame.ColorOf(WitchHealthBarTexture), game.Pixel(new Vector2(barEnd + 5, 20)));
            // The score text is found as any white pixel in a 192 × 32 box starting at x 832 − 256
            // = 576.
            var scoreArea = new Color[CellWidth * 3 * CellHeight / 2];
            game.GraphicsDevice.GetBackBufferData(new Rectangle((int)WindowSize.X - CellWidth * 4, 0, CellWidth * 3, CellHeight / 2), scoreArea, 0, scoreArea.Length);
            Assert.Contains(Color.White, scoreArea);
        });
    }

    [Fact]
    public void B_LeavesABombDrawnOnThePlayersCell()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Vector2 cell = Player.TopLeftPosition;
            // B leaves the bomb on the current cell. Moving left afterwards shows that the bomb
            // stays where it was dropped.
            game.Frame(Keys.B);
            game.Press(Keys.Left);

            Assert.Equal(cell, Assert.Single(Bombs).TopLeftPosition);
            Assert.Equal(TestGame.ColorOf(BombTexture), game.Pixel(cell + Cell / 2));
        });
    }

    [Fact]
    public void P_FreezesObstaclesTheAttackCountdownAndItemTimers_AndPAgainResumesThem()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            KeepOffTheItemCells();
            var projectile = new Obstacle5(Vector2.Zero, new SpriteSheet(Obstacle5Texture, Vector2.Zero, Cell, 1, 1, 0, 0), Player);
            Witch._obstacle5s.Add(projectile);
            // The projectile's velocity is recorded as its per-frame step before any frame runs.
            Vector2 step = projectile.Velocity;
            Assert.NotEqual(Vector2.Zero, step);
            game.Frame();

            game.Frame(Keys.P);
            Assert.True(IsGameFrozen);
            Vector2 frozenAt = projectile.TopLeftPosition;
            int delay = Witch._currentDelay;
            // A freeze held for longer than one spawn period must stop the projectile, the witch's
            // countdown and the item spawner.
            game.Frames(ItemSpawnRate + 1);
            Assert.Equal(frozenAt, projectile.TopLeftPosition);
            Assert.Equal(delay, Witch._currentDelay);
            Assert.Empty(Items());

            // After pressing P again plus one more frame, the game is running: the projectile is
            // one step further and the countdown two frames further.
            game.Frame(Keys.P);
            game.Frame();
            Assert.False(IsGameFrozen);
            Assert.Equal(frozenAt + step, projectile.TopLeftPosition);
            Assert.Equal(delay + 2, Witch._currentDelay);
        });
    }

    [Fact]
    public void Death_ShowsYouDied_ClearsEveryObstacle_AndStopsItems()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Obstacle1 column = LaunchColumn();
            // With one health left, an Obstacle3 on the player's cell kills the player. Two frames
            // let the death take effect and the end screen draw.
            Player.Health = 1;
            Witch._obstacle3s.Add(new Obstacle3(Vector2.Zero, SheetAt(Obstacle3Texture, Player.TopLeftPosition)));
            game.Frames(2);

            Assert.False(Player.IsActive);
            Assert.All(column._obstacle1Pieces, piece => Assert.False(piece.IsActive));
            // One cell up and left of the window centre lies on the end-screen panel.
            Assert.Equal(TestGame.ColorOf(DeathScreenTexture), game.Pixel(WindowSize / 2 - Cell));
            // After death, no item spawns even across a whole spawn period.
            game.Frames(ItemSpawnRate);
            Assert.Empty(Items());
        });
    }

    [Fact]
    public void Victory_RemovesTheWitch_ShowsYouWin_AndClearsEveryObstacle()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Obstacle1 column = LaunchColumn();
            // With the witch at 1 health, a damage item under the player wins the game on the next
            // frame.
            Witch.Health = 1;
            Player._damageItems.Add(new DamageItem(SheetAt(DamageItemTexture, Player.TopLeftPosition)));
            game.Frame();

            Assert.False(Witch.IsActive);
            // Once the witch is inactive, her centre no longer shows her colour.
            Assert.NotEqual(TestGame.ColorOf(WitchTexture), game.Pixel(Centre(Witch)));
            Assert.Equal(TestGame.ColorOf(WinScreenTexture), game.Pixel(WindowSize / 2 - Cell));
            Assert.All(column._obstacle1Pieces, piece => Assert.False(piece.IsActive));
        });
    }

    [Fact]
    public void Obstacle1_FallsAsAColumnOfFour_StandsStillWhileFrozen_AndAHitClearsTheGroup()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            Obstacle1 column = LaunchColumn();
            List<Obstacle1Piece> pieces = column._obstacle1Pieces.ToList();
            Assert.Equal(4, pieces.Count);
            Assert.All(pieces, piece => Assert.Equal(pieces[0].TopLeftPosition.X, piece.TopLeftPosition.X));
            // The pieces sit at rows 0 to 3 counted from the window's top, not the grid's, one
            // cell apart.
            Assert.Equal(new[] { 0f, CellHeight, CellHeight * 2, CellHeight * 3 }, pieces.Select(piece => piece.TopLeftPosition.Y));

            game.Frame();
            // One frame at difficulty 1 moves each piece half a pixel down.
            Assert.Equal(0.5f, pieces[0].TopLeftPosition.Y);
            Assert.Equal(TestGame.ColorOf(Obstacle1Texture), game.Pixel(Centre(pieces[1])));
            game.Frame(Keys.P);
            // Ten frozen frames leave the piece at 0.5.
            game.Frames(10);
            Assert.Equal(0.5f, pieces[0].TopLeftPosition.Y);
            game.Frame(Keys.P);

            // Moving onto the last piece shows that a hit on any single piece empties the whole
            // column.
            Player.TopLeftPosition = pieces[3].TopLeftPosition;
            game.Frame();
            Assert.Equal(2, Player.Health);
            Assert.Equal(-30, Score);
            Assert.Empty(column._obstacle1Pieces);
        });
    }

    [Fact]
    public void Obstacle4_HurtsOnlyAfterItSwitchesOn()
    {
        TestGame.Play(game =>
        {
            game.Frame(Keys.Enter);
            var cluster = new Obstacle4();
            cluster.DrawObstacle4(null);
            Witch._obstacle4s.Add(cluster);
            // The player stands on a piece of a fresh cluster, which must not hurt on the first
            // frame.
            Player.TopLeftPosition = cluster._obstacle4Pieces[0].TopLeftPosition;

            game.Frame();
            Assert.Equal(3, Player.Health);
            // The delay of 400 counts once per piece, and a cluster has at least 4.
            game.Frames(400 / 4);
            Assert.Equal(2, Player.Health);
            // After the hit, the cluster's pieces are all removed.
            Assert.Empty(cluster._obstacle4Pieces);
        });
    }

    [Fact]
    public void AnimatedSheets_StepThroughTheirFramesEvery30Updates_AndRoundAgain()
    {
        TestGame.Play(game =>
        {
            // One row of two frames, each held for 30 updates, looping over frames 0 and 1.
            var sheet = new SpriteSheetAnimation(Obstacle2Texture, Vector2.Zero, Cell, 1, 2, 0, 0, 30, 0, 1);
            int frameWidth = Obstacle2Texture.Width / 2;
            // 29 updates keep frame 0. The 30th moves to frame 1 at x = width / 2, and 30 more
            // wrap back to frame 0.
            for (int i = 0; i < 29; i++) sheet.Update();
            Assert.Equal(0, sheet.SourceRectangle.X);
            sheet.Update();
            Assert.Equal(new Rectangle(frameWidth, 0, frameWidth, Obstacle2Texture.Height), sheet.SourceRectangle);
            for (int i = 0; i < 30; i++) sheet.Update();
            Assert.Equal(0, sheet.SourceRectangle.X);
        });
    }
}
