/*
 * Covers level seven, reached from level one through LoadStartScene6 and then LoadStartScene7. It
 * tests the snake's entrance and poison, beating the BigMeteor past the snake to pass universe
 * one, killing the snake, poison frozen while the board is open, and TheEnd. OpenLevelSeven
 * returns the text printed while level seven loads, so callers can look for the interstitial.
 * ShootPastTheSnake steers and fires until a condition holds. The static properties search anew on
 * each read, so they give null once their object is destroyed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LastLevelTests
{
    static Player Player => Object.FindObjectOfType<Player>();
    static GameSession Session => Object.FindObjectOfType<GameSession>();
    static Snake Snake => Object.FindObjectOfType<Snake>();
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    static string OpenLevelSeven()
    {
        Game.Start();
        Game.Do("click ManagerScenes.LoadScene", "wait 0.1", "click ManagerScenes.LoadStartScene6", "wait 0.1");
        // Only this last step's output is returned, so the interstitial check covers loading level
        // seven alone.
        return Screen.Printed("click ManagerScenes.LoadStartScene7", "wait 0.02");
    }

    /// <summary>Fires at the target from under it, holding fire while the snake is in the line of fire.</summary>
    static void ShootPastTheSnake(GameObject target, System.Func<bool> done)
    {
        // Bounded to 3000 steps, and stops early once the target is destroyed or done() holds.
        for (int i = 0; i < 3000 && target != null && !done(); i++)
        {
            float dx = target.transform.position.x - Play.X("Player");
            // Walks toward the target while it is more than 0.2 away. It fires only when the snake
            // is absent or over 1.1 from the player, and otherwise just waits. The 0.25 s after
            // each shot matches the four-a-second fire rate.
            if (System.Math.Abs(dx) > 0.2f) Game.Do("stick " + System.Math.Sign(dx), "wait 0.02");
            else if (Snake == null || System.Math.Abs(Snake.transform.position.x - Play.X("Player")) > 1.1f) Game.Do("stick 0", "fire", "wait 0.25");
            else Game.Do("stick 0", "wait 0.02");
        }
    }

    [Fact]
    public void LevelSevenBringsTheSnakeAndTheBigMeteorPassesTheUniverse()
    {
        Assert.Contains("interstitial", OpenLevelSeven());
        Assert.Equal("Level7", Scene);
        Assert.True(Screen.Shows("LastLevelMusic"));
        // Entrance timeline: at 1.1 s the light shows without the snake, by 1.9 s Snake and
        // FloorSnake both show, and by 4.1 s the light is gone.
        Game.Do("wait 1.1");
        Assert.True(Screen.Shows("LastLevelLight") && !Screen.Shows("Snake"));
        Game.Do("wait 0.8");
        Assert.True(Screen.Shows("Snake") && Screen.Shows("FloorSnake"));
        Game.Do("wait 2.2");
        Assert.False(Screen.Shows("LastLevelLight"));
        Assert.True(Play.WaitFor(() => Snake.GetComponent<Animator>().triggers.Contains("Attack"), 5));
        Assert.True(Play.WaitFor(() => Screen.Shows("VenenoSnake(Clone)"), 3.3f));
        // The poison clone appears above y=10.
        Assert.True(Play.Find("VenenoSnake(Clone)").transform.position.y > 10f);

        // Passing universe one must remove the snake and its poison, save _UniverseOnePassed,
        // switch to MenuMusic and play NextLevelAnimation.
        ShootPastTheSnake(Object.FindObjectOfType<BigMeteor>().gameObject, () => Session._UniverseOnePassed);
        Game.Do("wait 0.1");
        Assert.Null(Snake);
        Assert.False(Screen.Shows("VenenoSnake(Clone)"));
        Assert.Contains("\"_UniverseOnePassed\":true", File.ReadAllText(Game.Data + "/player.met"));
        Assert.True(Screen.Shows("MenuMusic"));
        Assert.Contains("triggers=NextLevelAnimation", Game.Do("list NextLevelCanvas"));
        Game.Do("click ManagerScenes.GoStartMenufromUniverse1Passed", "wait 0.1");
        Assert.Equal("Start Menu", Scene);
        Assert.True(Screen.Shows("SemaforoUniversoUnoVerde"));
    }

    [Fact]
    public void TheSnakeShotDownDiesWithTheFloorSnake()
    {
        OpenLevelSeven();
        Game.Do("wait 2");
        // The loop ends as soon as the snake's Die trigger is set.
        Play.ShootDown(Snake.gameObject, () => Snake.GetComponent<Animator>().triggers.Contains("Die"), 3000, -1.5f, 2f);
        Assert.Contains("Die", Snake.GetComponent<Animator>().triggers);
        // The snake is gone 3.25 s after Die. FloorSnake gets its own Die trigger and hides within
        // 2 s more, and CardManager's private _snakeExist reads false.
        Game.Do("wait 3.25");
        Assert.Null(Snake);
        Assert.Contains("triggers=Die", Game.Do("list FloorSnake"));
        Game.Do("wait 2");
        Assert.False(Screen.Shows("FloorSnake"));
        Assert.False((bool)typeof(CardManager).GetField("_snakeExist", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Object.FindObjectOfType<CardManager>()));
    }

    [Fact]
    public void TheSnakeHoldsItsPoisonWhileTheBoardIsOpenAndHidesDuringAChallenge()
    {
        OpenLevelSeven();
        // Adding 300 score means spending every shot opens the TableroL7U1 board instead of the
        // no-points game over. Shots are held while the snake is within 1.1 of x=1.8.
        Game.Do("wait 2", "click GameSession.AddScore 300");
        Play.WalkTo(1.8f);
        while (Player._municion > 0)
            Game.Do(System.Math.Abs(Snake.transform.position.x - 1.8f) > 1.1f ? "fire" : "wait 0.02", "wait 0.25");
        Assert.True(Play.WaitFor(() => Screen.Shows("TableroL7U1"), 1.5f));
        Game.Do("wait 0.1");
        // Snapshots each poison with its height. Twelve seconds later, with the board open,
        // neither the count nor any height may have changed.
        var poison = Object.FindObjectsOfType<venenoSnake>().Select(v => (v, v.transform.position.y)).ToList();
        int count = poison.Count;
        Game.Do("wait 12");
        Assert.Equal(count, Object.FindObjectsOfType<venenoSnake>().Length);
        Assert.All(poison, p => Assert.Equal(p.y, p.v.transform.position.y));

        // Accepting the option-two challenge hides SnakeBody and shows SnakeChallengeEffect.
        // Within 10 s all poison is gone, and by 20 s the snake is back.
        Game.Do("click TableroManager.ChooseOption2", "wait 0.05", "click CardManager.AceptoReto", "wait 0.1");
        Assert.True(!Screen.Shows("SnakeBody") && Screen.Shows("SnakeChallengeEffect"));
        Game.Do("wait 10");
        Assert.Empty(Object.FindObjectsOfType<venenoSnake>());
        Game.Do("wait 10");
        Assert.True(Screen.Shows("SnakeBody") && !Screen.Shows("SnakeChallengeEffect"));
        // Resetting Attack, then waiting 4.9 s and up to 0.3 s more, pins the next attack to
        // between 4.9 and 5.2 s after the reset.
        Snake.GetComponent<Animator>().ResetTrigger("Attack");
        Game.Do("wait 4.9");
        Assert.DoesNotContain("Attack", Snake.GetComponent<Animator>().triggers);
        Assert.True(Play.WaitFor(() => Snake.GetComponent<Animator>().triggers.Contains("Attack"), 0.3f));
    }

    [Fact]
    public void TheEndRemovesTheSnake()
    {
        OpenLevelSeven();
        // TheEnd removes the snake within 0.1 s and FloorSnake within 2.2 s, with no logged error
        // naming LastLevelU1.
        Game.Do("wait 2", "click LastLevelU1.TheEnd", "wait 0.1");
        Assert.Null(Snake);
        Game.Do("wait 2.1");
        Assert.False(Screen.Shows("FloorSnake"));
        Assert.DoesNotContain(Debug.Errors, e => e.Contains("LastLevelU1"));
    }
}
