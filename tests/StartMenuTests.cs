using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartMenuTests
{
    static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name);

    [Fact]
    public void StartMenuOpensWithMusicHiddenPopupsLightsAndFallingDeco()
    {
        Game.Start();
        Game.Do("wait 5");
        Assert.True(Shown("MenuMusic"));
        Assert.False(Shown("Universo1PopUp") || Shown("TutorialPrompt") || Shown("SettingsPopUp") || Shown("IconoTienda"));
        Assert.True(Shown("Semaforo120kRojo") && Shown("SemaforoUniversoUnoRojo"));
        Assert.Contains("DecoMeteor", Game.Do("list SmallMeteor"));
        Assert.Contains("ExpEffect(Clone)", Game.Do("list ExpEffect"));
        Assert.Contains("AnimacionTren", Game.Do("list AnimacionTren"));
        Assert.DoesNotContain("offset=(0, 0)", Game.Do("list Nube"));
        Assert.All(Debug.Errors, e => Assert.StartsWith("No encontramos", e));
    }

    [Fact]
    public void EachSemaforoKindShowsGreenOrRedFromTheSave()
    {
        string data = Directory.CreateTempSubdirectory("game").FullName;
        File.WriteAllText(data + "/player.met", "{\"_totalScore\":130000,\"_UniverseOnePassed\":true}");
        Game.Start(data);
        Game.Do("wait 0.1");
        Assert.True(Shown("Semaforo120kVerde") && Shown("Semaforo300kRojo") && Shown("SemaforoUniversoUnoVerde") && Shown("SemaforoUniversoDosRojo"));
        File.WriteAllText(data + "/player.met", "{\"_totalScore\":300000,\"_UniverseTwoPassed\":true}");
        Game.Start(data);
        Game.Do("wait 0.1");
        Assert.True(Shown("Semaforo120kVerde") && Shown("Semaforo300kVerde") && Shown("SemaforoUniversoUnoRojo") && Shown("SemaforoUniversoDosVerde"));
    }
}
