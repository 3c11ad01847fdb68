/*
 * Draws the witch's health bar through the base sprite-sheet behaviour without adding anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1
{
    internal class WitchHealthBar : GameObject
    {
        public WitchHealthBar(SpriteSheet spriteSheet) : base(spriteSheet)
        {
        }
    }
}
