/*
 * Walks the tutorial from step one back to the Start Menu, and checks when the Diana step appears.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static Player Player => Object.FindObjectOfType<Player>();

    [Fact]
    public void TutorialRunsEveryStepInOrderAndReturnsToTheMenu()
    {
        Game.Start();
        // Step one shows the big meteor without the player. The player appears with step 3a, 3.5 s
        // after Paso2B.
        Game.Do("click ManagerScenes.LoadTutorial", "wait 3.1");
        Assert.True(Screen.Shows("TituloPaso1") && Screen.Shows("MeteoritoGrande") && !Screen.Shows("Player"));
        Game.Do("click TutorialNextButton.Destroy", "click tutorial.Transicion1a2", "wait 0.8");
        Assert.True(Screen.Shows("TituloPaso2") && !Screen.Shows("TituloPaso1") && !Screen.Shows("TutorialNextButton"));
        Game.Do("click tutorial.Paso2B", "wait 3.5");
        Assert.True(Screen.Shows("Player") && Screen.Shows("TituloPaso3a") && !Screen.Shows("TituloPaso2"));

        // Each walk collects one power-up worth 100: right first, then left.
        Game.Do("stick 1", "wait 1", "stick 0");
        Assert.Equal(100, Object.FindObjectOfType<GameSession>()._score);
        Assert.True(Screen.Shows("PowerUpIzquierda") && !Screen.Shows("TituloPaso3a") && !Screen.Shows("PowerUpDerecha"));
        Game.Do("wait 3");
        Assert.True(Screen.Shows("TituloPaso3b"));
        Game.Do("stick -1", "wait 2.5", "stick 0");
        Assert.Equal(200, Object.FindObjectOfType<GameSession>()._score);
        Assert.True(Screen.Shows("Diana") && Screen.Shows("TituloPaso4a") && !Screen.Shows("TituloPaso3b"));

        // A shot from the starting place does not advance. A shot after walking right for 2.75 s
        // reaches step 4b.
        Game.Do("fire", "wait 0.5");
        Assert.False(Screen.Shows("TituloPaso4b"));
        Game.Do("stick 1", "wait 2.75", "stick 0", "fire", "wait 0.7");
        Assert.True(Screen.Shows("TituloPaso4b") && !Screen.Shows("TituloPaso4a"));
        // Destroying the Diana moves to step 6a, hides Controles and leaves _municion at 100.
        Play.ShootDown(Object.FindObjectOfType<TutorialDiana>().gameObject);
        Assert.True(Screen.Shows("TextoPaso6a") && !Screen.Shows("Controles") && !Screen.Shows("TituloPaso4b"));
        Assert.Equal(100, Player._municion);

        // Pause during the tutorial shows its own card and sets timeScale to 0.
        Game.Do("click UILevel.Pause");
        Assert.True(Screen.Shows("PauseCardTutorial") && Time.timeScale == 0);
        Game.Do("click UILevel.Resume", "click tutorial.Paso6B", "click tutorial.Paso6C");
        Assert.True(Screen.Shows("EspadaIcon") && Screen.Shows("TextoPaso6c") && !Screen.Shows("TextoPaso6b"));
        Game.Do("click tutorial.Paso6D", "click tutorial.TutorialEnd", "wait 0.1");
        // The state command reports the current scene. No logged error may mention an exception.
        Assert.Contains("scene=Start Menu", Game.Do("state"));
        Assert.Empty(Debug.Errors.FindAll(e => e.Contains("Exception")));
    }

    [Fact]
    public void TheDianaStepShowsOnlyWhileExactlyThreeHundredRemain()
    {
        Game.Start();
        Game.Do("click ManagerScenes.LoadTutorial", "wait 0.1", "click tutorial.Paso4A", "wait 0.1");
        var diana = Object.FindObjectOfType<TutorialDiana>();
        Game.Do("click tutorial.Paso3B");
        // Starting from 350, one hit leaves 250 and step 4b stays hidden: a hit removes 100, and
        // the step shows only when exactly 300 remains.
        typeof(TutorialDiana).GetField("_resistencia", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(diana, 350f);
        Game.Do("stick 1", "wait 1.2", "stick 0", "fire", "wait 0.7");
        Assert.Equal(250f, typeof(TutorialDiana).GetField("_resistencia", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(diana));
        Assert.False(Screen.Shows("TituloPaso4b"));
    }
}
