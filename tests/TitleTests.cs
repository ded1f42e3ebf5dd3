/*
 * Exercises the title scene through the GameTest base, which runs a simulated host and captures
 * its log (Out), the visible text (Screen) and saved values. Each test moves the host along with
 * Wait, Click and Restart. Server(...) supplies the server responses before a Restart reloads the
 * title with them. The tests cover the opening music, analytics and news, the saved mute setting,
 * news show counts, the edition dialog and the ad test scene.
 */
using System.IO;
using PribeVia;
using Tack;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleStartPlaysConnectsAndShowsTheNews()
    {
        Host.Wait(0.6f);
        Assert.Contains("[speaker] play main", Out);
        Assert.Contains("[Analytics] screen /boot/", Out);
        Assert.Contains("MessageText: 新しいゲーム「ぞうのなかまたち」が出ました！", Screen);
        Click("SelectButtons/YesButton");
        Assert.Contains("[browser] open https://store.example/apps/elephant-friends", Out);
        // Answering Yes records one showing for this news id under the prefixed save key.
        Assert.Equal(1, SaveWrapper.getInt(GrowSaveKey._SERVER_MESSAGE_ID_ + "2026-12"));
    }

    [Fact]
    public void TitleStartAppliesTheSavedMute()
    {
        // The mute flag is saved before Restart, so the title must read it during startup and
        // silence the current BGM source.
        SaveWrapper.setBool(GrowSaveKey._SOUND_MUTE_SETTING, true);
        Restart();
        Assert.True(AudioService.Instance.IsMuteMode());
        Assert.Equal(0, AudioService.Instance.CurrentAudioSource.volume);
    }

    [Fact]
    public void NewsShowsWhileItsCountIsBelowShowCountAndAnEmptyMessageUsesAShowing()
    {
        // The news text is empty, so no dialog appears, yet the count for id "a" still goes from 0
        // to 1.
        Server("{\"id\": \"a\", \"show_count\": 2, \"url\": \"u\", \"ja\": {\"message\": \"\"}}", "{}");
        Restart();
        Assert.Equal(1, SaveWrapper.getInt(GrowSaveKey._SERVER_MESSAGE_ID_ + "a"));
        Assert.DoesNotContain("MessageText", Screen);

        // A stored count of 2 equals show_count 2, so news "b" is neither shown nor counted again.
        SaveWrapper.setInt(GrowSaveKey._SERVER_MESSAGE_ID_ + "b", 2);
        Server("{\"id\": \"b\", \"show_count\": 2, \"url\": \"u\", \"ja\": {\"message\": \"hello\"}}", "{}");
        Restart();
        Assert.Equal(2, SaveWrapper.getInt(GrowSaveKey._SERVER_MESSAGE_ID_ + "b"));
        Assert.DoesNotContain("hello", Screen);

        // An empty news object means no message at all.
        Server("{}", "{}");
        Restart();
        Assert.DoesNotContain("MessageText", Screen);
    }

    [Fact]
    public void ChoosingAnEditionConfirmsThenLoadsMasterWithItsField()
    {
        Boot("NormalButton");
        Assert.NotNull(GameObject.Find("NormalField(Clone)"));
        Assert.Null(GameObject.Find("LiteField(Clone)"));
        Assert.Contains("[Analytics] screen /Start/NORMAL", Out);
    }

    [Fact]
    public void EditionDialogNoHidesTheCheckAndYesShowsTheWaitingText()
    {
        Restart();
        // Restart shows the news dialog again; No dismisses it so the edition buttons can be
        // clicked.
        Host.Click("SelectButtons/NoButton");
        Host.Wait(0.6f);
        Click("LiteButton");
        Host.Wait(0.6f);
        Assert.Contains("MessageText: 軽量版で起動します。よろしいですか？", Screen);
        Click("SelectButtons/NoButton");
        // No hides the Check dialog object rather than destroying it.
        Assert.False(GameObject.Find("Canvas").transform.FindChild("Check").gameObject.activeSelf);
        Host.Wait(0.6f);
        Click("LiteButton");
        Host.Wait(0.6f);
        Click("SelectButtons/YesButton");
        Host.Wait(0.6f);
        Assert.Contains("MessageText: 軽量版で起動中です。", Screen);
        Assert.Contains("[YesButton: お待ちください]", Screen);
        // After Yes the Title scene stays loaded for a short while, Master follows 0.5 s later,
        // and the Lite field appears a frame or so after that.
        Assert.Equal("Title", Application.loadedLevelName);
        Host.Wait(0.5f);
        Assert.Equal("Master", Application.loadedLevelName);
        Host.Wait(0.1f);
        Assert.NotNull(GameObject.Find("LiteField(Clone)"));
    }

    [Fact]
    public void AdTestShowsTheBannerThenTheInterstitialFiveSecondsLater()
    {
        Restart("ADTest");
        Assert.Contains("[ADG] show a SP banner", Out);
        Assert.DoesNotContain("[ADG] show the interstitial", Out);
        // The interstitial appears only once five seconds have passed since the banner.
        Host.Wait(5);
        Assert.Contains("[ADG] show the interstitial", Out);
    }
}
