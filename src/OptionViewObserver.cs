/*
 * Drives the option screen. Each enable rebinds the close button. The first enable loads the BGM,
 * SE and push flags, binds every on and off button, shows the matching section of each pair, and
 * hides the restore and rule buttons. Each toggle flips its flag, swaps the visible section, plays
 * a click and saves. Closing, by button or Escape, saves and hides the parent. Buttons are found
 * by full hierarchy path, so the Canvas-option layout must match these strings.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * オプション画面監視クラス
 * オプション画面は複数ページありそれぞれを監視する。
 */
public class OptionViewObserver : MonoBehaviour
{

    /// <summary>
    /// Index 0 is the on section and index 1 the off section. Setup and every toggle leave exactly
    /// one of each pair active.
    /// </summary>
    GameObject[] bgmButtons = new GameObject[2];
    GameObject[] seButtons = new GameObject[2];
    GameObject[] pushButtons = new GameObject[2];

    /// <summary>
    /// These defaults stay in place when the save has no key, because Load overwrites only keys
    /// that exist.
    /// </summary>
    bool isBGMPlay = true; //BGMの再生状態
    bool isSEPlay = true; //SEの再生状態
    bool isPushNotifySend = true; //プッシュ通知の送信状態

    /// <summary>
    /// Limits lookups and binding to the first enable; later enables only rebind close.
    /// </summary>
    private bool isInitialized;//初期化を行ったか

    public GameObject help;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back key also reports as Escape, so back closes this screen.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnCLickCLose();
        }
    }

    void OnEnable()
    {
        // Rebound on every enable, which is safe to repeat because initButton clears existing
        // listeners first.
        initButton("Canvas-option/DocumentRoot/BUTTON_close", OnCLickCLose);
        if (!isInitialized)
        {
            // Load must run before the sections are shown, since their visibility reads the loaded
            // flags.
            Load();
            initButton("Canvas-option/DocumentRoot/SECTION_bgm/SECTION_on/BUTTON_on", OnBGM);
            initButton("Canvas-option/DocumentRoot/SECTION_bgm/SECTION_off/BUTTON_off", OffBGM);

            initButton("Canvas-option/DocumentRoot/SECTION_se/SECTION_on/BUTTON_on", OnSE);
            initButton("Canvas-option/DocumentRoot/SECTION_se/SECTION_off/BUTTON_off", OffSE);

            initButton("Canvas-option/DocumentRoot/SECTION_push/SECTION_on/BUTTON_on", OnPush);
            initButton("Canvas-option/DocumentRoot/SECTION_push/SECTION_off/BUTTON_off", OffPush);

            // GameObject.Find returns only active objects, so each off section must still be
            // active here. It is hidden right after and shown again below if its flag is false.
            bgmButtons[0] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_bgm/SECTION_on").gameObject;
            bgmButtons[1] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_bgm/SECTION_off").gameObject;
            bgmButtons[1].SetActive(false);

            seButtons[0] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_se/SECTION_on").gameObject;
            seButtons[1] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_se/SECTION_off").gameObject;
            seButtons[1].SetActive(false);

            pushButtons[0] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_push/SECTION_on").gameObject;
            pushButtons[1] = GameObject.Find("Canvas-option/DocumentRoot/SECTION_push/SECTION_off").gameObject;
            pushButtons[1].SetActive(false);

            if (isBGMPlay)
            {
                bgmButtons[0].SetActive(true);
                bgmButtons[1].SetActive(false);
            }
            else
            {
                bgmButtons[0].SetActive(false);
                bgmButtons[1].SetActive(true);
            }
            if (isSEPlay)
            {
                seButtons[0].SetActive(true);
                seButtons[1].SetActive(false);
            }
            else
            {
                seButtons[0].SetActive(false);
                seButtons[1].SetActive(true);
            }

            if (isPushNotifySend)
            {
                pushButtons[0].SetActive(true);
                pushButtons[1].SetActive(false);
            }
            else
            {
                pushButtons[0].SetActive(false);
                pushButtons[1].SetActive(true);
            }

            initButton("Canvas-option/DocumentRoot/SECTION_help/BUTTON_look", OnClickHelp);
            initButton("Canvas-option/DocumentRoot/BUTTON_rule", OnClickTermsOfService);
            initButton("Canvas-option/DocumentRoot/BUTTON_privacy", OnClickPrivacyPolicy);
            hideButton("Canvas-option/DocumentRoot/BUTTON_restore");//今すぐ購入ボタンを非表示に
            // This button was bound above; hiding it keeps that listener attached.
            hideButton("Canvas-option/DocumentRoot/BUTTON_rule");//特定商取引法ボタンを非表示に
        }

        isInitialized = true;
    }

    /// <summary>
    /// Handles the button inside the on section, which is shown while BGM plays. Pressing it stops
    /// BGM, shows the off section and saves.
    /// </summary>
    void OnBGM()
    {
        isBGMPlay = false;
        bgmButtons[0].SetActive(false);
        bgmButtons[1].SetActive(true);
        UniqueObject<SoundManager>.instance.OffBGM();
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Save();
    }
    /// <summary>
    /// Handles the off section's button. It re-enables BGM in SoundManager, then restarts BGM1 with
    /// the loop flag true.
    /// </summary>
    void OffBGM()
    {
        isBGMPlay = true;
        bgmButtons[0].SetActive(true);
        bgmButtons[1].SetActive(false);
        UniqueObject<SoundManager>.instance.OnBGM();
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);

        UniqueObject<SoundManager>.instance.PlayBGM(SoundData.BGM.BGM1, true);	// BGMの再生

        Save();
    }
    void OnSE()
    {
        // Same pattern for sound effects. The click SE is requested after OffSE, so whether it
        // plays is up to SoundManager.
        isSEPlay = false;
        seButtons[0].SetActive(false);
        seButtons[1].SetActive(true);
        UniqueObject<SoundManager>.instance.OffSE();
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Save();
    }
    void OffSE()
    {
        isSEPlay = true;
        seButtons[0].SetActive(true);
        seButtons[1].SetActive(false);
        UniqueObject<SoundManager>.instance.OnSE();
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Save();
    }

    /// <summary>
    /// Only flips the saved flag and its sections; no notification call is made here.
    /// </summary>
    void OnPush()
    {
        pushButtons[0].SetActive(false);
        pushButtons[1].SetActive(true);
        isPushNotifySend = false;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Save();
    }
    void OffPush()
    {
        pushButtons[0].SetActive(true);
        pushButtons[1].SetActive(false);
        isPushNotifySend = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Save();
    }

    void OnClickTermsOfService()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        // The URL comes from the localized string table, so each language can open its own page.
        Application.OpenURL(UniqueObject<LocalizeManager>.instance.GetString("TermsOfService"));
    }
    void OnClickPrivacyPolicy()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Application.OpenURL(UniqueObject<LocalizeManager>.instance.GetString("PrivacyPolicy"));
    }

    void OnClickSpecifiedCommercial()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        Application.OpenURL(UniqueObject<LocalizeManager>.instance.GetString("SpecifiedCommercial"));
    }

    void OnClickHelp()
    {
        // Creates a new help view on each click under the option canvas. With Canvas-option
        // present, HelpManager runs in its five-page mode.
        GameObject obj = Instantiate(help);
        // Assigning parent keeps the world position, so the position is then reset to the world
        // origin.
        obj.transform.parent = GameObject.Find("Canvas-option").transform;
        obj.transform.position = new Vector3(0, 0, 0);
    }

    void OnCLickCLose() //戻るボタンを押した際の挙動
    {
        Save();
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        // Deactivates the parent, closing the whole window. OnEnable runs again when the parent is
        // reactivated.
        transform.parent.gameObject.SetActive(false);
    }

    public void initButton(string buttonName, UnityEngine.Events.UnityAction call)
    {
        // Throws if the path is missing or inactive, since Find returns null and .gameObject is
        // then read.
        GameObject self = GameObject.Find(buttonName).gameObject;

        // Clearing first makes the call a replace, so repeated enables never stack handlers.
        self.GetComponent<Button>().onClick.RemoveAllListeners();
        self.GetComponent<Button>().onClick.AddListener(call);
    }

    public void hideButton(string buttonName)
    {
        GameObject.Find(buttonName).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each flag is read only if it was saved before; otherwise it keeps its default of true.
    /// </summary>
    public void Load()//データのロード
    {
        //SaveDataから読み出し
        if (UniqueObject<SaveManager>.instance.HasKey("isBGMPlay"))
        {
            UniqueObject<SaveManager>.instance.Read("isBGMPlay", ref isBGMPlay);
        }

        if (UniqueObject<SaveManager>.instance.HasKey("isSEPlay"))
        {
            UniqueObject<SaveManager>.instance.Read("isSEPlay", ref isSEPlay);
        }

        if (UniqueObject<SaveManager>.instance.HasKey("isPushNotifySend"))
        {
            UniqueObject<SaveManager>.instance.Read("isPushNotifySend", ref isPushNotifySend);
        }
    }

    public void Save()//データのセーブ
    {
        // Writes all three flags on every call, whichever one changed, so the save always matches
        // the screen.
        UniqueObject<SaveManager>.instance.Write("isBGMPlay", isBGMPlay);
        UniqueObject<SaveManager>.instance.Write("isSEPlay", isSEPlay);
        UniqueObject<SaveManager>.instance.Write("isPushNotifySend", isPushNotifySend);

        UniqueObject<SaveManager>.instance.Flush();//データを保存したら絶対読んでください
    }

}
