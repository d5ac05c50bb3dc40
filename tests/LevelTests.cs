/*
 * Plays level one and checks its rules: firing and scoring, stick movement, fire rate, spawn
 * speed-up, floor breaking, power-ups, low-ammo warnings, death, pause and falling through the
 * floor. OpenLevelOne refuses the tutorial and loads the first scene. Tests drive the game with
 * Game.Do scripts and Play helpers. They read Player, GameSession, Spawner and BigMeteor fields
 * directly, or through reflection for private ones. The static properties re-find their objects on
 * each read, and Touch waits for a landed power-up before walking into it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static Player Player => Object.FindObjectOfType<Player>();
    static GameSession Session => Object.FindObjectOfType<GameSession>();
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    static void OpenLevelOne()
    {
        Game.Start();
        // Refusing the tutorial first marks it seen, as MenuTests checks, before LoadScene opens
        // Level1.
        Game.Do("click MenusManager.RefuseTutorial", "click ManagerScenes.LoadScene", "wait 0.1");
    }

    [Fact]
    public void PlayingALevelShootsMeteorsAndOpensTheNextLevel()
    {
        OpenLevelOne();
        Assert.Equal("Level1", Scene);
        // One shot takes _municion from 100 to 99, and within 0.1 s the projectile is above the
        // player's height.
        Game.Do("fire", "wait 0.1");
        Assert.Equal(99, Player._municion);
        Assert.Contains("text='99'", Game.Do("list MunitionDisplay"));
        Assert.True(Play.Find("Projectile1").transform.position.y > Scenes.PlayerY + 0.5f);

        // Names are matched by prefix, so either small meteor kind counts. Each one is worth 100
        // score.
        Assert.True(Play.WaitFor(() => Play.Find("SmallMeteor1(") != null || Play.Find("SmallMeteor2(") != null, 10));
        Play.ShootDown(Play.Find("SmallMeteor1(") ?? Play.Find("SmallMeteor2("));
        Game.Do("wait 0.1");
        Assert.Equal(100, Session._score);
        Assert.Contains("text='100'", Game.Do("list PuntosDisplay"));
        // The score effect rises more than 1.5 units in its first second and is gone by 1.8 s.
        var effect = Play.Find("ScoreEffect(").transform;
        float risen = effect.position.y;
        Game.Do("wait 1");
        Assert.True(effect.position.y > risen + 1.5f);
        Game.Do("wait 0.8");
        Assert.False(Screen.Shows("ScoreEffect(Clone)"));

        Play.WalkTo(0);
        var big = Object.FindObjectOfType<BigMeteor>();
        // Stops after the first hit. A fill of 2900/3000 means the BigMeteor holds 3000 resistance
        // and each hit removes 100.
        Play.ShootDown(big.gameObject, () => big._resistenciaBar.fillAmount < 1f);
        Assert.Equal(2900f / 3000f, big._resistenciaBar.fillAmount, 3);
        // Destroying it moves the 100 into _totalScore, saves it and starts the next-level
        // animation, while _UniverseOnePassed stays false.
        Play.ShootDown(big.gameObject);
        Game.Do("wait 0.8");
        Assert.Equal(100, Session._totalScore);
        Assert.True(Screen.Shows("Az") && !Screen.Shows("LevelUI"));
        Assert.Contains("triggers=NextLevelAnimation", Game.Do("list NextLevelCanvas"));
        Assert.Contains("\"_totalScore\":100", File.ReadAllText(Game.Data + "/player.met"));
        Assert.False(Session._UniverseOnePassed);

        // Loading Level2 prints an interstitial; loading Level3 straight afterwards does not.
        Assert.Contains("interstitial", Screen.Printed("click ManagerScenes.LoadStartScene2", "wait 0.1"));
        Assert.Equal("Level2", Scene);
        Assert.DoesNotContain("interstitial", Screen.Printed("click ManagerScenes.LoadStartScene3", "wait 0.1"));
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void TheStickWalksInTwoStepsFlipsTheSpriteAndStopsAtTheEdges()
    {
        OpenLevelOne();
        // A 0.05 push moves the player to x=1.65 in one second. A second at full left lands at
        // -1.35, so full speed covers 3 units a second, and the sprite flips. A 0.005 push moves
        // nothing. Three seconds at full right stop at the edge, 4.756536, short of the 7.65 that
        // speed would reach.
        Game.Do("stick 0.05", "wait 1");
        Assert.Equal(1.65f, Play.X("Player"), 2);
        Game.Do("stick -1", "wait 1");
        Assert.Equal(-1.35f, Play.X("Player"), 2);
        Assert.Contains("flipX", Game.Do("list PlayerSprite"));
        Game.Do("stick 0.005", "wait 1");
        Assert.Equal(-1.35f, Play.X("Player"), 2);
        Game.Do("stick 1", "wait 3");
        Assert.Equal(4.756536f, Play.X("Player"), 3);
        Assert.DoesNotContain("flipX", Game.Do("list PlayerSprite"));
    }

    [Fact]
    public void FiringIsLimitedToFourShotsASecondAndTheAmmoBarGrowsWithAmmo()
    {
        OpenLevelOne();
        // Of shots at 0, 0 and 0.2 s only the first counts, and one at 0.3 s counts again. So
        // consecutive shots need a gap of more than 0.2 s, consistent with four a second.
        Game.Do("fire", "fire", "wait 0.2", "fire");
        Assert.Equal(99, Player._municion);
        Game.Do("wait 0.1", "fire");
        Assert.Equal(98, Player._municion);
        // 98 plus 22 is 120, one shot leaves 119, and the bar reads 119/120.
        Game.Do("click Player.AddMunitionChallenge 22", "wait 0.3", "fire");
        Assert.Equal(119, Player._municion);
        Assert.Equal(119f / 120f, Player._barraMunicion.fillAmount, 3);
    }

    [Fact]
    public void SmallMeteorsComeFasterEveryIncrement()
    {
        OpenLevelOne();
        var spawner = Object.FindObjectOfType<Spawner>();
        // Reads the private interval. Each step multiplies it by 0.98: 1.8, 1.764, 1.72872,
        // 1.6941456.
        float Interval() => (float)typeof(Spawner).GetField("_segundosMeteorito", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(spawner);
        // The first step comes between 14 and 14.5 s, and the next within the following 10 s.
        Game.Do("wait 14");
        Assert.Equal(1.8f, Interval(), 4);
        Game.Do("wait 0.5");
        Assert.Equal(1.764f, Interval(), 4);
        Game.Do("wait 10");
        Assert.Equal(1.72872f, Interval(), 4);
        // After a second stopped and 11 s running the interval is unchanged, and one more second
        // brings the next step.
        Game.Do("click Spawner.SpawnerStopEnemies", "wait 1", "click Spawner.SpawnerPlay", "wait 11");
        Assert.Equal(1.72872f, Interval(), 4);
        Game.Do("wait 1");
        Assert.Equal(1.6941456f, Interval(), 4);
    }

    [Fact]
    public void FloorPiecesCrackBreakAndFallWithoutANeighbour()
    {
        OpenLevelOne();
        // A cracked piece shows FragmentoRoto and its first child is inactive. The test then waits
        // up to 40 s for that piece to be destroyed.
        Assert.True(Play.WaitFor(() => Screen.Shows("FragmentoRoto"), 40));
        var cracked = Play.Find("FragmentoRoto").transform.parent.gameObject;
        Assert.False(cracked.transform.Cast<Transform>().First().gameObject.activeSelf);
        Assert.True(Play.WaitFor(() => cracked == null, 40));
        Game.Do("wait 0.2");
        var standing = Object.FindObjectsOfType<Surface>().Select(s => s.name).ToList();
        Assert.Contains("Surface3", standing);
        // Checks Surface0 to Surface6: any piece still standing must have a standing neighbour.
        // Surface3 survives, and fewer than six pieces remain.
        for (int i = 0; i < 7; i++)
        {
            bool left = i > 0 && standing.Contains("Surface" + (i - 1)), right = i < 6 && standing.Contains("Surface" + (i + 1));
            if (standing.Contains("Surface" + i)) Assert.True(left || right, "Surface" + i + " stands alone");
        }
        Assert.True(standing.Count < 6);
    }

    /// <summary>Waits for a landed power-up whose name starts so, and walks into it.</summary>
    static void Touch(string prefix)
    {
        // Landed means below y=-3. The prefix doubles as the failure message.
        Assert.True(Play.WaitFor(() => Object.FindObjectsOfType<Transform>().Any(t => t.name.StartsWith(prefix) && t.position.y < -3f), 40), prefix);
        Play.WalkTo(Object.FindObjectsOfType<Transform>().First(t => t.name.StartsWith(prefix) && t.position.y < -3f).position.x);
        Game.Do("wait 0.1");
    }

    [Fact]
    public void PowerUpsGiveScoreWeaponsSlowMotionAndAmmo()
    {
        OpenLevelOne();
        // The score power-up adds 100.
        Touch("PowerUpScore");
        Assert.Equal(100, Session._score);

        // While the weapon power-up lasts, _useProjectile001 is false and shots spawn Projectile2,
        // 3 or 4. After 6 s only _useProjectile001 is set again.
        Touch("PowerUpWeapon");
        Assert.False(Player._useProjectile001);
        Game.Do("fire", "wait 0.1");
        Assert.NotNull(Play.Find("Projectile2") ?? Play.Find("Projectile3") ?? Play.Find("Projectile4"));
        Game.Do("wait 6");
        Assert.True(Player._useProjectile001 && !Player._useProjectile002 && !Player._useProjectile003 && !Player._useProjectile004);

        // Reopens level one for a fresh state. Slow motion sets timeScale to 0.1, and the 6.1 s
        // wait ends it.
        OpenLevelOne();
        Touch("PowerUpSlowMotion");
        Assert.Equal(0.1f, Time.timeScale);
        Game.Do("wait 6.1");
        Assert.Equal(1f, Time.timeScale);

        // Picks a bag more than 1.2 from the centre. After the shot the test waits for it below
        // Scenes.Top and then destroyed. _municion must then equal its earlier value, less the
        // shot, plus 20.
        GameObject Bag() => Object.FindObjectsOfType<saquitos>().Select(b => b.gameObject).FirstOrDefault(b => System.Math.Abs(b.transform.position.x) > 1.2f);
        Assert.True(Play.WaitFor(() => Bag() != null, 40));
        var bag = Bag();
        float ammo = Player._municion;
        Play.WalkTo(bag.transform.position.x);
        Game.Do("fire");
        Assert.True(Play.WaitFor(() => bag.transform.position.y < Scenes.Top, 20));
        Assert.True(Play.WaitFor(() => bag == null, 30));
        Assert.Equal(ammo - 1 + 20, Player._municion);
    }

    [Fact]
    public void LowAmmoWarnsAndWithFewPointsWarnsOfBoth()
    {
        OpenLevelOne();
        Play.WalkTo(-2.7f);
        // 96 shots leave 4 with no warning. The 97th leaves 3 and shows ChivatoPocaMunicion,
        // Palpitos and the both-low warning, sets PocoPoder and triggers Slow on the music. Adding
        // 10 clears the warnings.
        for (int i = 0; i < 96; i++) Game.Do("fire", "wait 0.25");
        Assert.False(Screen.Shows("ChivatoPocaMunicion"));
        Game.Do("fire", "wait 0.1");
        Assert.Equal(3, Player._municion);
        Assert.True(Screen.Shows("ChivatoPocaMunicion") && Screen.Shows("Palpitos") && Screen.Shows("PocosPuntosYMunicionChivato"));
        Assert.Contains("PocoPoder=True", Game.Do("list PocoPoder"));
        Assert.Contains("triggers=Slow", Game.Do("list Universe1Music"));
        Game.Do("click Player.AddMunitionChallenge 10", "wait 0.1");
        Assert.False(Screen.Shows("ChivatoPocaMunicion") || Screen.Shows("PocosPuntosYMunicionChivato"));
        Assert.Contains("PocoPoder=False", Game.Do("list PocoPoder"));
    }

    [Fact]
    public void LosingAllLifeEndsInTheGameOverSceneAndRestarts()
    {
        OpenLevelOne();
        Play.WalkTo(1.8f);
        // Standing at x=1.8 the player dies within 45 s and the Muerte sound plays. GameOverFade
        // appears between 2.65 and 2.75 s after Die, and GameOver1 loads a second later.
        Assert.True(Play.WaitFor(() => Player.GetComponentInChildren<Animator>().triggers.Contains("Die"), 45));
        Assert.True(Object.FindObjectOfType<MusicPlayer>()._sounds.First(s => s._name == "Muerte")._source.isPlaying);
        Game.Do("wait 2.65");
        Assert.False(Screen.Shows("GameOverFade"));
        Game.Do("wait 0.1");
        Assert.True(Screen.Shows("GameOverFade") && !Screen.Shows("Player"));
        Game.Do("wait 1");
        Assert.Equal("GameOver1", Scene);
        Assert.True(Screen.Shows("MenuMusic"));
        // Restarting from the game-over scene opens Level1 with _score back at 0.
        Game.Do("click ManagerScenes.ReStartUniverso1fromGameOver", "wait 1.1");
        Assert.Equal("Level1", Scene);
        Assert.Equal(0, Session._score);
    }

    [Theory]
    [InlineData("LoadStartScene2", "GameOver1")]
    [InlineData("LoadStartScene5", "GameOverNivel4")]
    [InlineData("LoadStartScene7", "GameOverNivel4")]
    public void EachLevelEndsInItsGameOverScene(string load, string gameOver)
    {
        OpenLevelOne();
        // Level two ends in GameOver1, and levels five and seven in GameOverNivel4. After each of
        // them the N4 restart opens Level4.
        Game.Do("click ManagerScenes." + load, "wait 2", "click ManagerScenes.GameOver", "wait 1.1");
        Assert.Equal(gameOver, Scene);
        Game.Do("click ManagerScenes.ReStartUniverso1fromGameOverfromN4", "wait 1.1");
        Assert.Equal("Level4", Scene);
    }

    [Fact]
    public void NoAmmoAndTooFewPointsShowTheStoneAndEndTheGame()
    {
        OpenLevelOne();
        Play.WalkTo(-2.7f);
        // 100 shots spend all the ammo with too few points. The stone shows instead of the
        // TableroL1U1 board, NoMunitionGameOverFade follows 1.3 s later, and GameOver1 a second
        // after that.
        for (int i = 0; i < 100; i++) Game.Do("fire", "wait 0.25");
        Assert.True(Play.WaitFor(() => Screen.Shows("NoPointsNoMunitionPiedra"), 3));
        Assert.False(Screen.Shows("TableroL1U1"));
        Game.Do("wait 1.3");
        Assert.True(Screen.Shows("NoMunitionGameOverFade"));
        Game.Do("wait 1");
        Assert.Equal("GameOver1", Scene);
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeOrAbandonLeaveIt()
    {
        OpenLevelOne();
        Game.Do("wait 6", "click UILevel.Pause");
        // A BigMeteor position unchanged over a paused second shows the level is frozen. The pause
        // card, timeScale 0, volume 0.17 and the hidden HUD come together, and Resume undoes all
        // of them. Abandoning reaches the Start Menu with timeScale back at 1.
        var meteor = Object.FindObjectOfType<BigMeteor>().transform.position;
        Game.Do("wait 1");
        Assert.Equal(meteor, Object.FindObjectOfType<BigMeteor>().transform.position);
        Assert.True(Screen.Shows("PauseCardLevel1") && Time.timeScale == 0 && AudioListener.volume == 0.17f);
        Assert.False(Screen.Shows("PuntosDisplay") || Screen.Shows("Controles") || Screen.Shows("NivelDeVida") || Screen.Shows("NivelDeMunicion"));
        Game.Do("click UILevel.Resume", "wait 0.1");
        Assert.True(Screen.Shows("PuntosDisplay") && Screen.Shows("Controles") && !Screen.Shows("PauseCardLevel1"));
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1);
        Game.Do("click UILevel.Pause", "click UILevel.Abandonar", "wait 0.1");
        Assert.Equal("Start Menu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FallingThroughTheBrokenFloorEndsTheGameAtOnce()
    {
        OpenLevelOne();
        Play.WalkTo(-2.7f);
        // Standing at x=-2.7, the player drops below Scenes.PlayerY once Surface1 is gone. The
        // fade then comes without any Die trigger.
        Assert.True(Play.WaitFor(() => Player.transform.position.y < Scenes.PlayerY, 60));
        Assert.False(Screen.Shows("Surface1"));
        Assert.True(Play.WaitFor(() => Screen.Shows("GameOverFade"), 10));
        Assert.False(Screen.Shows("Player"));
        Assert.DoesNotContain("Die", Game.Do("list PlayerSprite"));
        Game.Do("wait 1.1");
        Assert.Equal("GameOver1", Scene);
    }
}
