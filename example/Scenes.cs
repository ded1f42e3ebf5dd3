using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;
using ObroLin;
using PribeVia;
using Tack;

/// <summary>
/// The host's part: engine scenes are not written, so the game's three scenes are built here in code,
/// with the objects, names, tags and wiring that the scripts look up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Title", Title);
        Host.RegisterScene("Master", Master);
        Host.RegisterScene("ADTest", AdTest);
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        g.transform.SetParent(parent, false);
        return g;
    }

    static GameObject Button(string name, Transform parent, GameObject target, string method)
    {
        var g = Ui(name, parent, typeof(Image), typeof(Button));
        g.GetComponent<Button>().onClick.AddPersistentCall(target, method, g);
        return g;
    }

    static GameObject Object(string name, string tag = "Untagged", params Type[] components)
    {
        var g = new GameObject(name, components);
        g.tag = tag;
        return g;
    }

    static void AdService()
    {
        var setting = Host.NewPrefab("AdSetting");
        setting.AddComponent<ADGSetting>().BANNER = new ADGSetting.BannerAccount { IOS_ID = "adg-ios-banner", AN_ID = "adg-android-banner" };
        setting.GetComponent<ADGSetting>().INTERSITIAL = new ADGSetting.InterstitialAccount { IOS_ID = "adg-ios-interstitial", AN_ID = "adg-android-interstitial" };
        var nend = setting.AddComponent<NendSetting>();
        nend.BANNER_PREFAB = Host.NewPrefab("NendBanner");
        nend.IOS_INTERSTITIAL = new NendSetting.InterstitialAccount { API_KEY = "nend-ios-key", SPOT_ID = "1" };
        nend.AN_INTERSTITIAL = new NendSetting.InterstitialAccount { API_KEY = "nend-android-key", SPOT_ID = "2" };
        setting.AddComponent<UnityAdsSetting>().movieAccount = new UnityAdsSetting.MovieAccount { IOS_ID = "ios-game", AN_ID = "android-game" };
        var plugin = Host.NewPrefab("NendAdInterstitial");
        plugin.AddComponent<NendUnityPlugin.AD.NendAdInterstitial>();

        var service = Object("ADService").AddComponent<ADService>();
        service.adsetting_prefabs = new[] { setting };
        service.nend_intersitial_plugin = plugin;
    }

    static void Title()
    {
        var canvas = Object("Canvas", "Untagged", typeof(RectTransform)).transform;
        var prepare = Object("Prepare", "Untagged", typeof(Prepare));
        Button("NormalButton", canvas, prepare, "onClickButton");
        Button("LiteButton", canvas, prepare, "onClickButton");
        var check = Ui("Check", canvas, typeof(Image));
        Ui("MessageText", check.transform, typeof(Text));
        check.SetActive(false);
        AdService();
    }

    static void AdTest()
    {
        AdService();
        Object("ADTest", "Untagged", typeof(ADTest));
    }

    static void Master()
    {
        var app = Object("AppManager", "Untagged", typeof(GrowAppManager), typeof(GrowModel), typeof(GrowFoodManager), typeof(GrowDegreeManager),
            typeof(GrowNoticeManager), typeof(GrowTutorialManager), typeof(GrowUIManager), typeof(FieldSelector));
        var apple = Host.NewPrefab("Apple");
        apple.AddComponent<Rigidbody>();
        var banana = Host.NewPrefab("Banana");
        banana.AddComponent<Rigidbody>();
        app.GetComponent<GrowFoodManager>().foodPrefabs = new[] { apple };
        app.GetComponent<GrowFoodManager>().rewardFoodPrefabs = new[] { banana };
        app.GetComponent<FieldSelector>().normalPrefabs = new[] { Host.NewPrefab("NormalField"), Host.NewPrefab("NormalTrees") };
        app.GetComponent<FieldSelector>().litePrefabs = new[] { Host.NewPrefab("LiteField") };

        var canvas = Object("Canvas", "Untagged", typeof(RectTransform)).transform;
        var status = Ui("StatusView", canvas, typeof(uTools.uTweenPosition));
        var values = Ui("ValueTexts", status.transform);
        foreach (var name in new[] { "NameText", "DaysText", "SizeText", "FullnessText", "CleanessText", "DegreeText" })
            Ui(name, values.transform, typeof(Text));
        var sound = Button("SoundButton", status.transform, app, "onClickButton");
        var toggle = sound.AddComponent<GrowUIToggle>();
        toggle.onSprite = new Sprite { name = "sound_on" };
        toggle.offSprite = new Sprite { name = "sound_off" };

        var commands = Ui("CommandButtons", canvas, typeof(uTools.uTweenPosition));
        foreach (var name in new[] { "AppButton", "FoodButton", "WatchButton", "ReviewButton", "CleanButton", "NameButton",
            "ZoomButton", "CaptureButton", "DegreeButton", "ResetButton" })
            Button(name, commands.transform, app, "onClickButton");

        var degreeView = Ui("DegreeView", canvas, typeof(Image));
        Ui("Container", Ui("ScrollView", degreeView.transform).transform);
        Button("DegreeViewCloseButton", degreeView.transform, app, "onClickButton");
        degreeView.SetActive(false);
        Button("EscButton", canvas, app, "onClickButton").SetActive(false);
        var nameInput = Ui("NameInputView", canvas, typeof(Image));
        Ui("InputField", nameInput.transform, typeof(InputField));
        Button("YesButton", nameInput.transform, app, "onClickNameInputView");
        Button("NoButton", nameInput.transform, app, "onClickNameInputView");
        nameInput.SetActive(false);

        var rig = Ui("MobileSingleStickControlRig", canvas, typeof(Image));
        rig.GetComponent<Image>().enabled = false;
        foreach (var axis in new[] { "Horizontal", "Vertical" })
        {
            var bar = Ui(axis, rig.transform).AddComponent<InputAxisScrollbar>();
            bar.axis = axis;
            bar.value = 0.5f;
        }

        var elephant = Object("Elephant", "Player", typeof(CharacterController), typeof(Animation), typeof(ElephantController),
            typeof(GrowScaler), typeof(GravityController));
        var nose = Object("Nose");
        nose.transform.SetParent(elephant.transform, false);
        nose.transform.localPosition = new Vector3(0, 1.5f, 2f);
        elephant.GetComponent<ElephantController>().nose = nose;
        var clips = elephant.GetComponent<Animation>();
        clips.SetClip("Walk", 1f, true, (0.25f, "onAnimationFoot"), (0.75f, "onAnimationFoot"));
        clips.SetClip("Run", 0.6f, true, (0.15f, "onAnimationFoot"), (0.45f, "onAnimationFoot"));
        clips.SetClip("Idle", 2f, true);
        clips.SetClip("Eating", 2f, false);
        clips.SetClip("StartIdle", 1f, false);
        clips.SetClip("IdleTrumpet", 1.5f, false);
        clips.SetClip("EndIdle", 1f, false);

        Object("Area", "AreaSizeSupporter").transform.localScale = new Vector3(60, 1, 60);

        var camera = Object("Main Camera", "MainCamera", typeof(Camera), typeof(GrowFollowCamera), typeof(AspectFitCamera),
            typeof(AudioListener), typeof(GrowAudioListenerControl));
        camera.transform.position = new Vector3(0, 3, -16);
        camera.GetComponent<GrowFollowCamera>().position = new Vector3(0, 3, -6);
        var background = Host.NewPrefab("BackgroundCamera");
        background.AddComponent<Camera>();
        camera.GetComponent<AspectFitCamera>().backgroundCameraPrefab = background;

        Object("LevelReset", "Untagged", typeof(LevelReset));
    }
}
