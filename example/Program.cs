// The console host: plays the part of the Unity player. It loads the scenes, runs frames and turns
// typed commands into button presses and pedal input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds per stepped frame, 50 frames a second; each press or pedal change is followed by
    /// exactly one step of this length.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>Registers the scenes and loads the boot scene.</summary>
    public static void Boot()
    {
        // Scenes are registered first because loading goes by the registered name.
        Scenes.Register();
        Engine.LoadScene(Scenes.BootScene);
    }

    public static void Main()
    {
        Boot();
        string line;
        // Reads until the game asks to quit or input ends.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Carries out one command line; a press or pedal change is followed by one frame.</summary>
    public static void Do(string line)
    {
        int hash = line.IndexOf('#');
        // Text after # is ignored; a null separator array makes Split break on any whitespace and
        // empty entries are dropped, so "throttle  1 # go" gives throttle and 1.
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line runs no frame.
        if (words.Length == 0) return;
        try
        {
            // wait, look, prefs and quit return at once without a frame; the input and press cases
            // break out to step one frame.
            switch (words[0])
            {
                // Number parses with the invariant culture, so decimals are written with a dot, as
                // in wait 0.5.
                case "wait": Engine.Run(Number(words[1])); return;
                case "look": Look(); return;
                case "prefs": foreach (var kv in PlayerPrefs.All()) Engine.Print(kv.Key + " = " + kv.Value); return;
                case "quit": Application.Quit(); return;
                case "slide": GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
                case "throttle": Car().throttleInput = Number(words[1]); break;
                case "brake": Car().brakeInput = Number(words[1]); break;
                case "steer": Car().steerInput = Number(words[1]); break;
                case "handbrake": Car().handbrakeInput = Number(words[1]); break;
                case "indicators": Car().indicatorsOn = (RCC_CarControllerV3.IndicatorsOn)Enum.Parse(typeof(RCC_CarControllerV3.IndicatorsOn), words[1]); break;
                // Any other word is taken as Name.Method, with an optional single argument.
                default: Press(words[0], words.Length > 1 ? words[1] : null); break;
            }
            Engine.Step(Frame);
        }
        catch (Exception e)
        {
            // Exceptions thrown inside a method called through reflection arrive wrapped in
            // TargetInvocationException, so the inner message is shown.
            Engine.Print("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The player's vehicle: the car that no AI drives.</summary>
    public static RCC_CarControllerV3 Car()
    {
        // The first controller whose AIController is false; with none, the call throws so the
        // command reports an error.
        return UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().FirstOrDefault(c => !c.AIController)
            ?? throw new InvalidOperationException("no player vehicle in this scene");
    }

    /// <summary>Name.Method [arg]: the first active object named Name with that public method, else the first active component of type Name.</summary>
    static void Press(string command, string arg)
    {
        // Splitting at the last dot lets object names contain dots: A.B.Open calls Open on A.B.
        int dot = command.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("unknown command " + command);
        string name = command.Substring(0, dot), method = command.Substring(dot + 1);
        int argc = arg == null ? 0 : 1;
        // Matches a public instance method by name and by parameter count, 0 or 1 depending on
        // whether an argument was typed.
        Func<Component, MethodInfo> find = c => c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == argc);
        Component[] all = UnityEngine.Object.FindObjectsOfType<Component>();
        // An object-name match wins over a type-name match; both take the first candidate in
        // FindObjectsOfType order.
        Component target = all.FirstOrDefault(c => c.gameObject.name == name && find(c) != null)
            ?? all.FirstOrDefault(c => c.GetType().Name == name && find(c) != null)
            ?? throw new ArgumentException("nothing active answers " + command);
        MethodInfo m = find(target);
        object[] args = argc == 0 ? new object[0]
            : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        Engine.Print("press: " + command + (arg == null ? "" : " " + arg));
        m.Invoke(target, args);
    }

    /// <summary>A dashboard needle's z angle, signed as it was set.</summary>
    static string Needle(GameObject needle)
    {
        float z = needle.transform.eulerAngles.z;
        // Euler angles come back in 0 to 360, so 350 is printed as -10.0.
        return (z > 180 ? z - 360 : z).ToString("F1", CultureInfo.InvariantCulture);
    }

    /// <summary>What the screen shows.</summary>
    static void Look()
    {
        Engine.Print("scene: " + Engine.ActiveScene);
        // Only enabled UI parts are listed, except sliders, which are shown either way, and of the
        // vehicles only the player's.
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string shown = c switch
            {
                Canvas k when k.enabled => "canvas",
                UILabel l when l.enabled => "label: " + l.text,
                Text t when t.enabled => "text: " + t.text,
                UISprite s when s.enabled => "sprite: " + s.spriteName,
                RawImage r when r.enabled => "image: " + (r.texture ? r.texture.name : "none"),
                Image i when i.enabled => "fill: " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture),
                Slider s => "slider: " + s.value.ToString("F2", CultureInfo.InvariantCulture),
                Bus_Interior d when d.enabled => "dashboard: rpm needle " + Needle(d.RPMNeedle) + ", speed needle " + Needle(d.KMHNeedle)
                    + ", park lamp " + d.ParkLight.color + ", headlight lamp " + d.Headlight.color + ", indicators " + d.LeftIndicator.color + "/" + d.RightIndicator.color,
                RCC_CarControllerV3 car when !car.AIController => "vehicle at " + car.transform.position + ", speed " + car.speed.ToString("F1", CultureInfo.InvariantCulture),
                _ => null
            };
            // Each line is prefixed with the parent's name when there is one.
            if (shown != null) Engine.Print("  " + (c.transform.parent ? c.transform.parent.name + "/" : "") + c.gameObject.name + " " + shown);
        }
    }
}
