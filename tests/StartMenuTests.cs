/*
 * Checks the start menu's first state on a fresh save, and the Semaforo lights chosen from
 * hand-written saves in a temp folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartMenuTests
{
    [Fact]
    public void StartMenuOpensWithMusicHiddenPopupsLightsAndFallingDeco()
    {
        Game.Start();
        Game.Do("wait 5");
        Assert.True(Screen.Shows("MenuMusic"));
        // After 5 s, no popup, prompt or store icon is open yet.
        Assert.False(Screen.Shows("Universo1PopUp") || Screen.Shows("TutorialPrompt") || Screen.Shows("SettingsPopUp") || Screen.Shows("IconoTienda"));
        Assert.True(Screen.Shows("Semaforo120kRojo") && Screen.Shows("SemaforoUniversoUnoRojo"));
        Assert.Contains("DecoMeteor", Game.Do("list SmallMeteor"));
        Assert.Contains("ExpEffect(Clone)", Game.Do("list ExpEffect"));
        Assert.Contains("AnimacionTren", Game.Do("list AnimacionTren"));
        Assert.DoesNotContain("offset=(0, 0)", Game.Do("list Nube"));
        // Any logged error must begin with the one expected prefix.
        Assert.All(Debug.Errors, e => Assert.StartsWith("No encontramos", e));
    }

    [Fact]
    public void EachSemaforoKindShowsGreenOrRedFromTheSave()
    {
        string data = Directory.CreateTempSubdirectory("game").FullName;
        // 130000 turns the 120k light green but leaves 300k red. Exactly 300000 turns 300k green,
        // so that limit is inclusive. Each universe light follows only its own flag, so a save
        // lacking _UniverseOnePassed shows that light red.
        File.WriteAllText(data + "/player.met", "{\"_totalScore\":130000,\"_UniverseOnePassed\":true}");
        Game.Start(data);
        Game.Do("wait 0.1");
        Assert.True(Screen.Shows("Semaforo120kVerde") && Screen.Shows("Semaforo300kRojo") && Screen.Shows("SemaforoUniversoUnoVerde") && Screen.Shows("SemaforoUniversoDosRojo"));
        File.WriteAllText(data + "/player.met", "{\"_totalScore\":300000,\"_UniverseTwoPassed\":true}");
        Game.Start(data);
        Game.Do("wait 0.1");
        Assert.True(Screen.Shows("Semaforo120kVerde") && Screen.Shows("Semaforo300kVerde") && Screen.Shows("SemaforoUniversoUnoRojo") && Screen.Shows("SemaforoUniversoDosVerde"));
    }
}
