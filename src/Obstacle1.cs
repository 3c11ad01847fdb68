using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// A column of four pieces entering from the window's top edge. Every piece moves down, and a hit
/// on any one piece removes the whole group.
/// </summary>
internal class Obstacle1
{
    private Random _random = new();
    public List<Obstacle1Piece> _obstacle1Pieces = new();

    public void Update(Player player)
    {
        foreach (var obstacle in _obstacle1Pieces)
        {
            obstacle.Update();

            if (obstacle.IsCollidingWithOtherCenter(player))
            {
                obstacle.IsActive = false;
                // Clear invalidates the enumerator, so the loop must break right after it.
                _obstacle1Pieces.Clear();
                player.Health -= 1;
                GameSettings.Score -= 30;
                GameSettings.HurtSFX.Play();
                break;
            }
        }
    }

    public void DrawObstacle1(SpriteBatch spriteBatch)
    {
        int pieceCount = 4;
        // Next's upper bound is exclusive, so the column is 0 to 10.
        int x = _random.Next(0, 11);

        for (int y = 0; y < pieceCount; y++)
        {
            GenerateObstacle1Piece(x, y);
        }
    }

    public void DrawFinishedObstacle(SpriteBatch spriteBatch)
    {
        foreach (var obstacle in _obstacle1Pieces)
        {
            obstacle.Draw(spriteBatch);
        }
    }

    private void GenerateObstacle1Piece(int x, int y)
    {
        SpriteSheet spriteSheet = new(GameSettings.Obstacle1Texture, new Vector2(x * GameSettings.CellWidth + GameSettings.GridPadding, y * GameSettings.CellHeight), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 1, 0, 0);
        // Downward speed is half a pixel per update, scaled by difficulty.
        var obstacle = new Obstacle1Piece(GameSettings.Difficulty * new Vector2(0, .5f), spriteSheet);
        _obstacle1Pieces.Add(obstacle);
    }
}
