/*
 * Advances a sprite sheet's frame on a timer. Each Update counts one tick, and after frameTime
 * ticks the frame index steps on, wrapping from lastFrame back to firstFrame. The index is then
 * split back into Row and Column for SourceRectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Steps from firstFrame to lastFrame and round again, holding each frame frameTime updates. Frames
/// are counted row by row.
/// </summary>
internal class SpriteSheetAnimation : SpriteSheet
{
    private int _frameTime;
    private int _firstFrame;
    private int _lastFrame;
    private int _currentFrame;
    private int _currentFrameTime = 0;

    public SpriteSheetAnimation(Texture2D texture, Vector2 position, Vector2 size, int rows, int columns, int row, int column, int frameTime, int firstFrame, int lastFrame)
        : base(texture, position, size, rows, columns, row, column)
    {
        _frameTime = frameTime;
        _firstFrame = firstFrame;
        _lastFrame = lastFrame;
        // The starting frame is the row-major index of the given cell.
        _currentFrame = row * columns + column;
    }

    public override void Update()
    {
        _currentFrameTime++;

        if (_currentFrameTime >= _frameTime)
        {
            _currentFrameTime = 0;
            // For example, with 2 columns, frames 0 to 1 and frameTime 30, the 30th Update moves
            // to frame 1 (row 0, column 1) and the 60th moves back to frame 0.
            _currentFrame = _currentFrame >= _lastFrame ? _firstFrame : _currentFrame + 1;
            Row = _currentFrame / Columns;
            Column = _currentFrame % Columns;
        }
    }
}
