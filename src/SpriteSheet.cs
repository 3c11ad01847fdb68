/*
 * Holds a texture and picks one frame of it. SourceRectangle divides the texture evenly into
 * Columns by Rows frames and selects the one at the current Row and Column. Update does nothing
 * here and is left for subclasses to override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// A texture cut into rows x columns frames, with the place and size to draw one frame at.
/// </summary>
internal class SpriteSheet
{
    public Texture2D Texture { get; set; }
    public Vector2 Position { get; }
    public Vector2 Size { get; }
    protected int Rows { get; }
    protected int Columns { get; }
    protected int Row { get; set; }
    protected int Column { get; set; }

    public SpriteSheet(Texture2D texture, Vector2 position, Vector2 size, int rows, int columns, int row, int column)
    {
        Texture = texture;
        Position = position;
        Size = size;
        Rows = rows;
        Columns = columns;
        Row = row;
        Column = column;
    }

    public Rectangle SourceRectangle
    {
        get
        {
            // Integer division drops any remainder: for example, 129 pixels over 2 columns gives
            // 64-pixel frames at x 0 and x 64.
            int frameWidth = Texture.Width / Columns;
            int frameHeight = Texture.Height / Rows;
            return new Rectangle(Column * frameWidth, Row * frameHeight, frameWidth, frameHeight);
        }
    }

    public virtual void Update()
    {
    }
}
