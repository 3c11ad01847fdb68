/*
 * Base for screens; Update and Draw do nothing unless a subclass overrides them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1;

internal abstract class Screen
{
    public virtual void Update(GameTime gameTime)
    {
    }

    public virtual void Draw(SpriteBatch spriteBatch)
    {
        
    }
}
