/*
 * Runs one frame of play from the shared GameSettings state. Update toggles the freeze flag on P,
 * then updates the player against the witch, updates the witch, and updates every obstacle group
 * in her five lists, each of which checks for hits on the player. Draw layers the grid, the
 * potions, the player, the witch and then the obstacles, so each later layer covers the earlier
 * ones. Draw also moves the player and advances the witch's attack, so those steps run only as
 * often as frames are drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FinalGamePD1Version1;

/// <summary>
/// The play screen: the grid, the player's items, the player, the witch and her obstacles. P
/// freezes and resumes the game.
/// </summary>
internal class GameScreen : Screen
{
    public GameScreen()
    {
        // Constructing this screen is what marks the game as started.
        GameSettings.IsGameStarted = true;
    }

    public override void Update(GameTime gameTime)
    {
        base.Update(gameTime);

        if (UserInput.WasKeyPressed(Keys.P))
        {
            // The toggle comes before the updates below, so the frame on which P goes down is
            // already frozen or resumed.
            GameSettings.IsGameFrozen = !GameSettings.IsGameFrozen;
        }

        Player player = GameSettings.Player;
        Witch witch = GameSettings.Witch;
        player.Update(witch, player);
        witch.Update();

        foreach (var obstacle in witch._obstacle1s)
        {
            obstacle.Update(player);
        }
        foreach (var obstacle in witch._obstacle2s)
        {
            obstacle.Update(player);
        }
        foreach (var obstacle in witch._obstacle3s)
        {
            obstacle.Update(player);
        }
        foreach (var obstacle in witch._obstacle4s)
        {
            obstacle.Update(player);
        }
        foreach (var obstacle in witch._obstacle5s)
        {
            obstacle.Update(player);
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        base.Draw(spriteBatch);

        Player player = GameSettings.Player;
        Witch witch = GameSettings.Witch;
        GameSettings.Grid.Draw(spriteBatch);

        foreach (var item in player._damageItems)
        {
            item.Draw(spriteBatch);
        }
        foreach (var item in player._healthItems)
        {
            item.Draw(spriteBatch);
        }

        // Arrow input for this screen is read during Draw, as on the start screen.
        player.UpdatePosition(GameSettings.Grid, spriteBatch);
        player.Draw(spriteBatch);
        witch.Draw(spriteBatch);
        // The attack countdown advances once per frame.
        witch.Attack(spriteBatch, player);

        // Obstacle1, Obstacle2 and Obstacle4 groups draw through their pieces, while Obstacle3 and
        // Obstacle5 draw as single objects.
        foreach (var obstacle in witch._obstacle1s)
        {
            obstacle.DrawFinishedObstacle(spriteBatch);
        }
        foreach (var obstacle in witch._obstacle2s)
        {
            obstacle.DrawFinishedObstacle(spriteBatch);
        }
        foreach (var obstacle in witch._obstacle3s)
        {
            obstacle.Draw(spriteBatch);
        }
        foreach (var obstacle in witch._obstacle4s)
        {
            obstacle.DrawFinishedObstacle(spriteBatch);
        }
        foreach (var obstacle in witch._obstacle5s)
        {
            obstacle.Draw(spriteBatch);
        }
    }
}
