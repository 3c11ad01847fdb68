/*
 * Builds a four-piece obstacle on an 11 by 11 cell grid, moves it and checks it against the
 * player. DrawObstacle2 picks a random start row, and GenerateObstacle2 places each piece by a
 * random walk from column 0 along one axis. Used columns and rows are recorded so that a shifted
 * piece takes a new one. The pieces then drift right, Update tests each against the player, and
 * DrawFinishedObstacle draws whatever the list still holds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle2
{
    public Vector2 Velocity { get; set; }
    private Random _random = new();
    private bool _generationStarted = false;
    private bool _generationFinished = false;
    /// <summary>
    /// Taken columns and rows are kept in separate lists; a shifted coordinate must be absent from
    /// its own list and lie in 0 to 10.
    /// </summary>
    List<int> _usedXPositions = new();
    List<int> _usedYPositions = new();
    public List<Obstacle2Piece> _obstacle2Pieces = new();

    public void Update(Player player)
    {
        foreach (var obstacle in _obstacle2Pieces)
        {
            obstacle.Update();

            // At the first piece that touches the player, the whole obstacle vanishes and the
            // player loses one health and 30 points.
            if (obstacle.IsCollidingWithOtherCenter(player))
            {
                obstacle.IsActive = false;
                _obstacle2Pieces.Clear();
                player.Health -= 1;
                GameSettings.Score -= 30;
                GameSettings.HurtSFX.Play();
                // Leaving the loop is required because Clear changed the list being enumerated,
                // and continuing the foreach would throw.
                break;
            }
        }
    }

    public void DrawObstacle2(SpriteBatch spriteBatch)
    {
        int pieceCount = 4;
        int currentPieceCount = 0;
        int startingLocation = _random.Next(0, 11);

        GenerateObstacle2(startingLocation, pieceCount, spriteBatch, currentPieceCount);


    }

    public void GenerateObstacle2
        (int startingLocation, int pieceCount, SpriteBatch spriteBatch, int currentPieceCount)
    {
        for (int i = 0; i < pieceCount; i++)
        {
            // Every piece restarts from column 0 of the start row, so each is a walk from the same
            // origin and not from the previous piece.
            int y = startingLocation;
            int x = 0;

            DecideVerticalOrHorizontalShift(ref x, ref y);

            _usedXPositions.Add(x);
            _usedYPositions.Add(y);

            GenerateObstacle2Piece(x, y);

            // This is set only after the first piece, so that piece stays at (0, start) unshifted.
            _generationStarted = true;

            currentPieceCount++;

            if (currentPieceCount >= pieceCount)
            {
                _generationStarted = false;
                _generationFinished = true;
            }
        }
    }

    private void DecideVerticalOrHorizontalShift(ref int x, ref int y)
    {
        if (_generationStarted && !_generationFinished)
        {
            int xOrYValueCheck = _random.Next(0, 2);

            if (xOrYValueCheck == 0)
            {
                x = ShiftHorizontally(x);

                // Example: from x 0 a shift gives -1 or 1; -1 is out of range and steps again to
                // -2 or 0, and 0 is already used, so the walk goes on until it reaches an unused
                // column from 1 to 10.
                while (_usedXPositions.Contains(x) || !(x <= 10 && x >= 0))
                {
                    x = ShiftHorizontally(x);
                }
            }
            else
            {
                y = ShiftVertically(y);

                while (_usedYPositions.Contains(y) || !(y <= 10 && y >= 0))
                {
                    y = ShiftVertically(y);
                }
            }
        }
    }

    private int ShiftVertically(int y)
    {
        int yDown = _random.Next(0, 2);

        if (yDown == 0)
        {
            y--;
        }
        else
        {
            y++;
        }

        return y;
    }

    private int ShiftHorizontally(int x)
    {
        int xRight = _random.Next(0, 2);

        if (xRight == 0)
        {
            x--;
        }
        else
        {
            x++;
        }

        return x;
    }

    public void DrawFinishedObstacle(SpriteBatch spriteBatch)
    {
        foreach (var obstacle in _obstacle2Pieces)
        {
            obstacle.Draw(spriteBatch);
        }
    }

    private void GenerateObstacle2Piece(int x, int y)
    {
        // Cell coordinates become pixels through the cell size, with grid padding added only on Y.
        SpriteSheet spriteSheet = new SpriteSheetAnimation(GameSettings.Obstacle2Texture, new Vector2(x * GameSettings.CellWidth, y * GameSettings.CellHeight + GameSettings.GridPadding), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 2, 0, 0, 30, 0, 1);
        // The piece moves right by half a pixel per update times the difficulty, so 0.75 at
        // difficulty 1.5.
        var obstacle = new Obstacle2Piece(GameSettings.Difficulty * new Vector2(.5f, 0), spriteSheet);
        _obstacle2Pieces.Add(obstacle);
    }
}
