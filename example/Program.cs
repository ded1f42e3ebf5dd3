using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

/// <summary>Starts the game at Title, runs frames and reads commands, one a line.</summary>
public static class Program
{
    const string Help = "commands: click NAME[/PATH][#N] | type TEXT | stick X Y | wait SECONDS | show | gui [LABEL] | pause | resume | load SCENE | quit";

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The game's servers are stood in by the files copied beside the build, unless the setting names others.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_STUB_ROOT")))
            Environment.SetEnvironmentVariable("WWW_STUB_ROOT", Path.Combine(AppContext.BaseDirectory, "server"));
        Scenes.Register();
        Host.Start("Title");
        Host.Wait(0.5f);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    if (!Host.Click(arg)) Console.WriteLine("nothing visible is called " + arg);
                    break;
                case "type":
                    var field = UnityEngine.Object.FindObjectsOfType(typeof(InputField)).Cast<InputField>().FirstOrDefault();
                    if (field == null) Console.WriteLine("no input field is open");
                    else field.text = arg;
                    break;
                case "stick":
                    var xy = arg.Split(' ').Select(word => Number(word, 0)).ToArray();
                    foreach (var bar in UnityEngine.Object.FindObjectsOfType(typeof(InputAxisScrollbar)).Cast<InputAxisScrollbar>())
                        bar.value = ((bar.axis == "Horizontal" ? xy.ElementAtOrDefault(0) : xy.ElementAtOrDefault(1)) + 1) / 2;
                    break;
                case "wait":
                    Host.Wait(Number(arg, 1));
                    continue;
                case "show":
                    Console.WriteLine(Host.ScreenText());
                    continue;
                case "gui":
                    // The audio debug panel is an inspector switch in the editor; the host turns it on.
                    AudioService.Instance.DebugMode = true;
                    foreach (var drawn in Host.Gui(arg == "" ? null : arg)) Console.WriteLine(drawn);
                    break;
                case "pause":
                    Host.Pause(true);
                    break;
                case "resume":
                    Host.Pause(false);
                    break;
                case "load":
                    Host.LoadScene(arg);
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine(Help);
                    continue;
            }
            Host.Frame();
        }
    }

    static float Number(string word, float fallback) =>
        float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : fallback;
}
