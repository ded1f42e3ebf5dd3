using System;
using System.IO;
using PribeVia;
using Tack;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game from a fresh start through the example's scenes, with its own save folder, and
/// reads what the game prints. No script may log an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string data = Path.Combine(Path.GetTempPath(), "elephant-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Server(Path.Combine(AppContext.BaseDirectory, "server"));
        Console.SetOut(output);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Scenes.Register();
        Host.Start("Title");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
        Assert.DoesNotContain("Exception", Out);
    }

    protected string Out => output.ToString();
    protected static void Server(string folder) => Environment.SetEnvironmentVariable("WWW_STUB_ROOT", folder);

    /// <summary>A server folder of the test's own, with the news and switch files given.</summary>
    protected string Server(string news, string @switch)
    {
        var root = Path.Combine(data, "server");
        var switchDir = Path.Combine(root, "switch.example/serverswitcher/switch/index/elephant/etc/1");
        Directory.CreateDirectory(Path.Combine(root, "news.example/json"));
        Directory.CreateDirectory(switchDir);
        File.WriteAllText(Path.Combine(root, "news.example/json/elephant.json"), news);
        File.WriteAllText(Path.Combine(switchDir, "index.json"), @switch);
        Server(root);
        return root;
    }

    protected static void Restart(string scene = "Title")
    {
        Host.Start(scene);
        Host.Wait(0.5f);
    }

    /// <summary>From Title to a started Master: the news is put off, the edition chosen and confirmed.</summary>
    protected void Boot(string edition = "LiteButton")
    {
        Restart();
        Host.Click("SelectButtons/NoButton");
        Host.Wait(0.6f);
        Click(edition);
        Host.Wait(0.6f);
        Click("SelectButtons/YesButton");
        Host.Wait(1.5f);
        Assert.Equal("Master", Application.loadedLevelName);
    }

    /// <summary>Closes the dialog that is showing with its OK button.</summary>
    protected static void Ok()
    {
        Click("SingleButtons/YesButton");
        Host.Wait(0.6f);
    }

    protected static void Click(string path)
    {
        Assert.True(Host.Click(path), "nothing visible is called " + path);
        Host.Frame();
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds of game time.</summary>
    protected static void WaitFor(Func<bool> condition, float seconds = 10)
    {
        for (float t = 0; !condition(); t += 1f / 30f)
        {
            Assert.True(t < seconds, "waited in vain");
            Host.Frame();
        }
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static string Screen => Host.ScreenText();
    protected static GrowModel.Param Pet => UnityEngine.Object.FindObjectOfType<GrowModel>().param;
    protected static void SaveTime(string key, double daysAgo) => SaveWrapper.setString(key, DateUtil.toBinaryStr(DateTime.Now.AddDays(-daysAgo)));

    /// <summary>Saved fullness and cleanliness as of now.</summary>
    protected static void SavePet(float fullness, float cleaness = 90)
    {
        SaveWrapper.setFloat(GrowSaveKey.FULLNESS_VALUE, fullness);
        SaveTime(GrowSaveKey.FULLNESS_MODIFIED, 0);
        SaveWrapper.setFloat(GrowSaveKey.CLEANESS_VALUE, cleaness);
        SaveTime(GrowSaveKey.CLEANESS_MODIFIED, 0);
    }
}
