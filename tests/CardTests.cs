/*
 * xUnit tests that drive the game through the host's text commands and then inspect the live
 * scene. Each test calls Game.Start, which uses a fresh data folder, clears logged errors and
 * seeds Random with 7. It then clicks buttons named as Component.Method, moves time with "wait",
 * moves the player with "stick" and shoots with "fire". Checks use object names through
 * Screen.Shows, fields of found components, and the text returned by "list" and "state". Most
 * tests follow the same path: spend all ammo until the board "TableroL1U1" opens, pick a card,
 * accept it with CardManager.AceptoReto, then check the price charged and what the challenge
 * spawns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardTests
{
    /// <summary>
    /// These are properties rather than fields, so each access finds the instance of the current
    /// run and never one held over from an earlier test.
    /// </summary>
    static Player Player => Object.FindObjectOfType<Player>();
    static GameSession Session => Object.FindObjectOfType<GameSession>();
    /// <summary>
    /// True when any found transform's name has the prefix and ends in "(Clone)", which is how the
    /// tests recognise spawned copies such as "SmallExplosionTimeOut(Clone)".
    /// </summary>
    static bool Clone(string prefix) => Object.FindObjectsOfType<Transform>().Any(t => t.name.StartsWith(prefix) && t.name.EndsWith("(Clone)"));

    static void EmptyAmmo()
    {
        // Walks to x 1.8 and fires every 0.25 s while more than one round is left, then fires the
        // last round without waiting, so the caller alone decides how much time passes after ammo
        // reaches zero.
        Play.WalkTo(1.8f);
        while (Player._municion > 1) Game.Do("fire", "wait 0.25");
        Game.Do("fire");
    }

    /// <summary>Level1 with the points given, all ammo spent, and the board open.</summary>
    static void OpenBoard(int points)
    {
        Game.Start();
        // The points from AddScore come on top of whatever EmptyAmmo earns afterwards, and that
        // total decides which cards can be bought.
        Game.Do("click MenusManager.RefuseTutorial", "click ManagerScenes.LoadScene", "wait 0.1", "click GameSession.AddScore " + points);
        EmptyAmmo();
        // WaitFor runs 1.5 * 50 = 75 frames of 0.02 s at most.
        Assert.True(Play.WaitFor(() => Screen.Shows("TableroL1U1"), 1.5f));
        Game.Do("wait 0.1");
    }

    [Fact]
    public void TheBoardOpensAtNoAmmoAndSellsACardForItsPrice()
    {
        Game.Start();
        Game.Do("click MenusManager.RefuseTutorial", "click ManagerScenes.LoadScene", "wait 0.1");
        EmptyAmmo();
        // With no AddScore, spending the full clip ends at exactly 300 points, which is the price
        // of option 2 bought below.
        Assert.Equal(300, Session._score);
        Game.Do("wait 0.8");
        // The board is still hidden after 0.8 s but shown by 0.95 s, so its delay is pinned
        // between the two.
        Assert.False(Screen.Shows("TableroL1U1"));
        Game.Do("wait 0.15");
        Assert.True(Screen.Shows("TableroL1U1") && Screen.Shows("AbrirBaraja") && !Screen.Shows("Controles"));
        Assert.True(Object.FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>()._isChallengeIsOn);

        Game.Do("click TableroManager.ChooseOption2EXPLIACION");
        Assert.True(Screen.Shows("LluviaExplicacion") && !Screen.Shows("AbrirBaraja") && !Screen.Shows("Opcion2"));
        Game.Do("click TableroManager.ChooseOption1", "wait 0.05");
        Assert.True(Screen.Shows("Opcion1") && !Screen.Shows("LluviaExplicacion"));
        int score = Session._score;
        // At 300 points, option 1 (priced 500 in the theory below) is refused: the score is
        // unchanged and the "list SinPuntos" output contains "triggers=SinPuntos!".
        Game.Do("click CardManager.AceptoReto");
        Assert.Contains("triggers=SinPuntos!", Game.Do("list SinPuntos"));
        Assert.True(Screen.Shows("TableroL1U1") && Session._score == score);

        Game.Do("click TableroManager.ChooseOption2", "wait 0.05", "click CardManager.AceptoReto", "wait 0.1");
        // Option 2 costs 300, so the score goes from 300 to 0, the board closes and a timer
        // starting at 20 appears.
        Assert.Equal(score - 300, Session._score);
        Assert.True(!Screen.Shows("TableroL1U1") && Screen.Shows("Controles") && Screen.Shows("Timer"));
        Assert.Contains("text='20'", Game.Do("list CronometroText"));
        Assert.True(Clone("PlataformaAltaRoot") && Clone("BuoRoot"));
    }

    /// <summary>
    /// OpenBoard(1100) plus the 300 that EmptyAmmo earns gives 1400, enough for even the dearest
    /// card at 1100.
    /// </summary>
    [Theory]
    [InlineData("ChooseOption1", 500, "PremioChallenge2")]
    [InlineData("ChooseOption2", 300, "Plataforma")]
    [InlineData("ChooseOption3", 1100, "moai")]
    public void EachCardChargesItsPriceAndStartsItsChallenge(string choice, int price, string appears)
    {
        OpenBoard(1100);
        int score = Session._score;
        Game.Do("click TableroManager." + choice, "wait 0.05", "click CardManager.AceptoReto", "wait 1");
        Assert.Equal(score - price, Session._score);
        // The spawned object is matched by the exact class name of any found component, not by the
        // name of its GameObject.
        Assert.NotEmpty(Object.FindObjectsOfType<Component>().Where(c => c.GetType().Name == appears));
    }

    [Fact]
    public void MoaiChallengePaysForShotPrizesAndTheMoaiGrows()
    {
        OpenBoard(1100);
        Game.Do("click TableroManager.ChooseOption3", "wait 0.05", "click CardManager.AceptoReto");
        // Option 3 first shows the Tornado with the spawner's effect playing, and the moai appears
        // only after the 0.8 s wait.
        Assert.True(Screen.Shows("Tornado") && Object.FindObjectOfType<CSpawner>()._tornadoEffect.isPlaying);
        Game.Do("wait 0.8");
        Assert.True(Screen.Shows("Moai") && Screen.Shows("ChallengeEffect") && !Screen.Shows("Bola"));
        var moai = Object.FindObjectOfType<moai>().gameObject;
        // Shoots the moai for at most 500 frames, stopping once its x scale passes 1.1.
        Play.ShootDown(moai, () => moai.transform.localScale.x > 1.1f, 500);
        Assert.True(moai.transform.localScale.x > 1.1f);
        Play.WalkTo(-1f);
        // Fires up to 40 times from x -1 while ammo stays at 0, expecting the moai's prizes to
        // bring it back to at least 10.
        for (int i = 0; i < 40 && Player._municion == 0; i++) Game.Do("fire", "wait 0.25");
        Assert.True(Player._municion >= 10);
        Assert.Contains("text='", Game.Do("list CronometroText"));
    }

    [Fact]
    public void RainChallengePaysForShotAndTouchedPrizesThenTheyTimeOut()
    {
        // 500 points plus 300 from EmptyAmmo gives 800, which covers option 1 at 500.
        OpenBoard(500);
        Game.Do("click TableroManager.ChooseOption1", "wait 0.05", "click CardManager.AceptoReto", "wait 0.8");
        // Only prizes between x -1.5 and 2 count, the same bounds passed to ShootDown, so the
        // player can get under them.
        PremioNuevo Prize() => Object.FindObjectsOfType<PremioNuevo>().FirstOrDefault(p => p.transform.position.x > -1.5f && p.transform.position.x < 2f);
        Assert.True(Play.WaitFor(() => Prize() != null, 15));
        var prize = Prize().gameObject;
        Play.ShootDown(prize, null, 2000, -1.5f, 2f);
        Assert.True(Player._municion >= 10);
        float ammo = Player._municion;
        PremioChallenge2 Landed() => Object.FindObjectsOfType<PremioChallenge2>()
            .FirstOrDefault(p => p.transform.position.y < -2.5f && p.transform.position.x > -1.5f && p.transform.position.x < 2f);
        Assert.True(Play.WaitFor(() => Landed() != null, 15));
        Play.WalkTo(Landed().transform.position.x);
        Game.Do("wait 0.1");
        // Walking onto a prize that has landed below y -2.5 must add at least 20 rounds.
        Assert.True(Player._municion >= ammo + 20);
        PriceChallengeLluvia Attacker() => Object.FindObjectsOfType<PriceChallengeLluvia>()
            .FirstOrDefault(p => p.transform.position.y < -1.5f && p.transform.position.x > -1.5f && p.transform.position.x < 2f);
        // Reads the number after "life=" in the "state" output; the invariant culture keeps a
        // decimal point reading the same on any machine locale.
        float Life() => float.Parse(Game.Do("state").Split("life=")[1], System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(Play.WaitFor(() => Attacker() != null, 15));
        Play.WalkTo(Attacker().transform.position.x);
        float life = Life();
        // Steps toward the attacker in 0.02 s frames, at most 50 of them, until it is gone; the
        // loss of life must then lie between 1 and 25.
        for (int i = 0; i < 50 && Attacker() != null; i++)
            Game.Do("stick " + System.Math.Sign(Attacker().transform.position.x - Play.X("Player")), "wait 0.02");
        Assert.InRange(life - Life(), 1, 25);
        // Waits up to 20 s for the timer to go, then expects no rain prize copies to remain.
        Assert.True(Play.WaitFor(() => !Screen.Shows("Timer"), 20));
        Game.Do("wait 0.1");
        Assert.False(Clone("GoodPriceLluvia") || Clone("BadPriceLluvia") || Clone("PremioChallenge2"));
    }

    [Fact]
    public void DianaChallengePlatformsPayOnceAndTheOwlEveryHit()
    {
        OpenBoard(300);
        Game.Do("click TableroManager.ChooseOption2", "wait 0.05", "click CardManager.AceptoReto", "wait 0.1");
        // Ammo starting from 0 must reach 20; the owl is shot until then, and this fixes no count
        // of platform hits.
        Play.ShootDown(Object.FindObjectOfType<Buo>().gameObject, () => Player._municion >= 20, 2000, -1.5f, 2f);
        Assert.True(Player._municion >= 20);
        Assert.True(Play.WaitFor(() => !Screen.Shows("Timer"), 20));
        Game.Do("wait 0.1");
        Assert.False(Clone("BuoRoot") && Screen.Shows("Buo"));
        Assert.Empty(Object.FindObjectsOfType<Plataforma>());
    }

    [Fact]
    public void AShotPlatformLocksAndASecondShotOrSevenSecondsFreeIt()
    {
        OpenBoard(300);
        Game.Do("click TableroManager.ChooseOption2", "wait 0.05", "click CardManager.AceptoReto", "wait 0.1");
        // Picks the lowest platform.
        var platform = Object.FindObjectsOfType<Plataforma>().OrderBy(p => p.transform.position.y).First();
        void LockWithSingleShots()
        {
            // Up to 60 single shots, one second apart, each from under the platform, with x
            // clamped to the -1.5 to 2 range the player can reach.
            for (int i = 0; i < 60 && platform._moving; i++)
            {
                Play.WalkTo(Mathf.Clamp(platform.transform.position.x, -1.5f, 2f));
                Game.Do("fire", "wait 1");
            }
            Assert.False(platform._moving);
        }
        LockWithSingleShots();
        Assert.True(platform.GetComponent<Animator>().GetBool("Bloqueado"));
        float ammo = Player._municion;
        // A second shot frees the locked platform and gives no ammo.
        Game.Do("fire", "wait 1");
        Assert.True(platform._moving);
        Assert.Equal(ammo, Player._municion);

        LockWithSingleShots();
        // Still locked 5.5 s after the lock, with the TimeOut trigger set, and moving again after
        // 5.5 + 1.6 = 7.1 s, which brackets the seven seconds in the test name.
        Game.Do("wait 5.5");
        Assert.False(platform._moving);
        Assert.Contains("TimeOut", platform.GetComponent<Animator>().triggers);
        Game.Do("wait 1.6");
        Assert.True(platform._moving);
    }

    [Fact]
    public void AFinishedChallengeResetsAndTheBoardCanOpenAgain()
    {
        OpenBoard(1100);
        Game.Do("click TableroManager.ChooseOption2", "wait 0.05", "click CardManager.AceptoReto");
        // The 20 s wait matches the timer's starting text of '20'.
        Game.Do("wait 20");
        Assert.False(Screen.Shows("Timer"));
        Assert.True(Screen.Shows("Bola") && !Object.FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>()._isChallengeIsOn);
        Assert.True(Screen.Shows("SmallExplosionTimeOut(Clone)"));
        // Small meteors return within 5 s, and emptying the ammo again reopens the board.
        Assert.True(Play.WaitFor(() => Clone("SmallMeteor"), 5));
        EmptyAmmo();
        Assert.True(Play.WaitFor(() => Screen.Shows("TableroL1U1"), 1.5f));
    }

    [Fact]
    public void ChallengeSpawnerRunsItsWavesInOrderAndRainsUntilStopped()
    {
        Game.Start();
        Game.Do("click ManagerScenes.LoadScene", "wait 2.5", "click ChallengeSpawner.Challenge1Delay");
        var seen = new HashSet<Component>();
        var starts = new List<float>();
        int Spawned<T>() where T : Component
        {
            // Using seen.Add as the filter records each component once and logs the start height
            // of only the new ones.
            foreach (var p in Object.FindObjectsOfType<T>().Where(seen.Add)) starts.Add(p.transform.position.y);
            return seen.Count;
        }
        // 600 frames of 0.02 s is 12 s of game time.
        for (int i = 0; i < 600; i++) { Game.Do("wait 0.02"); Spawned<Price>(); }
        // Consecutive prices with the same start height are merged into one wave.
        var waves = starts.Where((y, i) => i == 0 || y != starts[i - 1]).ToList();
        // Skip keeps the last waves.Count heights of 6, 4, 2, 7, so three observed waves must be
        // exactly 4, 2, 7, in that order.
        Assert.Equal(new[] { 6f, 4f, 2f, 7f }.Skip(4 - waves.Count), waves);
        // Each wave must hold exactly five prices.
        Assert.Equal(5 * waves.Count, starts.Count);

        int waved = seen.Count;
        Game.Do("click ChallengeSpawner.Challenge2Delay", "wait 4");
        Spawned<PremioNuevo>();
        // The difference counts every component newly added to seen, PremioNuevo ones included, so
        // at least two new rain objects of either kind must have appeared.
        Assert.True(Spawned<PriceChallengeLluvia>() - waved >= 2);
        Game.Do("click ChallengeSpawner.StopPriceSapwner");
        int stopped = seen.Count;
        Game.Do("wait 4");
        Spawned<PremioNuevo>();
        // After StopPriceSapwner and 4 s more, no new object of either kind may appear.
        Assert.Equal(stopped, Spawned<PriceChallengeLluvia>());
    }
}
