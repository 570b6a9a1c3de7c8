/*
 * Drives the card-category menu. Awake restores a saved screen resolution and reads flags on the
 * shared ShowToast singleton: it either reopens one of four category panels or hides them all, and
 * then presets the birthday date dropdowns to today. Picking a general theme reports that theme
 * and passes control to an Android plugin gallery. The plugin answers through GetSelectedImgPath,
 * GetLandPort or GetnullImgPath, which fill Card_splitPath and Card_Orientation or reset the menu
 * state. Back and the Escape key return to the native theme screen only when no wish flag is set
 * and no splash or loading panel is showing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class SelectCardCategory : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and left unchanged by any later instance. ThumbnailBtnClick reaches
    /// the animator arrays through it.
    /// </summary>
    public static SelectCardCategory instance;

    [HideInInspector]
    public int totalCardImages = 5;
    /// <summary>
    /// A toggle's index also indexes Item_General_CardLength and
    /// SplaceDataDownload.instance.videoId, so these arrays must line up.
    /// </summary>
    public Toggle[] Item_GeneralCat;
    public int[] Item_Bday_CardLength;
    public int[] Item_General_CardLength;

    /// <summary>
    /// ThumbnailBtnClick indexes these arrays by the parsed name of the selected button, so each
    /// animator's position must match its button's name.
    /// </summary>
    public Animator[] photoThumblingAnim, VideoThumblingAnim, GeneralThumblingAnim, QuateThumblingAnim;
    /// <summary>
    /// Filled by GetSelectedImgPath from a '?'-separated string, e.g. "a?b" gives {"a", "b"}.
    /// </summary>
    public string[] Card_splitPath;
    /// <summary>
    /// Filled by GetLandPort from a '$'-separated string.
    /// </summary>
    public string[] Card_Orientation;
    public int SelectCardNo;
    public Animator CardOnNameAnim, BdayNameInputAnim, BdayTextInputAnim, TextNameAnim, BdayGeneralTextInputAnim;
    public Animator CardOnGeneralAnim;
    public GameObject LoadingPanle, AssetBundelLoadingpanel, ExitPanel, AudioLoadingPanel, LoadingPanel;
    public GameObject OurTeamPanel;
    public InputField Bday_Input, BdayText_Input, BdayQuateText_Input, BdayGeneralText_Input;
    public Dropdown Bday_Date, Bday_Month, BdayText_Date, BdayText_Month;
    public Text m_Text;
    [HideInInspector]
    public string[] Quatemsg = {"Today Is Another Perfect Reason For The Enjoyment Of Life! Rock This World, Happy Birthday!",
"On this wonderful day, I wish you the best that life has to offer.",
        "Forget The Past, Look Forward to The Future, For The Best Things Are Yet to Come.",
                "You are always thought of in a very special way.",
                    "May you get the world's best in everything  \nHAPPY BIRTHDAY",
"You look younger than ever !",
"Have An Blasting Birthday",
"May you never stop dreaming even when all your dreams have come true.",
"Today is not the end of another year,\nbut the start of new one.",
"May you receive everything that your wonderful big heart desires !",
"Count your life by smile, not tears\nCount your age by friends, not years",
"Let's celebrate this day like there's no Tomorrow.",
"May you get the world's best in everything  \nHAPPY BIRTHDAY",
"May God fill your life with radiance and joy."};
    [HideInInspector]
    public int selectCardvideo;

    public List<int> Card_Heigth;
    public List<int> Card_Weigth;

    public GameObject Photo, slide, Text, GeneralCat, slashScreenPanel, AddAudioLoading;
    public GameObject PhotoBdayPanel, PhotogeneralPanel;
    [HideInInspector]
    public int inputConter, Clickitem;
    [HideInInspector]
    public int Selected_Theme_Id;


    public bool isThemeClick;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // The screen stays on while this menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        try
        {
            // On the first run the device's current resolution is saved under ResWidth and
            // ResHeight. Later runs reuse the saved pair, so the window size stays the same
            // between launches.
            if (!PlayerPrefs.HasKey("IsResolution"))
            {
                PlayerPrefs.SetInt("IsResolution", 0);
                Resolution res = Screen.currentResolution;
                PlayerPrefs.SetInt("ResWidth", res.width);
                PlayerPrefs.SetInt("ResHeight", res.height);
            }
            Screen.SetResolution(PlayerPrefs.GetInt("ResWidth"), PlayerPrefs.GetInt("ResHeight"), false);
        }
        catch (Exception ex)
        {
            // Failures are sent to the clipboard helper with a short prefix instead of being
            // thrown.
            ShowToast.instance.ToAndroidClipBoard("ee" + ex.Message);
        }

        #region Onstart Initialisation
        // With no download pending, isSplashLoad 1 reopens the panel named by panelMng, and any
        // unmatched name falls through to the Text panel. Any other isSplashLoad value leaves the
        // panels as they are.
        if (!ShowToast.instance.DownloadAsset)
        {
            if (ShowToast.instance.isSplashLoad == 0)
            {

            }
            else if (ShowToast.instance.isSplashLoad == 1)
            {
                if (ShowToast.instance.panelMng.Equals("3D_Card_Content"))
                    PhotowishPP();
                else if (ShowToast.instance.panelMng.Equals("SlideShow_Content"))
                    SlidewishSS();
                else if (ShowToast.instance.panelMng.Equals("General_Content"))
                    GeneralSlide();
                else
                    TextwishTTT();
            }
            else
            {

            }
        }
        else
        {
            AllPanelDisable();
            if (ShowToast.instance.AssetbundelDetail[5] != "3" && ShowToast.instance.AssetbundelDetail[5] != "4")
            {
            }
        }
        #endregion
        #region pick today's date & month when click on Text category
        int CurrentMonth = DateTime.Now.Month;
        int CurrentDay = DateTime.Now.Day;
        // Dropdown values are zero-based. For example, the 15th of March gives date index 14 and
        // month index 2, so the option lists must start at day 1 and the first month.
        Bday_Date.value = CurrentDay - 1;
        Bday_Month.value = CurrentMonth - 1;

        BdayText_Date.value = CurrentDay - 1;
        BdayText_Month.value = CurrentMonth - 1;

        #endregion
        // Returning from a download while DownloadAsset is still set sends control to the native
        // theme screen through NewVideoTheme. Exceptions are swallowed, so where the plugin is
        // missing nothing visible happens.
        if (ShowToast.instance.GoBackFromDownload == 1 && ShowToast.instance.DownloadAsset)
        {
            try
            {
                AllPanelDisable();
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                pluginClass.CallStatic("NewVideoTheme", activity);
            }
            catch (Exception e)
            {

            }
        }
    }

    void Start()
    {
        // Clearing all four wish flags here enables Back and Escape until a category sets one
        // again.
        ShowToast.instance.Photowish = false;
        ShowToast.instance.Textwish = false;
        ShowToast.instance.video = false;
        ShowToast.instance.GeneralVideo = false;
        isThemeClick = false;
        // Ending an edit in any of these three inputs plays that input's close animation and
        // resets inputConter.
        Bday_Input.onEndEdit.AddListener(delegate { CardOnNameAnim.Play("EnterNameClose"); inputConter = 0; });
        BdayGeneralText_Input.onEndEdit.AddListener(delegate { BdayGeneralTextInputAnim.Play("EnterNameClose"); inputConter = 0; });
        BdayText_Input.onEndEdit.AddListener(delegate { TextNameAnim.Play("textClose"); inputConter = 0; });

        // The flag is cleared before the call, so MyCreation runs once, with the path made from
        // videoDir followed by videoOutputPath.
        if (ShowToast.instance.isGoToPlayer)
        {
            ShowToast.instance.isGoToPlayer = false;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                pluginClass.CallStatic("MyCreation", activity, ShowToast.instance.videoDir + ShowToast.instance.videoOutputPath);
            }
            catch (Exception ex)
            {
                ShowToast.instance.ToAndroidClipBoard("E1 : " + ex.Message);
            }
        }
    }
    /// <summary>
    /// Clears three of the wish flags; GeneralVideo keeps its value. It hides the four category
    /// panels, the splash panel and the exit panel.
    /// </summary>
    public void AllPanelDisable()
    {
        ShowToast.instance.Photowish = false;
        ShowToast.instance.video = false;
        ShowToast.instance.Textwish = false;
        Photo.SetActive(false);
        slide.SetActive(false);
        Text.SetActive(false);
        GeneralCat.SetActive(false);
        slashScreenPanel.SetActive(false);
        ExitPanel.SetActive(false);

    }
    /// <summary>
    /// Each of the four panel methods shows one category panel and hides the other three and the
    /// splash panel. None of them changes the wish flags.
    /// </summary>
    public void PhotowishPP()
    {
        GeneralCat.SetActive(false);
        Photo.SetActive(true);
        slide.SetActive(false);
        Text.SetActive(false);
        slashScreenPanel.SetActive(false);

    }
    public void SlidewishSS()
    {
        GeneralCat.SetActive(false);
        Photo.SetActive(false);
        slide.SetActive(true);
        Text.SetActive(false);
        slashScreenPanel.SetActive(false);
    }
    public void GeneralSlide()
    {
        GeneralCat.SetActive(true);
        Photo.SetActive(false);
        slide.SetActive(false);
        Text.SetActive(false);
        slashScreenPanel.SetActive(false);
    }
    public void TextwishTTT()
    {
        GeneralCat.SetActive(false);
        Photo.SetActive(false);
        slide.SetActive(false);
        Text.SetActive(true);
        slashScreenPanel.SetActive(false);
    }

    /// <summary>
    /// Goes to the native theme screen only when all four wish flags are false and the splash,
    /// audio-loading, loading and asset-bundle panels are all inactive. Otherwise it does nothing.
    /// </summary>
    public void Back()
    {
        if (ShowToast.instance.Photowish == false && ShowToast.instance.Textwish == false && ShowToast.instance.video == false && ShowToast.instance.GeneralVideo == false && !slashScreenPanel.activeSelf && !AudioLoadingPanel.activeSelf && !LoadingPanel.activeSelf && !AssetBundelLoadingpanel.activeSelf)
        {
            try
            {
                AllPanelDisable();
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                pluginClass.CallStatic("NewVideoTheme", activity);
            }
            catch (Exception e)
            {

            }
        }
    }

    void Update()
    {
        // Uses the same guard as Back, triggered by the Escape key, which is the Android back
        // button.
        if (Input.GetKeyDown(KeyCode.Escape) && ShowToast.instance.Photowish == false && ShowToast.instance.Textwish == false && ShowToast.instance.video == false && ShowToast.instance.GeneralVideo == false && !slashScreenPanel.activeSelf && !AudioLoadingPanel.activeSelf && !LoadingPanel.activeSelf && !AssetBundelLoadingpanel.activeSelf)
        {
            try
            {
                AllPanelDisable();
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                pluginClass.CallStatic("NewVideoTheme", activity);
            }
            catch (Exception e)
            {

            }
        }
    }


    /// <summary>
    /// Plugin callback for when no image comes back. It clears the wish flags and re-enables the
    /// theme toggles that SelectGeneralCat made non-interactable. If a download was flagged, it
    /// also clears that flag, hides the download panel and returns to the native theme screen.
    /// </summary>
    public void GetnullImgPath(string imgPath)
    {
        ShowToast.instance.Photowish = false;
        ShowToast.instance.Textwish = false;
        ShowToast.instance.video = false;
        ShowToast.instance.GeneralVideo = false;
        isThemeClick = false;
        try
        {
            for (int i = 0; i < Item_GeneralCat.Length; i++)
            {
                Item_GeneralCat[i].interactable = true;
            }
            if (ShowToast.instance.DownloadAsset)
            {
                ShowToast.instance.DownloadAsset = false;
                AssetBundelLoadingpanel.SetActive(false);
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                pluginClass.CallStatic("NewVideoTheme", activity);
            }
        }
        catch (Exception e)
        {
            ShowToast.instance.ToAndroidClipBoard("ecccx" + e.Message);
        }

    }
    /// <summary>
    /// For a toggle that is on, this switches it off, records its index and theme id, sets
    /// GeneralVideo, reports the theme and opens the plugin gallery. Every toggle it reaches is
    /// made non-interactable, even when none was on, until GetnullImgPath re-enables them. If an
    /// exception occurs, the loop stops at that toggle.
    /// </summary>
    public void SelectGeneralCat(int Card_video_general)
    {
        try
        {
            for (int i = 0; i < Item_GeneralCat.Length; i++)
            {
                if (Item_GeneralCat[i].isOn == true)
                {
                    Item_GeneralCat[i].isOn = false;
                    Selected_Theme_Id = SplaceDataDownload.instance.videoId[i];
                    SelectCardNo = i;
                    totalCardImages = 50;
                    selectCardvideo = Card_video_general;

                    totalCardImages = Item_General_CardLength[i];

                    // While GeneralVideo is set, Back and Escape are blocked until GetnullImgPath
                    // or Start clears it.
                    ShowToast.instance.GeneralVideo = true;
                    updateThemeCounter(Selected_Theme_Id);
                    AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaClass pluginClass = new AndroidJavaClass("com.androidplugin.PluginClass");
                    // Passes the image count for the theme, the fixed values 1280 and 720, and the
                    // Card_video_general argument.
                    pluginClass.CallStatic("ShowFBAdsCallGellary", activity, totalCardImages, 1280, 720, selectCardvideo);
                }
                Item_GeneralCat[i].interactable = false;
            }
        }
        catch (Exception e)
        {
            ShowToast.instance.ToAndroidClipBoard("hii" + e.Message);
            Debug.Log("e" + e);

        }
    }
    /// <summary>
    /// Calls UpdateTotalCount on the plugin's ThemeGetSetClass with themeId, the activity and 1.
    /// Failures are reported through the clipboard helper.
    /// </summary>
    public void updateThemeCounter(int themeId)
    {
        try
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass themeClass = new AndroidJavaClass("com.androidplugin.ThemeGetSetClass");
            themeClass.CallStatic("UpdateTotalCount", themeId, activity, 1);

        }
        catch (Exception e)
        {
            ShowToast.instance.ToAndroidClipBoard("Eeee : " + e.Message);

        }
    }

    public void getTextDetails()
    {
        // An empty name plays the input's "Open" animation. Otherwise the text becomes
        // userFileName, the theme is reported and GetCardSource loads synchronously.
        if (BdayText_Input.text == string.Empty)
            BdayTextInputAnim.Play("Open");
        else
        {
            ShowToast.instance.userFileName = BdayText_Input.text;
            updateThemeCounter(Selected_Theme_Id);

            SceneManager.LoadScene("GetCardSource");
        }

    }
    public void GetSelectedImgPath(string imgPath)
    {
        // An empty string is ignored. For example, "x.jpg?y.jpg" gives two entries, and then
        // WaitForLoading shows the loading panel.
        if (imgPath != string.Empty)
        {
            Card_splitPath = imgPath.Split('?');
            StartCoroutine("WaitForLoading");
        }
    }
    /// <summary>
    /// Shows the loading panel, waits one second of scaled time, then starts loading GetCardSource
    /// asynchronously without waiting for it to finish.
    /// </summary>
    IEnumerator WaitForLoading()
    {
        LoadingPanle.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevelAsync("GetCardSource");
    }
    public void GetLandPort(string landPort)
    {
        // For example, "L$P" gives {"L", "P"}. An empty string keeps the previous
        // Card_Orientation.
        if (landPort != string.Empty)
        {
            Card_Orientation = landPort.Split('$');
        }

    }
    public void laterExit()
    {
        Application.Quit();
    }
    public void AppRate()
    {
        Application.OpenURL("market://details?id=com.example.cardmaker");
    }
    /// <summary>
    /// Opens the store page, then quits after a 0.2-second delay so that OpenURL runs before the
    /// application exits.
    /// </summary>
    public void likeExit()
    {
        Application.OpenURL("market://details?id=com.example.cardmaker");
        StartCoroutine(ExitFromApp());
    }
    IEnumerator ExitFromApp()
    {
        yield return new WaitForSeconds(0.2f);
        Application.Quit();

    }
    public void ourteampanel()
    {
        OurTeamPanel.SetActive(true);
    }
    public void ourteamClose()
    {
        OurTeamPanel.SetActive(false);
    }
}
