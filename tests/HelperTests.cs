/*
 * Drives the start menu, the game-over scene and level one through Game.Do command scripts, and
 * checks the helper behaviours each one triggers. These cover camera switching, target placement,
 * level reload, the game-over buttons, time control, camera and game-over effects, and the
 * Biblioteca, Gato and volcano objects. Each test begins with Game.Start. Results are read back
 * through Screen.Shows, the text of list commands, Play helpers and component fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Read fresh on each use, so after a reload it names the newly loaded scene.
    /// </summary>
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    [Fact]
    public void StartMenuHelpersSwitchCamerasReloadAndPlaceTheTarget()
    {
        Game.Start();
        Game.Do("wait 0.1");
        // The text returns to CameraModeOne on the second NextCamera click, so the two modes
        // alternate.
        Assert.Contains("text='CameraModeOne'", Game.Do("list CameraSwitchText"));
        Game.Do("click CameraSwitch.NextCamera");
        Assert.True(Screen.Shows("CameraModeTwo") && !Screen.Shows("CameraModeOne"));
        Assert.Contains("text='CameraModeTwo'", Game.Do("list CameraSwitchText"));
        Game.Do("click CameraSwitch.NextCamera");
        Assert.True(Screen.Shows("CameraModeOne") && !Screen.Shows("CameraModeTwo"));

        // Captured once and read after each mouse command. The expected positions pin where the
        // pointer puts the target: (0,6,0) for screen point 20,20 and (0,0,-2) for 540,960.
        var target = Play.Find("Target").transform;
        Game.Do("mouse 20 20");
        Assert.Equal(new Vector3(0, 6, 0), target.position);
        Game.Do("mouse 540 960");
        Assert.Equal(new Vector3(0, 0, -2f), target.position);

        // Held across the reload. Unity's == reports the destroyed old instance as null, while a
        // new MenusManager exists in the reloaded Start Menu; that is how the check below tells a
        // real reload from a no-op.
        var menus = Object.FindObjectOfType<MenusManager>();
        Game.Do("click LevelReset.OnPointerClick", "wait 0.1");
        Assert.Equal("Start Menu", Scene);
        Assert.True(menus == null && Object.FindObjectOfType<MenusManager>() != null);
    }

    [Fact]
    public void GameOverSceneHelpersRespondToTheirButtons()
    {
        Game.Start();
        // Reaches GameOver1 from level one through GameOver; the 1.1 s wait covers the scene
        // change.
        Game.Do("click ManagerScenes.LoadScene", "wait 0.1", "click ManagerScenes.GameOver", "wait 1.1");
        Assert.Equal("GameOver1", Scene);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "GameOverMusic");
        // The 0.05 s wait lets all three button effects show: IrAInicio is hidden, TextoTembleque
        // gets a Shake trigger, and the night view gives way to the day view.
        Game.Do("click IrAInicioDisable.DestroyOnClick", "click textoTembleque.Tembleque", "click GameOverLevelEffects.FromGameOvertoMenu", "wait 0.05");
        Assert.False(Screen.Shows("IrAInicio"));
        Assert.Contains("triggers=Shake", Game.Do("list TextoTembleque"));
        Assert.True(Screen.Shows("GameOverNightToDay") && !Screen.Shows("GameOverNight"));
        Assert.DoesNotContain(Debug.Errors, e => e.Contains("AutoMusic"));
    }

    [Fact]
    public void LevelHelpersRunTheirEffects()
    {
        Game.Start();
        Game.Do("click ManagerScenes.LoadScene", "wait 0.1");
        // PausedTime and NormalTime set Time.timeScale to exactly 0 and 1.
        Game.Do("click TimeController.PausedTime");
        Assert.Equal(0, Time.timeScale);
        Game.Do("click TimeController.NormalTime");
        Assert.Equal(1, Time.timeScale);

        // After 3.9 s ButtonEffect still shows and all three triggers have fired in click order.
        // It is hidden 0.2 s later, and CameraStart shows it again.
        Game.Do("click CameraEffects.CameraStart2", "click CameraEffects.CameraBack", "click CameraEffects.CameraBack2", "wait 3.9");
        Assert.True(Screen.Shows("ButtonEffect"));
        Assert.Contains("triggers=Play2,Back,Back2", Game.Do("list CameraEffects"));
        Game.Do("wait 0.2");
        Assert.False(Screen.Shows("ButtonEffect"));
        Game.Do("click CameraEffects.CameraStart");
        Assert.True(Screen.Shows("ButtonEffect"));

        // Timeline of the transition: by 0.12 s AzMalo shows but ExplosionFinal does not. By 1.82
        // s ExplosionFinal and LevelElements both show, and by 2.32 s LevelElements is gone.
        Game.Do("click GameOverEffects.GameOverTransition", "wait 0.12");
        Assert.True(Screen.Shows("AzMalo") && !Screen.Shows("ExplosionFinal"));
        Game.Do("wait 1.7");
        Assert.True(Screen.Shows("ExplosionFinal") && Screen.Shows("LevelElements"));
        Game.Do("wait 0.5");
        Assert.False(Screen.Shows("LevelElements"));
    }

    [Fact]
    public void TheLibraryTakesMeteorsLightsTheCatAndTheVolcanoShakes()
    {
        Game.Start();
        Game.Do("click ManagerScenes.LoadScene", "wait 0.1");
        // Walking to x=3.7 turns the Gato light on, and walking back to 0 turns it off.
        Play.WalkTo(3.7f);
        Assert.Contains("Light=True", Game.Do("list Gato"));
        Play.WalkTo(0);
        Assert.Contains("Light=False", Game.Do("list Gato"));
        var library = Object.FindObjectOfType<Biblioteca>();
        // Waits up to 40 s for the first hit. The expected 0.9 fill means one meteor takes a tenth
        // of the bar.
        Assert.True(Play.WaitFor(() => library._resistenciaBar.fillAmount < 1f, 40));
        Assert.Equal(0.9f, library._resistenciaBar.fillAmount, 3);
        Assert.True(library._biblioUI.enabled);

        var camera = Object.FindObjectOfType<CameraEffects>()._camAnim;
        bool volcano = false;
        // Runs up to 2000 steps of 0.02 s, about 40 s. Shake is reset before each step, so a Shake
        // still set after the loop was raised during the step in which two SmallExplosion clones
        // sat at x≈1.8.
        for (int i = 0; i < 2000 && !volcano; i++)
        {
            camera.ResetTrigger("Shake");
            Game.Do("wait 0.02");
            volcano = Object.FindObjectsOfType<Transform>().Count(t => t.name == "SmallExplosion(Clone)" && System.Math.Abs(t.position.x - 1.8f) < 0.01f) == 2;
        }
        Assert.True(volcano);
        Assert.Contains("Shake", camera.triggers);

        // Forcing the private _resistencia to 100 through reflection must end the Biblioteca: the
        // test waits for it to be destroyed and then for GameOverFade.
        typeof(Biblioteca).GetField("_resistencia", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(library, 100f);
        Assert.True(Play.WaitFor(() => library == null, 40));
        Assert.True(Screen.Shows("GameOverFade"));
    }
}
