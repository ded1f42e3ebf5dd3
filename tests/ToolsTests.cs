/*
 * Tests the shared utility services outside the title flow. These include AudioService fading,
 * sound effects, muting and its debug GUI, and which singletons outlive a scene load. They also
 * cover SimpleController walking and eating, screenshots and network textures, and SaveWrapper and
 * DateUtil. Empty() starts a scene that holds only a Canvas, so services have a running scene to
 * attach to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PribeVia;
using Tack;
using UnityEngine;
using Xunit;

public class ToolsTests : GameTest
{
    static void Empty()
    {
        Host.RegisterScene("Empty", () => new GameObject("Canvas"));
        Host.Start("Empty");
    }

    [Fact]
    public void AudioServiceFadesStopsPlaysSoundsMutesAndHasADebugPanel()
    {
        Empty();
        var audio = AudioService.Instance;
        audio.PlayBgmCrossFade("main");
        var source = audio.CurrentAudioSource;
        // Halfway through, the crossfade has the volume near 0.5, and it reaches full volume by
        // 3.1 s.
        Host.Wait(1.5f);
        Assert.InRange(source.volume, 0.4f, 0.6f);
        Host.Wait(1.6f);
        Assert.Equal(1, source.volume);
        audio.StopBgm();
        // StopBgm fades too; once the fade ends the source is stopped and its clip cleared.
        Host.Wait(3.1f);
        Assert.False(source.isPlaying);
        Assert.Null(source.clip);

        audio.PlaySe("button");
        Assert.Contains("[speaker] sound button", Out);
        // An unknown BGM name logs an error instead of throwing.
        audio.PlayBgm("nothing");
        Assert.Contains("Error: BGM名[nothing]が見つかりません。", Out);
        audio.SetMuteMode(true);
        audio.PlaySe("cry");
        Assert.DoesNotContain("sound cry", Out);
        audio.SetMuteMode(false);
        // Writes an empty wav under Resources/Audio/SE/Sub so that a name with a subfolder can be
        // loaded; the speaker log shows only the file name.
        var folder = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Resources/Audio/SE/Sub"));
        File.WriteAllBytes(Path.Combine(folder.FullName, "drum.wav"), new byte[0]);
        audio.PlaySe("Sub/drum");
        Assert.Contains("[speaker] sound drum", Out);

        // The debug panel lists each loaded clip, with [_] for idle and [X] for the one playing.
        audio.DebugMode = true;
        audio.LoadSe("foot01");
        Assert.Contains("Label: [_] main", Host.Gui());
        Assert.Contains("Label: [_] foot01", Host.Gui());
        Assert.Contains("Label: [_] Sub/drum", Host.Gui());
        Host.Gui("Play");
        Assert.True(audio.CurrentAudioSource.isPlaying);
        Assert.Contains("Label: [X] main", Host.Gui());
        Host.Gui("Stop Immediately");
        Assert.Null(audio.CurrentAudioSource);
        Assert.False(source.isPlaying);
        // With this ratio the new source starts playing later; Stop Immediately must cancel that
        // pending start, so it is still silent after 2 s.
        audio.CrossFadeRatio = 0.5f;
        audio.PlayBgmCrossFade("main");
        var delayed = audio.CurrentAudioSource;
        Host.Gui("Stop Immediately");
        Host.Wait(2);
        Assert.False(delayed.isPlaying);
    }

    [Fact]
    public void ServicesSurviveASceneLoadAndOtherSingletonsAreMadeAnew()
    {
        Empty();
        var audio = AudioService.Instance;
        var dialogs = GrowDialogManager.Instance;
        // Reloading the scene destroys the dialog manager, which then compares equal to null under
        // Unity's equality. The audio service survives, and GrowDialogManager.Instance builds a
        // new one.
        Host.LoadScene("Empty");
        Host.Frame();
        Assert.True(dialogs == null);
        Assert.Same(audio, AudioService.Instance);
        Assert.NotSame(dialogs, GrowDialogManager.Instance);
    }

    [Fact]
    public void SimpleControllerWalksWithTheAxesAndStopsToEat()
    {
        GameObject walker = null;
        Host.RegisterScene("Simple", () =>
        {
            walker = new GameObject("Walker", typeof(CharacterController), typeof(Animation), typeof(SimpleController));
            walker.GetComponent<Animation>().SetClip("Walk", 1, true);
            walker.GetComponent<Animation>().SetClip("Idle", 1, true);
            // Eating does not loop and fires its named events at 0.3 and 0.9, the second of which
            // ends the meal.
            walker.GetComponent<Animation>().SetClip("Eating", 1, false, (0.3f, "OnAnimationMousePosition"), (0.9f, "OnAnimationFinishEating"));
        });
        Host.Start("Simple");
        var animation = walker.GetComponent<Animation>();
        Host.SetAxis("Horizontal", 1);
        Host.Wait(2);
        Assert.True(animation.IsPlaying("Walk"));
        Assert.True(walker.transform.position.magnitude > 3);

        var food = new GameObject("Food");
        walker.GetComponent<SimpleController>().eat(food);
        var at = walker.transform.position;
        // While eating, the food has been destroyed and the walker does not move even though the
        // axis is still held.
        Host.Wait(0.5f);
        Assert.True(food == null);
        Assert.True(animation.IsPlaying("Eating"));
        Assert.Equal(at, walker.transform.position);
        // Once the finish event has fired, walking resumes along the axis.
        Host.Wait(1);
        Assert.True((walker.transform.position - at).magnitude > 0.5f);
        // With the axis at zero, one frame is enough to switch to Idle.
        Host.SetAxis("Horizontal", 0);
        Host.Frame();
        Assert.True(animation.IsPlaying("Idle"));
    }

    [Fact]
    public void ScreenShotRectAndNetworkTextureGivePngsOfTheirSize()
    {
        Empty();
        string path = null;
        // TakeRect saves the capture as screenShotRect.png in the data folder and passes that path
        // to the callback on a later frame.
        ScreenShotService.Instance.TakeRect(new Rect(0, 0, 100, 50), (p) => path = p);
        Host.Wait(0.1f);
        Assert.Equal(Path.Combine(data, "screenShotRect.png"), path);

        // Server returns a directory; getTexture reads a URL's file from the subfolder named after
        // its host, and the query string does not affect which file is read.
        var server = Server("{}", "{}");
        Directory.CreateDirectory(Path.Combine(server, "img.example"));
        File.Copy(path, Path.Combine(server, "img.example", "a.png"));
        Texture texture = null;
        NetworkService.Instance.getTexture("http://img.example/a.png?x=1", (t) => texture = t);
        Host.Frame();
        Assert.Equal(100, texture.width);
        Assert.Equal(50, texture.height);
    }

    [Fact]
    public void SaveWrapperKeepsListsAndBoolsWithDefaults()
    {
        // A list that was never saved reads back empty.
        Assert.Empty(SaveWrapper.getList<int>("list"));
        SaveWrapper.setList("list", new List<string> { "a", "b" });
        // A missing bool returns the given default, or false when none is given; a stored int of 2
        // reads as true.
        Assert.True(SaveWrapper.getBool("flag", true));
        Assert.False(SaveWrapper.getBool("flag"));
        SaveWrapper.setBool("flag", false);
        Assert.False(SaveWrapper.getBool("flag", true));
        SaveWrapper.setInt("flag2", 2);
        Assert.True(SaveWrapper.getBool("flag2"));
        Assert.Equal(7, SaveWrapper.getInt("count", 7));
        // Starting a scene keeps the saved values, so the list and the false flag persist.
        Empty();
        Assert.Equal(new List<string> { "a", "b" }, SaveWrapper.getList<string>("list"));
        Assert.False(SaveWrapper.getBool("flag", true));
    }

    [Fact]
    public void DateUtilRoundTripsAndMeasuresSeconds()
    {
        var now = DateUtil.getNow();
        // The binary string form round-trips the exact DateTime.
        Assert.Equal(now, DateUtil.parseFromBinaryStr(DateUtil.toBinaryStr(now)));
        Assert.Equal(90, DateUtil.getPassedTime(now, now.AddSeconds(90)));
        // With one argument the time is measured up to now, so the range allows a little slack
        // around 60 s.
        Assert.InRange(DateUtil.getPassedTime(now.AddMinutes(-1)), 59.9, 61);
    }
}
