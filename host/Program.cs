// The example host: does the part a Unity scene would do. It sets the platform up, loads the scenes
// of Scenes.Build, then reads commands, one a line: tap NAME, tap X Y (screen pixels), wait SECONDS,
// show, quit (also at the end of the input).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null && Do(line)) { }
        Engine.Quit();
    }

    /// <summary>Options --platform, --device, --screen WxH and --data DIR.</summary>
    public static void Start(params string[] args)
    {
        var platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        string device = "PC", data = "PlayerData", screen = "1136x640";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
            else if (args[i] == "--device") device = args[i + 1];
            else if (args[i] == "--screen") screen = args[i + 1];
            else if (args[i] == "--data") data = args[i + 1];
        }
        var size = screen.Split('x').Select(int.Parse).ToArray();
        Engine.Setup(platform, device, size[0], size[1], data);
        Engine.Load(Scenes.Build());
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var number = NumberStyles.Float;
        if (words.Length == 0) return true;
        if (words[0] == "quit") return false;
        if (words[0] == "show") Console.Write(Engine.Picture());
        else if (words[0] == "wait" && words.Length == 2) Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], number, CultureInfo.InvariantCulture, out var x) && float.TryParse(words[2], number, CultureInfo.InvariantCulture, out var y))
            Engine.Tap(x, y);
        else if (words[0] == "tap" && words.Length > 1) TapName(string.Join(" ", words.Skip(1)));
        else Console.WriteLine("unknown command: " + line);
        return true;
    }

    /// <summary>Taps the centre of the front-most live object of that name with an enabled collider.</summary>
    static void TapName(string name)
    {
        var target = Engine.Live<BoxCollider2D>().Where(c => c.enabled && c.name == name).OrderBy(c => c.transform.position.z).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("nothing named " + name + " to tap");
            return;
        }
        var p = Camera.main.WorldToScreenPoint(target.transform.position);
        Engine.Tap(p.x, p.y);
    }
}
