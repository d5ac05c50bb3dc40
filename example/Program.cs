// The example host: does Unity's part of starting the game (build list, scene builders, frame loop)
// and turns typed commands into a player's input. See `help`.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    const string Help = @"wait S            run S seconds of frames
fire              press the Fire button (runs one frame)
stick X           drag the joystick to X (-1..1); stick 0 lets go
mouse X Y         click the screen at pixel X,Y (runs one frame)
click Type.Method [arg]   call a public method on the first active object of that type
state             scene, time, timeScale, scores, saved flags, player's ammo and life
list [word]       active objects (name or tag containing word) and what they show
help, quit";

    public static void Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        Start(data >= 0 && data + 1 < args.Length ? args[data + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "meteor-game"));
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>Sets the data folder (the save goes inside it), registers the scenes, opens "Start Menu".</summary>
    public static void Start(string dataFolder)
    {
        Application.persistentDataPath = Directory.CreateDirectory(dataFolder).FullName.TrimEnd('/');
        Engine.Reset();
        Scenes.Register();
        Engine.Boot("Start Menu");
    }

    public static string Execute(string line)
    {
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        float Num(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Engine.Run(Num(1)); return "";
            case "fire":
                CrossPlatformInputManager.SetButtonDown("Fire");
                Engine.Step();
                CrossPlatformInputManager.SetButtonUp("Fire");
                return "";
            case "stick": return Stick(Num(1));
            case "mouse": Input.Click(Num(1), Num(2)); Engine.Step(); return "";
            case "click": return Click(words[1], words.Length > 2 ? words[2] : null);
            case "state": return State();
            case "list": return List(words.Length > 1 ? words[1] : "");
            case "help": return Help;
            case "quit": Engine.QuitRequested = true; return "";
            default: return "unknown command: " + words[0] + " (help lists them)";
        }
    }

    static string Stick(float x)
    {
        var stick = UnityEngine.Object.FindObjectOfType<FloatingJoystick>();
        if (stick == null) return "no joystick on screen";
        if (x == 0) stick.OnPointerUp(new PointerEventData());
        else
        {
            stick.OnPointerDown(new PointerEventData());
            stick.OnDrag(new PointerEventData { position = new Vector2(x * stick.handleRange, 0) });
        }
        return "";
    }

    static string Click(string target, string arg)
    {
        var parts = target.Split('.');
        var type = new[] { typeof(GameSession).Assembly, typeof(Engine).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == parts[0]);
        if (type == null) return "no type " + parts[0];
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == parts[1]);
        if (method == null) return "no public method " + target;
        var obj = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        if (obj == null) return "no active " + parts[0];
        var p = method.GetParameters();
        object[] values = p.Length == 0 ? null : new object[]
        {
            p[0].ParameterType == typeof(PointerEventData) ? new PointerEventData()
            : Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture)
        };
        Engine.Guard(() => method.Invoke(obj, values), target);
        return "";
    }

    static T Get<T>(object obj, string field) =>
        (T)obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj);

    public static string State()
    {
        var s = new StringBuilder();
        s.Append($"scene={UnityEngine.SceneManagement.SceneManager.GetActiveScene().name} time={Time.time:0.00} timeScale={Time.timeScale}");
        var gs = UnityEngine.Object.FindObjectOfType<GameSession>();
        if (gs != null)
            s.Append($" score={gs._score} sceneScore={gs._sceneScore} total={gs._totalScore} universe1={gs._UniverseOnePassed}" +
                     $" universe2={gs._UniverseTwoPassed} universe3={gs._UniverseThreePassed} rated={gs._itsrated} tutorial={gs._tutorialPassed}");
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        if (player != null) s.Append($" ammo={player._municion} life={Get<float>(player, "_vida")}");
        return s.ToString();
    }

    public static string List(string word)
    {
        var s = new StringBuilder();
        foreach (var go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            if (word != "" && go.name.IndexOf(word, StringComparison.OrdinalIgnoreCase) < 0
                && go.tag.IndexOf(word, StringComparison.OrdinalIgnoreCase) < 0) continue;
            s.Append($"{go.name} [{go.tag}] {(Vector2)go.transform.position}");
            foreach (var c in go.GetComponents<Component>())
                s.Append(c switch
                {
                    TextMeshProUGUI t => $" text='{t.text}'",
                    Text t => $" text='{t.text}'",
                    Image i => $" fill={i.fillAmount:0.###}",
                    SpriteRenderer r => r.flipX ? " flipX" : "",
                    Renderer r => $" offset={r.material.mainTextureOffset}",
                    Animator a => (a.triggers.Count > 0 ? " triggers=" + string.Join(",", a.triggers) : "")
                        + string.Concat(a.bools.Select(b => $" {b.Key}={b.Value}")),
                    SettingsMenu m => $" music Volume={Volume(m._audioMixerMusic)} sounds Volume={Volume(m._audioMixerEffects)}",
                    _ => "",
                });
            s.AppendLine();
        }
        return s.ToString().TrimEnd();
    }

    static string Volume(AudioMixer mixer) => mixer.GetFloat("Volume", out var v) ? v.ToString(CultureInfo.InvariantCulture) : "unset";
}
