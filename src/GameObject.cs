using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

/// <summary>
/// Anything with a place on the screen: it moves by its velocity, animates its sprite sheet and is
/// drawn only while active.
/// </summary>
internal class GameObject
{
    public Vector2 Velocity { get; set; }
    public SpriteSheet SpriteSheet { get; }
    public Vector2 TopLeftPosition { get; set; }
    public Vector2 Size { get; }
    public bool IsActive { get; set; } = true;
    public float Rotation { get; set; }

    public Rectangle DestinationRectangle => new((int)TopLeftPosition.X, (int)TopLeftPosition.Y, (int)Size.X, (int)Size.Y);

    public GameObject(Vector2 velocity, SpriteSheet spriteSheet) : this(spriteSheet)
    {
        Velocity = velocity;
    }

    public GameObject(SpriteSheet spriteSheet)
    {
        SpriteSheet = spriteSheet;
        TopLeftPosition = spriteSheet.Position;
        Size = spriteSheet.Size;
    }

    public virtual void Update()
    {
        TopLeftPosition += Velocity;
        SpriteSheet.Update();
    }

    public virtual void Draw(SpriteBatch spriteBatch)
    {
        if (IsActive)
        {
            spriteBatch.Draw(SpriteSheet.Texture, DestinationRectangle, SpriteSheet.SourceRectangle, Color.White, Rotation, Vector2.Zero, SpriteEffects.None, 0);
        }
    }

    // An inactive object, such as an expired piece left in its list, hurts no one.
    public bool IsCollidingWithOtherCenter(GameObject other)
    {
        return IsActive && DestinationRectangle.Contains(other.TopLeftPosition + other.Size / 2);
    }
}
