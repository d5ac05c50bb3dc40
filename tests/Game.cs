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

    /// <summary>Walks the player under the named object with the stick and fires until it is gone.</summary>
    public static void ShootDown(string target, int maxFrames = 6000)
    {
        for (int frame = 0; frame < maxFrames && Screen.Shows(target); frame++)
        {
            float dx = X(target) - X("Player");
            if (System.Math.Abs(dx) > 0.2f) Game.Do("stick " + System.Math.Sign(dx), "wait 0.02");
            else Game.Do("stick 0", "fire", "wait 0.25");
        }
        Game.Do("stick 0");
    }
}
