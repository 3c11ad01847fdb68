/*
 * Builds a cluster of 4 to 7 static pieces on an 11 by 11 grid, using the same one-axis random
 * walk from a random start cell. Pieces start with the off texture and are harmless. Once the
 * switch counter reaches 400, every piece shows the on texture, and touching one costs one health
 * and 30 points and removes the cluster. When the lifetime counter reaches 5000, every piece is
 * deactivated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal class Obstacle4
{
    public Vector2 Velocity { get; set; }
    private Random _random = new();
    private bool _generationStarted = false;
    private bool _generationFinished = false;
    private int _switchOnTimer = 400;
    private int _switchOnCurrentTime;
    private int _maxTimeToLive = 5000;
    private int _timeToLive = 0;

    List<int> _usedXPositions = new();
    List<int> _usedYPositions = new();
    public List<Obstacle4Piece> _obstacle4Pieces = new();

    public void Update(Player player)
    {
        foreach (var obstacle in _obstacle4Pieces)
        {
            obstacle.Update();

            // Both counters advance once per piece per update, not once per update. With 5 pieces
            // the switch turns on after 80 unfrozen updates (400 / 5), and nothing advances while
            // the list is empty.
            DisableAfterTimeToLive();
            UpdateSwitch();

            // Contact hurts only once the switch is on; before that the player can stand on a
            // piece unharmed.
            if (obstacle.IsCollidingWithOtherCenter(player) && _switchOnCurrentTime >= _switchOnTimer)
            {
                obstacle.IsActive = false;
                // The break is needed because Clear changed the list being enumerated.
                _obstacle4Pieces.Clear();
                player.Health -= 1;
                GameSettings.Score -= 30;
                GameSettings.HurtSFX.Play();
                break;
            }
        }

    }

    private void UpdateSwitch()
    {
        if (_switchOnCurrentTime >= _switchOnTimer)
        {
            foreach (var piece in _obstacle4Pieces)
            {
                // Once on, the texture is reassigned on every call, not only at the moment of
                // switching.
                piece.SpriteSheet.Texture = GameSettings.Obstacle4TextureOn;
            }
        }
        else
        {
            if (!GameSettings.IsGameFrozen)
            {
                _switchOnCurrentTime++;
            }
        }
    }

    private void DisableAfterTimeToLive()
    {
        if (!GameSettings.IsGameFrozen)
        {
            _timeToLive++;
        }

        if (_timeToLive >= _maxTimeToLive)
        {
            foreach (var piece in _obstacle4Pieces)
            {
                piece.IsActive = false;
                // Resetting the count means another 5000 counts must pass before the next
                // deactivation.
                _timeToLive = 0;
            }
        }
    }

    public void DrawObstacle4(SpriteBatch spriteBatch)
    {
        // Next's upper bound is exclusive, which gives 4 to 7 pieces and start coordinates from 0
        // to 10.
        int pieceCount = _random.Next(4, 8);
        int currentPieceCount = 0;
        int startingLocationX = _random.Next(0, 11);
        int startingLocationY = _random.Next(0, 11);

        GenerateObstacle4(startingLocationX, startingLocationY, pieceCount, spriteBatch, currentPieceCount);


    }

    public void GenerateObstacle4
        (int startingLocationX, int startingLocationY, int pieceCount, SpriteBatch spriteBatch, int currentPieceCount)
    {
        for (int i = 0; i < pieceCount; i++)
        {
            // Each piece walks from the same start cell, not from the previous piece.
            int x = startingLocationY;
            int y = startingLocationX;

            DecideVerticalOrHorizontalShift(ref x, ref y);

            _usedXPositions.Add(x);
            _usedYPositions.Add(y);

            GenerateObstacle4Piece(x, y);

            // This is set only after the first piece, which therefore sits on the start cell
            // unshifted.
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

                // Steps left or right until the column is unused and within 0 to 10; with at most
                // 7 pieces on 11 columns a free column exists.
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
        foreach (var obstacle in _obstacle4Pieces)
        {
            obstacle.Draw(spriteBatch);
        }
    }

    private void GenerateObstacle4Piece(int x, int y)
    {
        // Grid padding is added on both axes, and the piece starts with the off texture and has no
        // velocity.
        SpriteSheet spriteSheet = new(GameSettings.Obstacle4TextureOff, new Vector2(x * GameSettings.CellWidth + GameSettings.GridPadding, y * GameSettings.CellHeight + GameSettings.GridPadding), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
        var obstacle = new Obstacle4Piece(spriteSheet);
        _obstacle4Pieces.Add(obstacle);
    }
}
