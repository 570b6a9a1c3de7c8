// The host's part: Unity's scene files are not written, so each scene the scripts load is built
// here in its plainest form, with every field the scripts use set.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register maps each scene name to a builder, which Engine runs when it takes up that scene's
/// pending load at the next frame. Each builder makes its objects with Make and Add and hangs
/// panels, buttons and toggles under their parents, so paths such as "ExitPanel/Later" find them.
/// It also wires button and toggle listeners to the scripts' handlers. Engine holds back Awake and
/// OnEnable while a builder runs, so every field set here is in place before any script's Awake
/// reads it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Keys must match the names the scripts pass to LoadScene; loading a name that is not
        // registered throws KeyNotFoundException in Engine's Load.
        Engine.Scenes["SplashScreen"] = BuildSplash;
        Engine.Scenes["MainMenuScene"] = BuildMenu;
        Engine.Scenes["GetCardSource"] = BuildPreview;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // Parenting decides both the Find path and activeInHierarchy: a child of an inactive panel
        // stays inactive, and Click ignores it, until the panel is shown.
        if (parent != null)
            obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    static Dropdown Dropdown(string name, string[] options)
    {
        Dropdown dropdown = Add<Dropdown>(name);
        dropdown.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
        return dropdown;
    }

    // Thumbnails "0", "1", "2" in a section panel, each with its press animation.
    static Animator[] Thumbnails(GameObject panel, UnityAction<string> press, string state)
    {
        // The three buttons are named "0" to "2", and each calls press with the same state string,
        // so the handler is given the state but not the index; the Animator sits on the button's
        // own object.
        return Enumerable.Range(0, 3).Select(i => Button(i.ToString(), panel, () => press(state)).gameObject.AddComponent<Animator>()).ToArray();
    }

    static void BuildSplash()
    {
        Add<SplashScreen>("SplashScreen");
        Add<ShowToast>("ShowToast");
        // One id per theme toggle built in the menu scene, index for index; ShowToast and
        // SplaceDataDownload call DontDestroyOnLoad in Awake, so both objects outlive the next
        // load.
        Add<SplaceDataDownload>("SplaceDataDownload").videoId = new[] { 101, 102, 103 };
    }

    static void BuildMenu()
    {
        SelectCardCategory menu = Add<SelectCardCategory>("SelectCardCategory");
        // Section panels start inactive; nothing inside them can be clicked until they are turned
        // on.
        menu.Photo = Make("Photo", null, false);
        menu.slide = Make("Slide", null, false);
        menu.Text = Make("Text", null, false);
        menu.GeneralCat = Make("GeneralCat", null, false);
        menu.slashScreenPanel = Make("SplashPanel", null, false);
        // Both fields get the same object, so either one shows or hides the single loading panel.
        menu.LoadingPanle = menu.LoadingPanel = Make("LoadingPanel", null, false);
        menu.AssetBundelLoadingpanel = Make("AssetBundelLoadingpanel", null, false);
        menu.AudioLoadingPanel = Make("AudioLoadingPanel", null, false);
        menu.ExitPanel = Make("ExitPanel", null, false);
        menu.OurTeamPanel = Make("OurTeamPanel", null, false);

        menu.Item_GeneralCat = Enumerable.Range(0, 3).Select(i => Add<Toggle>("Theme" + i, menu.GeneralCat)).ToArray();
        foreach (Toggle toggle in menu.Item_GeneralCat)
            toggle.onValueChanged.AddListener(on => menu.SelectGeneralCat(1));
        // One value per toggle, index for index: Theme0 goes with 5, Theme1 with 8 and Theme2 with
        // 3.
        menu.Item_General_CardLength = new[] { 5, 8, 3 };

        ThumbnailBtnClick thumbnail = menu.GeneralCat.AddComponent<ThumbnailBtnClick>();
        thumbnail.PressImage = Make("PressImage", menu.GeneralCat, false);
        // Thumbnails go under their section's panel, so they are found as "Photo/0" and the like,
        // and they stay unclickable while that panel is hidden.
        menu.photoThumblingAnim = Thumbnails(menu.Photo, thumbnail.selectBdayPhoto_thumblin, "PhotoPress");
        menu.VideoThumblingAnim = Thumbnails(menu.slide, thumbnail.selectBdayVideo_thumblin, "VideoPress");
        menu.GeneralThumblingAnim = Thumbnails(menu.GeneralCat, thumbnail.selectGeneralVideo_thumblin, "GeneralPress");
        menu.QuateThumblingAnim = Thumbnails(menu.Text, thumbnail.selectBdayQuate_thumblin, "QuatePress");

        Infopanal info = Add<Infopanal>("Infopanal", menu.Photo);
        info.panalInformation = Make("InfoPanel", menu.Photo, false);
        info.close = Button("InfoClose", menu.Photo, info.infoClose);
        info.close.gameObject.SetActive(false);
        Button("InfoBtn", menu.Photo, info.infoOpen);

        menu.CardOnNameAnim = Add<Animator>("CardOnName");
        menu.BdayTextInputAnim = Add<Animator>("BdayTextInput");
        menu.TextNameAnim = Add<Animator>("TextName");
        menu.BdayGeneralTextInputAnim = Add<Animator>("BdayGeneralTextInput");
        menu.Bday_Input = Add<InputField>("Bday_Input");
        menu.BdayText_Input = Add<InputField>("BdayText_Input");
        menu.BdayQuateText_Input = Add<InputField>("BdayQuateText_Input");
        menu.BdayGeneralText_Input = Add<InputField>("BdayGeneralText_Input");
        string[] days = Enumerable.Range(1, 31).Select(d => d.ToString()).ToArray();
        // MonthNames holds 13 entries, the last one empty for 13-month calendars; Take(12) keeps
        // January to December, so dropdown index 0 is January, just as index 0 of days is "1".
        string[] months = CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToArray();
        menu.Bday_Date = Dropdown("Bday_Date", days);
        menu.Bday_Month = Dropdown("Bday_Month", months);
        menu.BdayText_Date = Dropdown("BdayText_Date", days);
        menu.BdayText_Month = Dropdown("BdayText_Month", months);

        Button("PhotoBtn", null, menu.PhotowishPP);
        Button("SlideBtn", null, menu.SlidewishSS);
        Button("GeneralBtn", null, menu.GeneralSlide);
        Button("TextBtn", null, menu.TextwishTTT);
        Button("Back", null, menu.Back);
        Button("Next", null, menu.getTextDetails);
        Button("Rate", null, menu.AppRate);
        // Exit only shows ExitPanel; Later and Like inside it become clickable once it is active.
        Button("Exit", null, () => menu.ExitPanel.SetActive(true));
        Button("Later", menu.ExitPanel, menu.laterExit);
        Button("Like", menu.ExitPanel, menu.likeExit);
        Button("OurTeam", null, menu.ourteampanel);
        Button("Close", menu.OurTeamPanel, menu.ourteamClose);

        HeaderMove header = Add<HeaderMove>("HeaderMove");
        // GetComponent<RectTransform> never gives null here, because every GameObject is made with
        // a RectTransform as its transform.
        header.p_Content_rect = Enumerable.Range(0, 4).Select(i => Make("Content" + i).GetComponent<RectTransform>()).ToArray();
        header.headerTitle = Enumerable.Range(0, 4).Select(i => Make("Header" + i).GetComponent<RectTransform>()).ToArray();
        foreach (RectTransform title in header.headerTitle)
            Make("P9 Logo", title.gameObject);
        header.MainHeader = Enumerable.Range(0, 4).Select(i => Make("MainHeader" + i, null, false).transform).ToArray();

        // EventSystem's OnEnable sets EventSystem.current, which Program's Click writes the
        // selection to.
        Add<EventSystem>("EventSystem");
    }

    static void BuildPreview()
    {
        // Its Awake runs once this builder finishes and reads SelectCardCategory.instance's
        // inputs, dropdowns and Card_splitPath.
        Add<getCardSource>("getCardSource");
        VideoImageLoop loop = Add<VideoImageLoop>("VideoImageLoop");
        loop.VideoImg = Enumerable.Range(0, 5).Select(i => Add<Image>("Slot" + i)).ToArray();
        Add<Image>("Frame", loop.VideoImg[0].gameObject);
        loop.fadeImg = Add<Image>("Fade");
        loop.bgImage = Add<Image>("Background");
        // Three clips of 2, 3 and 4 seconds are shared between loop.anim and the Preview
        // controller's animationClips, so both read the same lengths.
        loop.anim = new[] { 2f, 3f, 4f }.Select(s => new AnimationClip { length = s }).ToArray();
        loop.MainpreviewAnim = Add<Animator>("Preview");
        loop.MainpreviewAnim.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = loop.anim };
        loop.imgLength = new[] { 1.5f, 2f };
        loop.YourName_BDay_video = new[] { Add<Text>("Name0"), Add<Text>("Name1") };
        loop.Date_Bday_video = new[] { Add<Text>("Date") };
        loop.Month_Bday_video = new[] { Add<Text>("Month") };
    }
}
