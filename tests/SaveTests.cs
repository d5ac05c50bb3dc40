/*
 * Round-trips GameSession progress through SaveSystem and checks that a damaged file loads as
 * null. The assembly attribute turns off parallel runs for all tests, which drive the same static
 * Game.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SavedProgressLoadsBackAndADamagedFileReadsAsNone()
    {
        Game.Start();
        var session = Object.FindObjectOfType<GameSession>();
        session._totalScore = 4200;
        session._UniverseOnePassed = true;
        // AlreadyRated writes the save; the fields are then cleared, so LoadData alone must
        // restore them.
        session.AlreadyRated();
        session._totalScore = 0;
        session._UniverseOnePassed = false;
        session._itsrated = false;
        session.LoadData();
        Assert.Equal((4200, true, true), (session._totalScore, session._UniverseOnePassed, session._itsrated));

        File.WriteAllText(Game.Data + "/player.met", "{ not json");
        Assert.Null(SaveSystem.LoadData());
    }
}
