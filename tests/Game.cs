using System.IO;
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
