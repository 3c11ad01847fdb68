/*
 * Runs a boss enemy whose health drives both its death and what is drawn each frame. Update calls
 * the base update and then CheckIfDead, which deactivates the witch and plays the victory sound
 * once when health reaches zero. Draw renders the sprite, then a health bar whose width tracks
 * Health, then the victory screen if the witch is dead. Attack must be called every frame: it
 * counts frames up to _delay, spawns one random obstacle into a public list, and, once either side
 * is inactive, deactivates every obstacle stored so far.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FinalGamePD1Version1
{
    internal class Witch : GameObject
    {
        public int Health { get; set; }
        /// <summary>
        /// One generator is shared by the attack choice, the Obstacle3 column and the Obstacle5
        /// edge and position.
        /// </summary>
        private Random _random = new Random();
        /// <summary>
        /// Frames between attacks; Attack fires only when _currentDelay equals this exactly, and
        /// the counter rises by one per unfrozen call.
        /// </summary>
        public int _delay = 200;
        /// <summary>
        /// These lists keep every spawned obstacle; here they are only read again to deactivate
        /// them when the fight ends.
        /// </summary>
        public List<Obstacle1> _obstacle1s = new List<Obstacle1>();
        public List<Obstacle2> _obstacle2s = new List<Obstacle2>();
        public List<Obstacle3> _obstacle3s = new List<Obstacle3>();
        public List<Obstacle4> _obstacle4s = new List<Obstacle4>();
        public List<Obstacle5> _obstacle5s = new List<Obstacle5>();
        public int _currentDelay = 0;
        /// <summary>
        /// CheckIfDead runs on every Update after death, so this flag keeps the victory sound from
        /// replaying each frame.
        /// </summary>
        private bool _winHasBeenPlayed = false;

        public Witch(Vector2 velocity, SpriteSheet spriteSheet, int health)
        : base(velocity, spriteSheet)
        {
            Health = health;
        }

        public override void Update()
        {
            base.Update();
            CheckIfDead();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            DrawWitchHealthBar(spriteBatch);

            // Drawn last so the victory panel covers the witch and its bar.
            DrawVictoryScreen(spriteBatch);
        }

        private void DrawVictoryScreen(SpriteBatch spriteBatch)
        {
            if (Health <= 0)
            {
                // A 4x2-cell panel centred on the window, so its top-left is half the window minus
                // two cells across and one cell down.
                SpriteSheet victoryScreenSS = new SpriteSheet(GameSettings.WinScreenTexture, new Vector2(
               (GameSettings.WindowSize.X / 2) - (GameSettings.CellWidth * 2),
               (GameSettings.WindowSize.Y / 2) - (GameSettings.CellHeight)),
               new Vector2(GameSettings.CellWidth * 4, GameSettings.CellHeight * 2),
               1, 1, 0, 0);
                EndScreen victoryScreen = new EndScreen(victoryScreenSS);

                victoryScreen.Draw(spriteBatch);
                spriteBatch.DrawString(GameSettings.DefaultFont, "You Win!", new Vector2(victoryScreen.TopLeftPosition.X + (victoryScreen.DestinationRectangle.Width / 4), victoryScreen.TopLeftPosition.Y + (victoryScreen.DestinationRectangle.Height / 2.6f)), Color.White);
            }
        }

        private void DrawWitchHealthBar(SpriteBatch spriteBatch)
        {
            // Width is one cell per health point, so health 5 gives five cells and health at or
            // below zero gives width zero.
            SpriteSheet witchHealthBarSS = new SpriteSheet(GameSettings.WitchHealthBarTexture, new Vector2((GameSettings.GridPadding) + GameSettings.CellWidth / 2, 15),
            new Vector2(GameSettings.CellWidth * Math.Max(Health, 0), GameSettings.CellHeight / 3), 1, 1, 0, 0);
            WitchHealthBar witchHealthBar = new WitchHealthBar(witchHealthBarSS);

            witchHealthBar.Draw(spriteBatch);
        }

        private void CheckIfDead()
        { 
            if (Health <= 0)
            {
                // Clearing IsActive is what sends Attack into its cleanup branch.
                IsActive = false;
                if (!_winHasBeenPlayed)
                {
                    GameSettings.VictorySFX.Play();
                    _winHasBeenPlayed = true;
                }
            }
        }

        public void Attack(SpriteBatch spriteBatch, Player player)
        {
            // When the delay is reached but the game is frozen, this fails and the later branches
            // neither spawn nor count.
            if (_currentDelay == _delay && Health > 0 && player.Health > 0 && !GameSettings.IsGameFrozen)
            {
                int number = DecideAttack();
                switch (number)
                {
                    case 1:
                        Obstacle1 obstacle1 = new Obstacle1();
                        // The new obstacle is drawn once into the current batch at spawn time.
                        obstacle1.DrawObstacle1(spriteBatch);
                        _obstacle1s.Add(obstacle1);
                        _currentDelay = 0;
                        return;

                    case 2:
                        Obstacle2 obstacle2 = new Obstacle2();
                        obstacle2.DrawObstacle2(spriteBatch);
                        _obstacle2s.Add(obstacle2);
                        _currentDelay = 0;
                        return;

                    case 3:
                        // Picks column 0 to 10; column 3 gives x = 3 * CellWidth + GridPadding, at
                        // the top of the screen.
                        int randomNumberForPosition = _random.Next(0, 11);
                        SpriteSheet ss = new SpriteSheetAnimation(GameSettings.Obstacle3Texture, new Vector2(randomNumberForPosition * GameSettings.CellWidth + GameSettings.GridPadding, 0), new Vector2(GameSettings.CellWidth, GameSettings.CellHeight), 1, 2, 0, 0, 30, 0, 1);
                        Obstacle3 obstacle3 = new Obstacle3(Vector2.Zero, ss);
                        _obstacle3s.Add(obstacle3);
                        _currentDelay = 0;
                        return;

                    case 4:
                        Obstacle4 obstacle4 = new Obstacle4();
                        obstacle4.DrawObstacle4(spriteBatch);
                        _obstacle4s.Add(obstacle4);
                        _currentDelay = 0;
                        return;

                    case 5:
                        SpriteSheet ss2 = new SpriteSheet(GameSettings.Obstacle5Texture, GetObstacle5TopLeftPosition(), new Vector2(GameSettings.CellWidth / 4, GameSettings.CellHeight), 1, 1, 0, 0);
                        // The player is handed to the obstacle along with a start point on a
                        // random window edge.
                        Obstacle5 obstacle5 = new Obstacle5(Vector2.Zero, ss2, player);
                        _obstacle5s.Add(obstacle5);
                        _currentDelay = 0;
                        return;
                }


            }
            else if (!player.IsActive || !IsActive)
            {
                foreach (Obstacle1 obstacle1 in _obstacle1s)
                {
                    foreach (Obstacle1Piece obstacle1Piece in obstacle1._obstacle1Pieces)
                    {
                        obstacle1Piece.IsActive = false;
                    }
                }
                foreach (Obstacle2 obstacle2 in _obstacle2s)
                {
                    foreach (Obstacle2Piece obstacle2Piece in obstacle2._obstacle2Pieces)
                    {
                        obstacle2Piece.IsActive = false;
                    }
                }
                foreach (Obstacle3 obstacle3 in _obstacle3s)
                {
                    obstacle3.IsActive = false;
                }
                foreach (Obstacle4 obstacle4 in _obstacle4s)
                {
                    foreach (Obstacle4Piece obstacle4Piece in obstacle4._obstacle4Pieces)
                    {
                        obstacle4Piece.IsActive = false;
                    }
                }
                foreach (Obstacle5 obstacle5 in _obstacle5s)
                {
                    obstacle5.IsActive = false;
                }
            }
            else
            {
                // Freezing pauses the countdown, so attacks resume on schedule after unfreezing.
                if (!GameSettings.IsGameFrozen)
                {
                    _currentDelay++;
                }
            }
        }

        private Vector2 GetObstacle5TopLeftPosition()
        {
            // Edge 0 is the top, 1 the right, 2 the bottom and any other value the left.
            int edge = _random.Next(0, 4);
            switch (edge)
            {
                case 0:
                    return new Vector2(_random.Next(0, (int)GameSettings.WindowSize.X), 0);
                case 1:
                    return new Vector2((int)GameSettings.WindowSize.X - 1, _random.Next(0, (int)GameSettings.WindowSize.Y));
                case 2:
                    return new Vector2(_random.Next(0, (int)GameSettings.WindowSize.X), (int)GameSettings.WindowSize.Y - 1);
                default:
                    // On the left edge y ranges from 0 to the window height minus two.
                    return new Vector2(0, _random.Next((int)GameSettings.WindowSize.Y - 1));
            }
        }

        private int DecideAttack()
        {
            // Upper bound is exclusive, so the result is 1 to 5, one per switch case in Attack.
            return _random.Next(1, 6);
        }
    }
}
