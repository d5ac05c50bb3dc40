using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the example host in a fresh data folder and drives it with its own commands.</summary>
public static class Game
{
    public static string Data;

    public static void Start(string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
        Debug.Errors.Clear();
        Random.InitState(7);
        Program.Start(Data);
    }

    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (var c in commands) output += Program.Execute(c);
        return output;
    }
}

public static class Screen
{
    /// <summary>True when an active object has this exact name.</summary>
    public static bool Shows(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name);

    /// <summary>What the game printed to the console while the commands ran.</summary>
    public static string Printed(params string[] commands)
    {
        var before = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try { Game.Do(commands); }
        finally { System.Console.SetOut(before); }
        return output.ToString();
    }
}

public static class Play
{
    public static float X(string name) => Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == name).position.x;

    public static GameObject Find(string prefix) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name.StartsWith(prefix));

    /// <summary>Runs frames until the condition holds or the seconds are up; true when it holds.</summary>
    public static bool WaitFor(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 50 && !done(); i++) Game.Do("wait 0.02");
        return done();
    }

    public static void WalkTo(float x)
    {
        for (int i = 0; i < 500 && System.Math.Abs(x - X("Player")) > 0.1f; i++)
            Game.Do("stick " + System.Math.Sign(x - X("Player")), "wait 0.02");
        Game.Do("stick 0");
    }

    /// <summary>Walks the player under the target with the stick and fires until it is gone (or done).</summary>
    public static void ShootDown(GameObject target, System.Func<bool> done = null, int maxFrames = 6000, float minX = -5f, float maxX = 5f)
    {
        for (int frame = 0; frame < maxFrames && target != null && target.activeInHierarchy && !(done?.Invoke() ?? false); frame++)
        {
            float x = target.transform.position.x, dx = Mathf.Clamp(x, minX, maxX) - X("Player");
            if (x != Mathf.Clamp(x, minX, maxX) && System.Math.Abs(dx) <= 0.2f) { Game.Do("wait 0.02"); continue; }
            if (System.Math.Abs(dx) > 0.2f) Game.Do("stick " + System.Math.Sign(dx), "wait 0.02");
            else Game.Do("stick 0", "fire", "wait 0.25");
        }
        Game.Do("stick 0");
    }
}
