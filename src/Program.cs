// Runs the game's loop, then disposes the game when the loop ends.
using var game = new FinalGamePD1Version1.Game1();
game.Run();
