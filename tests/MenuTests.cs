/*
 * Exercises the start menu: popups showing one at a time, the one-time tutorial prompt for
 * universe one, music swaps and locked universes. It also covers volume sliders, external links
 * and rating, save persistence, the rate window and the ads manager. Game.Start(Game.Data)
 * restarts on the same data folder, which is how persistence is checked. Saved state is read back
 * from player.met as JSON text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static GameSession Session => Object.FindObjectOfType<GameSession>();

    [Fact]
    public void PopupsShowAloneAndUniverseOneAsksForTheTutorialOnlyTheFirstTime()
    {
        Game.Start();
        // Opening credits after instructions hides instructions, so only one popup shows at a
        // time.
        Game.Do("wait 1.1", "click MenusManager.InstructionsPopup", "click MenusManager.CreditPopUp");
        Assert.True(Screen.Shows("CreditsPopUp") && !Screen.Shows("InstructionsPopup"));

        // The first Universo1PopUp click shows TutorialPrompt instead and already saves
        // _tutorialPassed. The second click therefore opens the popup, and Universe1Music replaces
        // MenuMusic after 1.6 s.
        Game.Do("click MenusManager.Universo1PopUp");
        Assert.True(Screen.Shows("TutorialPrompt") && !Screen.Shows("Universo1PopUp") && !Screen.Shows("FlechaAtras") && !Screen.Shows("Salir"));
        Assert.Contains("\"_tutorialPassed\":true", File.ReadAllText(Game.Data + "/player.met"));

        Game.Do("wait 1.1", "click MenusManager.Universo1PopUp", "wait 1.6");
        Assert.True(Screen.Shows("Universo1PopUp") && !Screen.Shows("TutorialPrompt"));
        Assert.True(Screen.Shows("Universe1Music") && !Screen.Shows("MenuMusic"));

        Game.Do("click MenusManager.CloseTabUniverso1", "wait 1.6");
        Assert.True(Screen.Shows("MenuMusic") && !Screen.Shows("Universe1Music") && !Screen.Shows("Universo1PopUp"));

        // A locked universe shows the store icon and hides the other icons and MenuMusic.
        // CloseTabs, right after opening the third locked universe, restores the icons.
        Game.Do("click MenusManager.Universo2PopUPBLOQ", "wait 1.6");
        Assert.True(Screen.Shows("Universo2Bloqueado") && Screen.Shows("FondoDecoNivelBloqueado") && Screen.Shows("IconoTienda"));
        Assert.False(Screen.Shows("IconoCreditos") || Screen.Shows("IconoSettings") || Screen.Shows("IconoPrivacidad") || Screen.Shows("Salir"));
        Assert.True(Screen.Shows("GrillosBloqueado") && !Screen.Shows("MenuMusic"));

        Game.Do("click MenusManager.CloseTabUniversoBLOQ", "wait 1.6", "click MenusManager.Universo3PopUPBLOQ", "click MenusManager.CloseTabs");
        Assert.True(!Screen.Shows("Universo3Bloqueado") && !Screen.Shows("IconoTienda") && Screen.Shows("IconoCreditos") && Screen.Shows("Salir"));
    }

    [Fact]
    public void RefusingTheTutorialOpensUniverseOneAndMarksItSeen()
    {
        Game.Start();
        Game.Do("click MenusManager.RefuseTutorial", "wait 1.6");
        Assert.True(Screen.Shows("Universo1PopUp") && Screen.Shows("Universe1Music") && Session._tutorialPassed);
    }

    [Fact]
    public void VolumeSlidersSetOnlyTheirOwnMixer()
    {
        Game.Start();
        // Each setter changes only its own mixer value, and the other stays unset.
        Game.Do("click SettingsMenu.SetMusicVolume -20");
        Assert.Contains("music Volume=-20 sounds Volume=unset", Game.Do("list SettingsMenu"));
        Game.Do("click SettingsMenu.SetSoundsVolume -5");
        Assert.Contains("music Volume=-20 sounds Volume=-5", Game.Do("list SettingsMenu"));
    }

    [Fact]
    public void LinksOpenTheirPagesAndRatingIsSaved()
    {
        Game.Start();
        // Each link prints an OpenURL line. Rating also sets _itsrated, hides RateWindow and
        // saves.
        string printed = Screen.Printed("click ExtenalLinks.PoliticasDePrivacidad", "click ExtenalLinks.ReportarUnBug", "click ExtenalLinks.RateAppGoogle");
        Assert.Contains("OpenURL https://studio.example/pol%C3%ADticas-de-privacidad", printed);
        Assert.Contains("OpenURL https://studio.example/reportar-incidencia", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed);
        Assert.True(Session._itsrated && !Screen.Shows("RateWindow"));
        Assert.Contains("\"_itsrated\":true", File.ReadAllText(Game.Data + "/player.met"));
    }

    [Fact]
    public void ProgressSurvivesARestartAndADamagedSaveIsReplaced()
    {
        Game.Start();
        Assert.True(File.Exists(Game.Data + "/player.met"));
        Game.Do("click MenusManager.RefuseTutorial", "click ExtenalLinks.RateAppGoogle");
        // Restarting on the same folder keeps _itsrated and _tutorialPassed.
        Game.Start(Game.Data);
        Assert.True(Session._itsrated && Session._tutorialPassed);

        // A damaged save loads as defaults and is rewritten with _itsrated false.
        File.WriteAllText(Game.Data + "/player.met", "{ damaged");
        Game.Start(Game.Data);
        Assert.False(Session._itsrated);
        Assert.Contains("\"_itsrated\":false", File.ReadAllText(Game.Data + "/player.met"));
    }

    [Fact]
    public void RateWindowOpensOnTotalScoreInLevelOneUntilRated()
    {
        Game.Start();
        // The first CloseRateWindow clears any window open on entry. A total-score gain in Level1
        // then opens it, and after AlreadyRated further gains leave it closed.
        Game.Do("click ManagerScenes.LoadScene", "wait 0.1", "click GameSession.CloseRateWindow", "click GameSession.AddTotalScore 100");
        Assert.True(Screen.Shows("RateWindow"));
        Game.Do("click GameSession.CloseRateWindow");
        Assert.False(Screen.Shows("RateWindow") || Session._itsrated);
        Game.Do("click GameSession.AddTotalScore 100", "click GameSession.AlreadyRated", "click GameSession.AddTotalScore 100");
        Assert.False(Screen.Shows("RateWindow"));
        Assert.Contains("\"_itsrated\":true", File.ReadAllText(Game.Data + "/player.met"));
    }

    [Fact]
    public void RateWindowStaysClosedOutsideLevelOne()
    {
        Game.Start();
        // In Level3 the window stays closed, though the total score is still added.
        Game.Do("click ManagerScenes.LoadStartScene3", "wait 0.1", "click GameSession.AddTotalScore 100");
        Assert.False(Screen.Shows("RateWindow"));
        Assert.Equal(100, Session._totalScore);
    }

    [Fact]
    public void OneAdsManagerShowsAnAdOnLevelTwoAndLoadsTheNext()
    {
        Game.Start();
        string printed = Screen.Printed("click ManagerScenes.LoadScene", "wait 0.1", "click ManagerScenes.LoadStartScene2", "wait 0.1",
            "click AdsManager.NewRegularAd");
        // Two interstitials are printed, one from loading Level2 and one from NewRegularAd. Only
        // one AdsManager exists after the scene changes.
        Assert.Equal(2, printed.Split("interstitial ca-app-pub-0000000000000000/0000000000 shown").Length - 1);
        Assert.Single(Object.FindObjectsOfType<AdsManager>());
    }
}
