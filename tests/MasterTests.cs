/*
 * Plays the Master scene end to end through the GameTest base. Each fact seeds saved values with
 * SaveWrapper, SaveTime or SavePet, boots through Title with Boot, and drives the game with
 * clicks, waits in game time and stick input. It then checks the screen text Host reports, the
 * console log, the saved keys and the live objects. Several facts call Boot more than once,
 * because the saves outlive a restart in the test's own data folder, so a second run reads back
 * what the first one stored.
 */
using System;
using System.IO;
using System.Linq;
using ObroLin;
using PribeVia;
using Tack;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MasterTests : GameTest
{
    [Fact]
    public void MasterBootSetsUpAdsAnalyticsButtonsAndTheFirstTutorial()
    {
        // A fresh save with the default LITE edition: the log must show the start screen and all
        // three ad setups, AppButton is drawn while ReviewButton is not, and the first tutorial
        // runs and saves its flag. The first title must be announced within 2 seconds of game
        // time.
        Boot();
        Assert.Contains("[Analytics] screen /Start/LITE", Out);
        Assert.Contains("[ADG] show a SP banner at BOTTOM CENTER (location adg-android-banner)", Out);
        Assert.Contains("[Nend] load an interstitial (api key nend-android-key, spot 2)", Out);
        Assert.Contains("[Unity Ads] initialize game", Out);
        Assert.Contains("[AppButton]", Screen);
        Assert.DoesNotContain("[ReviewButton]", Screen);
        Assert.Contains("MessageText: お世話はとっても簡単です！まずはえさをあげてみましょう！", Screen);
        Assert.True(SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_DESC));
        WaitFor(() => Screen.Contains("称号「はじめまして」を獲得！"), 2);
    }

    [Fact]
    public void ServerSwitchGatesTheAppAndReviewButtonsAndPicksTheAdTypes()
    {
        // A start 5.5 days back shows ReviewButton. Saving REVIEW hides it again. The test's own
        // switch file, which names NEND for the banner and ADG for the interstitial, hides both
        // buttons and swaps the ad objects. REVIEW is reset before the last boot, so only the
        // switch can be hiding ReviewButton there.
        SaveTime(GrowSaveKey.START_TIME, 5.5);
        Boot();
        Assert.Contains("[ReviewButton]", Screen);

        SaveWrapper.setBool(GrowSaveKey.REVIEW, true);
        Boot();
        Assert.DoesNotContain("[ReviewButton]", Screen);

        SaveWrapper.setBool(GrowSaveKey.REVIEW, false);
        Server("{}", "{\"banner_type\": \"NEND\", \"interstitial_type\": \"ADG\"}");
        Boot();
        Assert.DoesNotContain("[AppButton]", Screen);
        Assert.DoesNotContain("[ReviewButton]", Screen);
        Assert.NotNull(GameObject.Find("NendBanner(Clone)"));
        Assert.Contains("[ADG] load the interstitial", Out);
    }

    [Fact]
    public void FeedingOnTheNextDayExtendsTheStreakTheSameDayKeepsItAndAGapResetsIt()
    {
        // A start 2.5 days back makes this day 3, and the last feeding is saved as day 2 with a
        // streak of 2. Feeding on day 3 makes the streak 3, moves the last day to 3 and earns the
        // continue_3 title.
        SaveTime(GrowSaveKey.START_TIME, 2.5);
        SavePet(60);
        SaveWrapper.setInt(GrowSaveKey.LAST_FOOD_DAYS, 2);
        SaveWrapper.setInt(GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT, 2);
        Boot();
        Click("FoodButton");
        Assert.Equal(3, SaveWrapper.getInt(GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT));
        Assert.Equal(3, SaveWrapper.getInt(GrowSaveKey.LAST_FOOD_DAYS));
        Assert.True(SaveWrapper.getBool(GrowSaveKey._DEGREE_ID_ + "continue_3"));

        // A second feeding on the same day leaves the streak at 3.
        Boot();
        Click("FoodButton");
        Assert.Equal(3, SaveWrapper.getInt(GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT));

        // With the last feeding moved back to day 1, day 2 was missed, so feeding resets the
        // streak to 0. The last day is still set to 3, and FOOD_COUNT sums all three feedings in
        // this test to 3.
        SaveWrapper.setInt(GrowSaveKey.LAST_FOOD_DAYS, 1);
        Boot();
        Click("FoodButton");
        Assert.Equal(0, SaveWrapper.getInt(GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT));
        Assert.Equal(3, SaveWrapper.getInt(GrowSaveKey.LAST_FOOD_DAYS));
        Assert.Equal(3, SaveWrapper.getInt(GrowSaveKey.FOOD_COUNT));
    }

    [Fact]
    public void ADeadPetIsMournedThenRestarted()
    {
        // Fullness 10 saved a day ago is fatal, so no object tagged Player exists, and the death
        // message shows in place of the hunger line. After two OKs a new pet appears with fullness
        // 50 and the default name.
        SaveWrapper.setString(GrowSaveKey.NAME, "ハナ");
        SaveWrapper.setFloat(GrowSaveKey.FULLNESS_VALUE, 10);
        SaveTime(GrowSaveKey.FULLNESS_MODIFIED, 1);
        Boot();
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.Contains("MessageText: ハナは死んでしまいました。", Screen);
        Assert.DoesNotContain("おなかが空いているみたいです。", Screen);
        Ok();
        Assert.Contains("MessageText: 新しく育成を再開します。", Screen);
        Ok();
        Host.Wait(0.5f);
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.Equal(50, Pet.fullness, 1);
        Assert.Equal("あなたのゾウ", Text("NameText"));
    }

    [Fact]
    public void ThePetDecaysFromSavedValuesGrowsAndIsReadBackNextStart()
    {
        // Decay of 20 points a day fits both values: fullness 80 saved 1 day ago reads 60%, and
        // cleanliness 90 saved 2.5 days ago reads 90 − 2.5 × 20 = 40%. The size grows from 1500 to
        // about 1530.85, shown with four decimals and "kg", and the Player's x scale equals the
        // model's scale.
        SaveTime(GrowSaveKey.START_TIME, 2.5);
        SaveWrapper.setFloat(GrowSaveKey.SIZE_VALUE, 1500);
        SaveWrapper.setFloat(GrowSaveKey.FULLNESS_VALUE, 80);
        SaveTime(GrowSaveKey.FULLNESS_MODIFIED, 1);
        SaveWrapper.setFloat(GrowSaveKey.CLEANESS_VALUE, 90);
        SaveTime(GrowSaveKey.CLEANESS_MODIFIED, 2.5);
        Boot();
        Assert.Equal("3日目", Text("DaysText"));
        Assert.Equal("60%", Text("FullnessText"));
        Assert.Equal("40%", Text("CleanessText"));
        Assert.Equal(Pet.size.ToString("F4") + "kg", Text("SizeText"));
        Assert.InRange(Pet.size, 1530.8f, 1530.9f);
        Assert.Equal(Pet.scale, GameObject.FindWithTag("Player").transform.localScale.x);
        Assert.Contains("大きくなりました！", Screen);

        // The next boot reads 60 and 40 again, and last_size holds the grown size, so the first
        // run saved it.
        Boot();
        Assert.Equal(60, Pet.fullness, 1);
        Assert.Equal(40, Pet.cleaness, 1);
        Assert.InRange(Pet.last_size, 1530.8f, 1530.9f);
    }

    [Fact]
    public void FeedingThrowsFoodTheElephantWalksToAndEats()
    {
        // The first OK closes the opening tutorial. One feeding counts once and throws an Apple
        // while the food and watch buttons are drawn as off. Within 8 seconds the apple is eaten,
        // and fullness goes from the fresh pet's 50 to 70%, 20 points a feeding. The title may
        // land in the log or on screen, so both are searched.
        Boot();
        Ok();
        Click("FoodButton");
        Assert.Equal(1, SaveWrapper.getInt(GrowSaveKey.FOOD_COUNT));
        Assert.NotNull(GameObject.Find("Apple(Clone)"));
        Assert.Contains("[FoodButton (off)]", Screen);
        Assert.Contains("[WatchButton (off)]", Screen);
        Host.Wait(8);
        Assert.Null(GameObject.Find("Apple(Clone)"));
        Assert.Equal("70%", Text("FullnessText"));
        Assert.Contains("[FoodButton]", Screen);
        Assert.Contains("MessageText: えさを食べましたね！その調子でもっとえさをあげましょう！", Screen);
        Assert.Contains("称号「はじめてのごはん」を獲得！", Out + Screen);
    }

    [Fact]
    public void AFullBellyTrumpetsShowsItsTutorialTickerAndAnInterstitial()
    {
        // Both tutorials are marked done so no earlier dialog gets in the way, and fullness 90
        // plus one feeding passes 99. Each WaitFor then bounds the next step in seconds: the full
        // message within 0.5 after idling, the cry within 1.5, the joy line and the interstitial
        // within 5 each. Two OKs follow, after which reminder #1 is scheduled and, 3 seconds
        // later, the walk tutorial shows.
        SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_DESC, true);
        SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_FOOD, true);
        SavePet(90);
        Boot();
        Click("FoodButton");
        WaitFor(() => Screen.Contains("Elephant: StartIdle"));
        Assert.True(Pet.fullness > 99);
        WaitFor(() => Screen.Contains("MessageText: おなかがいっぱいになったみたいです！4日に一度はえさをあげてくださいね！"), 0.5f);
        WaitFor(() => Out.Contains("[speaker] sound cry"), 1.5f);
        WaitFor(() => Screen.Contains("おなかいっぱいになって喜んでいますね！"), 5);
        WaitFor(() => Out.Contains("[Nend] show the interstitial"), 5);
        Ok();
        Assert.Contains("MessageText: 忘れないようにおなかがすいたら通知しますね！", Screen);
        Ok();
        Assert.Contains("[notifications] #1", Out);
        Host.Wait(3);
        Assert.Contains("MessageText: おなかいっぱいになったらいっしょにお散歩なんかもどうですか？", Screen);
    }

    [Fact]
    public void CleaningFillsCleanliness()
    {
        // Cleanliness 30 is raised to 100 by one click, both on screen and in the save.
        SavePet(80, 30);
        Boot();
        Click("CleanButton");
        Assert.Equal("100%", Text("CleanessText"));
        Assert.Equal(100, SaveWrapper.getFloat(GrowSaveKey.CLEANESS_VALUE));
    }

    [Fact]
    public void RenamingShowsTheNameAndKeepsIt()
    {
        // NoButton drops the typed name and YesButton applies it and closes the view. Reopening
        // the view prefills the input with the current name, and the name survives a fresh Boot.
        Boot();
        Ok();
        Click("NameButton");
        Assert.Contains("InputField: <あなたのゾウ>", Screen);
        GameObject.Find("InputField").GetComponent<InputField>().text = "ハナ";
        Click("NameInputView/NoButton");
        Assert.Equal("あなたのゾウ", Text("NameText"));
        Click("NameButton");
        GameObject.Find("InputField").GetComponent<InputField>().text = "ハナ";
        Click("NameInputView/YesButton");
        Assert.Equal("ハナ", Text("NameText"));
        Assert.Null(GameObject.Find("NameInputView"));
        Click("NameButton");
        Assert.Contains("InputField: <ハナ>", Screen);
        Boot();
        Assert.Equal("ハナ", Text("NameText"));
    }

    [Fact]
    public void WatchModeSlidesThePanelsOutAndTheStickDrivesTheElephant()
    {
        // After the 0.8 s slide, the command buttons and status view are no longer found and the
        // stick's image is enabled.
        SavePet(80);
        Boot();
        Ok();
        Click("WatchButton");
        Host.Wait(0.8f);
        Assert.Null(GameObject.Find("CommandButtons"));
        Assert.Null(GameObject.Find("StatusView"));
        Assert.True(GameObject.Find("MobileSingleStickControlRig").GetComponent<Image>().enabled);
        Assert.Contains("MessageText: お散歩モードでは自分で操作することもできます！いっしょにお散歩しましょう！", Screen);
        Ok();

        var elephant = GameObject.FindWithTag("Player").transform;
        // Setting the stick's horizontal Scrollbar fires its onValueChanged. A value of 1 makes
        // the elephant walk and move more than one unit along x in one second, and 0.5, the
        // centre, makes it idle.
        var bar = GameObject.Find("MobileSingleStickControlRig/Horizontal").GetComponent<Scrollbar>();
        bar.value = 1;
        Host.Wait(2);
        Assert.Equal("Walk", ElephantAnimation());
        var x = elephant.position.x;
        Host.Wait(1);
        Assert.True(elephant.position.x > x + 1);
        bar.value = 0.5f;
        Host.Wait(0.1f);
        Assert.Equal("Idle", ElephantAnimation());

        // Esc brings the command buttons back at once but shows the interstitial only after the
        // 0.8 s slide, and the panel ends at x 0 to three decimals.
        Click("EscButton");
        Assert.NotNull(GameObject.Find("CommandButtons"));
        Assert.Null(GameObject.Find("EscButton"));
        Assert.DoesNotContain("[Nend] show the interstitial", Out);
        Host.Wait(0.8f);
        Assert.Contains("[Nend] show the interstitial", Out);
        Assert.Equal(0, GameObject.Find("CommandButtons").transform.localPosition.x, 3);
    }

    /// <summary>
    /// Takes the second word of the one screen line that starts with "Elephant: ", so "Elephant:
    /// Walk" gives "Walk". Single throws when no such line or more than one exists.
    /// </summary>
    string ElephantAnimation() => Screen.Split('\n').Single(l => l.StartsWith("Elephant: ")).Split(' ')[1];

    [Fact]
    public void ZoomDoublesThenHalvesTheCameraOffset()
    {
        Boot();
        // Each click toggles the camera's z offset: −6 doubles to −12, then halves back to −6.
        var camera = UnityEngine.Object.FindObjectOfType<GrowFollowCamera>();
        Click("ZoomButton");
        Assert.Equal(-12, camera.position.z);
        Click("ZoomButton");
        Assert.Equal(-6, camera.position.z);
    }

    [Fact]
    public void SoundToggleMutesAndIsSaved()
    {
        // Muting saves the setting and zeroes the volume, disables the main camera's AudioListener
        // and swaps the sprite. A fresh Boot keeps it muted, and a second click restores volume 1
        // and the listener.
        Boot();
        var toggle = GameObject.Find("SoundButton").GetComponent<Image>();
        Assert.Equal("sound_on", toggle.sprite.name);
        Click("SoundButton");
        Assert.True(SaveWrapper.getBool(GrowSaveKey._SOUND_MUTE_SETTING));
        Assert.True(AudioService.Instance.IsMuteMode());
        Assert.Equal(0, AudioService.Instance.CurrentAudioSource.volume);
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.Equal("sound_off", toggle.sprite.name);
        Boot();
        Assert.True(AudioService.Instance.IsMuteMode());
        Assert.Equal("sound_off", GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        Click("SoundButton");
        Assert.False(AudioService.Instance.IsMuteMode());
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.Equal(1, AudioService.Instance.CurrentAudioSource.volume);
    }

    [Fact]
    public void CaptureWritesAScreenshotCountsItEarnsATitleAndShares()
    {
        Boot();
        // The 0.2 s wait lets the frame end, which writes the capture file. PNG bytes 1 to 3 read
        // "PNG", and the big-endian int at offset 20 is the IHDR height, so 1136 matches
        // Screen.height. The capture count, its title and the share line with the file's path are
        // checked next.
        Click("CaptureButton");
        Host.Wait(0.2f);
        var path = Path.Combine(data, "screenShotNormal.png");
        Assert.True(File.Exists(path));
        var png = File.ReadAllBytes(path);
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        Assert.Equal(1136, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        Assert.Equal(1, SaveWrapper.getInt(GrowSaveKey.CAPTURE_COUNT));
        Assert.True(SaveWrapper.getBool(GrowSaveKey._DEGREE_ID_ + "capture_1"));
        Assert.Contains("[share] ぞう育成中。 http://share.example/app with " + path, Out);
    }

    [Fact]
    public void TitlesAreListedEarnedChosenAndShownInTheStatus()
    {
        // The list has 14 nodes: the one title earned at start is named and the other 13 read
        // "???". Toggle#1 chooses days_1 and clicking it again clears the choice, while the
        // unearned Toggle#2 leaves the status empty. Closing the view shows the interstitial 0.6 s
        // later.
        Boot();
        Ok();
        Click("DegreeButton");
        var nodes = GameObject.Find("DegreeView/ScrollView/Container").transform;
        Assert.Equal(14, nodes.childCount);
        Assert.Contains("Title: はじめまして", Screen);
        Assert.Equal(13, Screen.Split('\n').Count(l => l.Trim() == "Title: ???"));
        Click("Toggle#1");
        Assert.Equal("はじめまして", Text("DegreeText"));
        Assert.Equal("days_1", SaveWrapper.getString(GrowSaveKey.DEGREE_SETTING));
        Click("Toggle#1");
        Assert.Equal("", Text("DegreeText"));
        Click("Toggle#2");
        Assert.Equal("", Text("DegreeText"));
        Click("DegreeViewCloseButton");
        Assert.Null(GameObject.Find("DegreeView"));
        Host.Wait(0.6f);
        Assert.Contains("[Nend] show the interstitial", Out);
    }

    [Fact]
    public void ReviewOpensTheStoreHidesTheButtonUnlocksBananasAndThanks()
    {
        // Six days since start is past the 5.5 that already showed the button. Confirming opens
        // the store URL, saves REVIEW and hides the button, and the thanks message appears between
        // 4.5 and 5.5 seconds later.
        SaveTime(GrowSaveKey.START_TIME, 6);
        Boot();
        Ok();
        Click("ReviewButton");
        Click("SelectButtons/YesButton");
        Assert.Contains("[browser] open " + GrowDefine.STORE_URL, Out);
        Assert.True(SaveWrapper.getBool(GrowSaveKey.REVIEW));
        Assert.DoesNotContain("[ReviewButton]", Screen);
        Host.Wait(4.5f);
        Assert.DoesNotContain("レビューありがとうございます", Screen);
        Host.Wait(1);
        Assert.Contains("MessageText: レビューありがとうございます！えさにバナナが追加されました！", Screen);
        // Eight calls to createFood are expected to produce at least one Banana, the food unlocked
        // by the review.
        for (int i = 0; i < 8; i++) UnityEngine.Object.FindObjectOfType<GrowFoodManager>().createFood();
        Assert.NotNull(GameObject.Find("Banana(Clone)"));
    }

    [Fact]
    public void RecommendedAppsShowTheirIntroOnceThenTheMovie()
    {
        // The first AppButton click logs the event and shows the intro, and OK starts the video.
        // The second click goes straight to a video, so the log holds two; Split gives one more
        // piece than there are matches.
        Boot();
        Ok();
        Click("AppButton");
        Assert.Contains("[Analytics] event AppButton", Out);
        Assert.Contains("MessageText: オススメのアプリを動画で紹介するコーナーです！", Screen);
        Ok();
        Assert.Contains("[Unity Ads] show a video", Out);
        Click("AppButton");
        Assert.Equal(2, Out.Split("[Unity Ads] show a video").Length - 1);
    }

    [Fact]
    public void ResetDeletesEverySaveAndReloadsMaster()
    {
        // A saved name and a live model exist before the reset. Confirming the reset replaces the
        // model, reloads Master with the default name and starts the first tutorial again within 1
        // second.
        SaveWrapper.setString(GrowSaveKey.NAME, "ハナ");
        Boot();
        Ok();
        var model = UnityEngine.Object.FindObjectOfType<GrowModel>();
        Click("ResetButton");
        Click("SelectButtons/YesButton");
        Host.Wait(0.1f);
        Assert.True(model == null);
        Assert.Equal("Master", Application.loadedLevelName);
        Assert.Equal("あなたのゾウ", Text("NameText"));
        Assert.Equal(0, SaveWrapper.getInt(GrowSaveKey._SERVER_MESSAGE_ID_ + "2026-12"));
        WaitFor(() => Screen.Contains("MessageText: お世話はとっても簡単です！"), 1);
    }

    [Fact]
    public void TheElephantWandersStepsFallsStaysInsideAndIsFollowed()
    {
        // At 80 fullness the elephant walks at start with footstep sound at ground level. For 60
        // seconds it stays within ±30 on x and z, and by the end it has dropped to about −10 in y.
        // Across the next 20 seconds it must idle at least once, and the camera must stay within
        // 10 units of its offset (0, 3, −6) from the elephant.
        SavePet(80);
        Boot();
        var elephant = GameObject.FindWithTag("Player").transform;
        var camera = Camera.main.transform;
        Assert.Equal("Walk", ElephantAnimation());
        Assert.Contains("[speaker] sound foot0", Out);
        Assert.Equal(0, elephant.position.y, 3);
        for (int i = 0; i < 60; i++)
        {
            Host.Wait(1);
            Assert.InRange(elephant.position.x, -30, 30);
            Assert.InRange(elephant.position.z, -30, 30);
        }
        Assert.InRange(elephant.position.y, -10.5f, -9.9f);
        Assert.Contains("Elephant: Idle", string.Join("", Enumerable.Range(0, 20).Select(i => { Host.Wait(1); return Screen; })));
        Assert.True((camera.position - (elephant.position + new Vector3(0, 3, -6))).magnitude < 10);
    }

    [Fact]
    public void AHungryElephantTrumpetsAtStart()
    {
        // Fullness 40 counts as hungry at start: the hunger line shows, the food button is drawn
        // as off, and a cry sounds within 2 seconds.
        SavePet(40);
        Boot();
        Assert.Contains("おなかが空いているみたいです。", Screen);
        Assert.Contains("[FoodButton (off)]", Screen);
        Host.Wait(2);
        Assert.Contains("[speaker] sound cry", Out);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesRemindersForFullness60And40And20()
    {
        // With decay at 20 points a day, 1440 minutes, fullness 100 reaches 60 after 40 points,
        // 2880 min; 40 after 60 points, 4320 min; and 20 after 80 points, 5760 min. This matches
        // #1 to #3 in the regex, whose \d\d allows for the time already spent.
        SavePet(100);
        Boot();
        Host.Pause(true);
        Assert.Contains("[notifications] clear all", Out);
        Assert.Matches(@"#1 in 28\d\d min: ぞうが呼んでいます / りんご食べたいな\n.*#2 in 43\d\d min: .* / おなかすいたよ\n.*#3 in 57\d\d min: .* / 死にそうです。どうかエサを・・・", Out);
        // From 50, level 60 is already passed, so only two reminders remain: 10 points, 720 min,
        // to reach 40 and 30 points, 2160 min, to reach 20. The closing \n$ proves that #2 is the
        // last line.
        SavePet(50);
        Boot();
        Host.Pause(true);
        Assert.Matches(@"#1 in 7\d\d min: .* / おなかすいたよ\n.*#2 in 2\d\d\d min: .* / 死にそうです。どうかエサを・・・\n$", Out);
        Host.Pause(false);
    }

    [Fact]
    public void LevelResetReloadsTheScene()
    {
        // LevelReset replaces the running model with a new one in a reloaded Master.
        Boot();
        var model = UnityEngine.Object.FindObjectOfType<GrowModel>();
        Click("LevelReset");
        Assert.True(model == null);
        Assert.Equal("Master", Application.loadedLevelName);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GrowModel>());
    }

    [Fact]
    public void AspectFitCameraLetterboxesTo9By16AndMakesTheBackgroundCamera()
    {
        // The 640 × 1136 screen is 1.775 high per unit of width against 16/9 ≈ 1.7778, so the
        // viewport width is 1.775 / 1.7778 ≈ 0.9984. It is centred at x ≈ 0.0008, with aspect
        // 9/16, and a background camera is created to fill the margins.
        Boot();
        var rect = Camera.main.rect;
        Assert.Equal(1136f / 640f / (16f / 9f), rect.width, 4);
        Assert.Equal((1 - rect.width) / 2, rect.x, 4);
        Assert.Equal(9f / 16f, Camera.main.aspect, 4);
        Assert.NotNull(GameObject.Find("BackgroundCamera(Clone)").GetComponent<Camera>());
    }
}
