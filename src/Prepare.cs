/*
 * Runs the start screen. On start it plays the "main" BGM, writes the current mute flag back
 * through its setter, configures and starts analytics, then fetches a server news JSON that may
 * queue a store-link dialog. A mode button stores NORMAL or LITE in FieldSelector.type and queues
 * a confirmation dialog. Confirming shows loading text and a waiting dialog, then loads the
 * "Master" scene one second later; declining hides the Check panel again. Every dialog goes to the
 * tail of GrowDialogManager's queue, and Awake must cache the Check panel and its MessageText
 * before any button handler runs.
 */
using UnityEngine;
using System.Collections;
public class Prepare : MonoBehaviour
{
    private Transform canvas;
    private Transform check;
    private UnityEngine.UI.Text messageText;
    void Awake()
    {
        // Find needs an active object named "Canvas", and each FindChild call looks only one level
        // down, so "Check" must be a direct child of Canvas and "MessageText" a direct child of
        // Check.
        canvas = GameObject.Find("Canvas").transform;
        check = canvas.FindChild("Check");
        messageText = check.FindChild("MessageText").GetComponent<UnityEngine.UI.Text>();
    }
    void Start()
    {
        Tack.SingletonMonoBehaviour<AudioService>.Instance.PlayBgm("main");

        // The current mute value is passed back into setIsMute so that whatever the setter applies
        // runs once at startup with that value.
        Tack.SingletonMonoBehaviour<PribeVia.GrowSettingManager>.Instance.setIsMute(
            Tack.SingletonMonoBehaviour<PribeVia.GrowSettingManager>.Instance.isMute()
        );
        //Analytics 
        Tack.SingletonMonoBehaviour<Tack.GoogleAnalyticsService>.Instance.profileId = PribeVia.GrowDefine.ANALYTICS_PROFILE_ID;
        Tack.SingletonMonoBehaviour<Tack.GoogleAnalyticsService>.Instance.appname = PribeVia.GrowDefine.ANALYTICS_APP_NAME;
        Tack.SingletonMonoBehaviour<Tack.GoogleAnalyticsService>.Instance.appversion = PribeVia.GrowDefine.ANALYTICS_APP_VERSION;
        // init comes after the three assignments because Connect builds the tracker from
        // profileId, appname and appversion, and it only does this on the first call.
        Tack.SingletonMonoBehaviour<Tack.GoogleAnalyticsService>.Instance.init();

        _serverNews();
    }
    public void onClickButton(GameObject button)
    {
        // The switch uses the clicked GameObject's name; any name other than the two below does
        // nothing.
        switch (button.name)
        {
            case "NormalButton":
                FieldSelector.type = FieldSelector.TYPE.NORMAL;
                _check();
                break;
            case "LiteButton":
                FieldSelector.type = FieldSelector.TYPE.LITE;
                _check();
                break;
        }
    }
    private void _serverNews()
    {
        string url = "https://news.example/json/elephant.json";
        // NetworkService calls this only when the request completes within its timeout, so a slow
        // or unreachable server simply shows no news.
        Tack.SingletonMonoBehaviour<Tack.NetworkService>.Instance.getJson(url, (json) =>
        {
            PribeVia.GrowDialogManager.Dialog dialog = PribeVia.GrowDialogManager.create();
            dialog.type = PribeVia.GrowDialogManager.TYPE.SELECT;
            string id = json["id"].Value;
            int showCount = json["show_count"].AsInt;
            string storeUrl = json["url"].Value;
            string message = json["ja"]["message"].Value;
            // The show count is kept per message id. A new id in the JSON starts again from 0,
            // because a missing PlayerPrefs int reads as 0.
            string key = PribeVia.GrowSaveKey._SERVER_MESSAGE_ID_ + id;
            int count = Tack.SaveWrapper.getInt(key);
            // Example: with show_count 3, the first three launches that receive this id read 0, 1
            // and 2 and continue; the fourth reads 3 and returns here.
            if (count >= showCount)
            {
                return;
            }
            // The count rises before the empty-message check, so a response with no "ja" message
            // still uses up one of its shows.
            Tack.SaveWrapper.setInt(key, (count + 1));
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            dialog.message = message;
            dialog.yesButton = "ストアへ";
            dialog.noButton = "あとで";
            dialog.onClick = (bool res) =>
            {
                if (res)
                {
                    Application.OpenURL(storeUrl);
                }
            };
            PribeVia.GrowDialogManager.Instance.addTail(dialog);
        });
    }
    private void _news()
    {
        PribeVia.GrowDialogManager.Dialog dialog = PribeVia.GrowDialogManager.create();
        dialog.type = PribeVia.GrowDialogManager.TYPE.SELECT;
        string storeUrl = "http://bit.ly/2b8yf6k";
        string message = "新作「しあわせのこいぬ育成ゲーム3D」がリリースされました！\n";
        dialog.message = message;
        dialog.yesButton = "ストアへ";
        dialog.noButton = "あとで";
        dialog.onClick = (bool res) =>
        {
            if (res)
            {
                Application.OpenURL(storeUrl);
            }
        };
        PribeVia.GrowDialogManager.Instance.addTail(dialog);
    }
    private void _check()
    {
        // The Check panel appears before the dialog. It stays visible through loading if the user
        // confirms, and only the "no" branch below hides it.
        check.gameObject.SetActive(true);
        PribeVia.GrowDialogManager.Dialog dialog = PribeVia.GrowDialogManager.create();
        dialog.type = PribeVia.GrowDialogManager.TYPE.SELECT;
        dialog.message = "通常版で起動します。よろしいですか？";
        if (FieldSelector.type == FieldSelector.TYPE.LITE)
        {
            dialog.message = "軽量版で起動します。よろしいですか？";
        }
        dialog.onClick = (bool res) =>
        {
            if (res)
            {
                _load();
            }
            else
            {
                check.gameObject.SetActive(false);
            }
        };
        PribeVia.GrowDialogManager.Instance.addTail(dialog);
    }
    private void _load()
    {
        messageText.text = "通常版で起動中です。";
        if (FieldSelector.type == FieldSelector.TYPE.LITE)
        {
            messageText.text = "軽量版で起動中です。";
        }
        PribeVia.GrowDialogManager.Dialog dialog = PribeVia.GrowDialogManager.create();
        dialog.type = PribeVia.GrowDialogManager.TYPE.SINGLE;
        dialog.message = "起動しています。\n端末によっては少し時間がかかる場合があります。";
        dialog.yesButton = "お待ちください";
        PribeVia.GrowDialogManager.Instance.addTail(dialog);
        // The coroutine runs on this component, so disabling or destroying it within the second
        // stops the scene load.
        StartCoroutine(_wait(1.0f, () =>
        {
            PribeVia.GrowSceneChanger.load("Master");
        }));
    }
    private IEnumerator _wait(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
}
