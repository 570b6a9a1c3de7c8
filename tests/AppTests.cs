/*
 * Runs the app's scripted console host with lists of commands and checks what it prints, from
 * splash and main menu through section panels, theme picks, gallery photos, the preview and the
 * exit dialog. Each test feeds commands through a reader that hands out one line per request,
 * captures console output in a fresh writer, and asserts on substrings or on trimmed lines. Most
 * tests start through Menu, which first waits out the one-second splash. Engine singletons such as
 * ShowToast.instance keep state between runs, so some assertions read that state after a run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    /// <summary>
    /// The line printed when control passes to the theme screen; tests check for its presence or
    /// absence.
    /// </summary>
    const string Home = "android com.androidplugin.PluginClass.NewVideoTheme(currentActivity)";

    /// <summary>
    /// Feeds commands to Program.Run one per ReadLine and returns null once they run out, the usual
    /// end-of-input signal for a TextReader.
    /// </summary>
    class LineReader : TextReader
    {
        /// <summary>
        /// Lazy enumerator, so a generator like Relaunch runs its code between commands only as the
        /// program asks for the next line.
        /// </summary>
        readonly IEnumerator<string> lines;

        public LineReader(IEnumerable<string> lines)
        {
            this.lines = lines.GetEnumerator();
        }

        public override string ReadLine()
        {
            return lines.MoveNext() ? lines.Current : null;
        }
    }

    // Runs the example with these commands and returns what it prints.
    static string Run(IEnumerable<string> commands)
    {
        StringWriter output = new StringWriter();
        // Each run swaps in a new writer, so the returned text holds only this run's output.
        Console.SetOut(output);
        Program.Run(new LineReader(commands));
        return output.ToString();
    }

    // The same, from the menu: the splash takes one second.
    static string Menu(params string[] commands)
    {
        // "wait 1" comes first because the menu scene loads only after a full second: 0.9 is not
        // enough, but 0.9 plus 0.1 is.
        return Run(commands.Prepend("wait 1"));
    }

    static string Lines(string output)
    {
        // Trims every line so assertions like "\nSlide\n" match whole lines whatever the
        // indentation; this also strips '\r'.
        return string.Join("\n", output.Split('\n').Select(l => l.Trim()));
    }

    static string Photos(int count)
    {
        // A new temp directory per call keeps the paths of separate calls apart.
        string dir = Directory.CreateTempSubdirectory().FullName;
        return string.Join("?", Enumerable.Range(0, count).Select(i =>
        {
            // Index 0 gives a.png, 1 gives b.png, and so on; for example, count 3 yields three
            // paths joined with '?'.
            string path = Path.Combine(dir, (char)('a' + i) + ".png");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return path;
        }));
    }

    static IEnumerable<string> Relaunch()
    {
        yield return "wait 1";
        // Runs only after "wait 1" has been read, so the screen reports 720x1280 before the menu
        // loads.
        Screen.currentResolution = new Resolution { width = 720, height = 1280 };
        yield return "load MainMenuScene";
    }

    [Fact]
    public void SplashLoadsMenuAfterOneSecond()
    {
        Assert.DoesNotContain("scene MainMenuScene", Run(new[] { "wait 0.9" }));
        Assert.Contains("scene MainMenuScene", Run(new[] { "wait 0.9", "wait 0.1" }));
    }

    [Fact]
    public void MenuKeepsScreenOnAppliesFirstResolutionAndShowsToday()
    {
        string output = Run(Relaunch().Append("show"));
        Assert.Equal(-1, Screen.sleepTimeout);
        // Splitting on a marker gives one more piece than it has occurrences, so Length - 1 counts
        // them: two here.
        Assert.Equal(2, output.Split("screen resolution 1080x1920").Length - 1);
        Assert.DoesNotContain("720x1280", output);
        Assert.Contains($"Bday_Date option \"{DateTime.Now.Day}\"", output);
        Assert.Contains($"BdayText_Month option \"{CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(DateTime.Now.Month)}\"", output);
    }

    [Fact]
    public void MenuReopensTheSectionPanelMngNames()
    {
        string output = Lines(Menu("set ShowToast isSplashLoad 1", "set ShowToast panelMng SlideShow_Content", "load MainMenuScene", "show",
            "set ShowToast panelMng unknown", "load MainMenuScene", "show"));
        // Piece 0 precedes the splash's own menu load and piece 1 follows it, so Skip(2) keeps the
        // output after the first and second explicit loads.
        string[] shows = output.Split("scene MainMenuScene").Skip(2).ToArray();
        Assert.Contains("\nSlide\n", shows[0]);
        Assert.DoesNotContain("\nText\n", shows[0]);
        Assert.Contains("\nText\n", shows[1]);
    }

    [Fact]
    public void MenuHandsBackAfterDownloadAndOpensCreationOnce()
    {
        string output = Menu("set ShowToast DownloadAsset true", "set ShowToast GoBackFromDownload 1", "set ShowToast AssetbundelDetail 0,1,2,3,4,5",
            "load MainMenuScene");
        Assert.Contains(Home, output);

        output = Menu("set ShowToast isGoToPlayer true", "set ShowToast videoDir /videos/", "set ShowToast videoOutputPath card.mp4",
            "load MainMenuScene", "load MainMenuScene");
        // The menu is loaded twice, yet the creation call must be printed on exactly one line.
        Assert.Single(output.Split('\n'), l => l.Contains("PluginClass.MyCreation(currentActivity, /videos/card.mp4)"));
    }

    [Fact]
    public void SectionButtonsShowOnePanelAtATime()
    {
        foreach ((string button, string panel) in new[] { ("PhotoBtn", "Photo"), ("SlideBtn", "Slide"), ("GeneralBtn", "GeneralCat"), ("TextBtn", "Text") })
        {
            string output = Lines(Menu("click PhotoBtn", "click SlideBtn", "click GeneralBtn", "click TextBtn", "click " + button, "show"));
            // For each button, the final show must list that panel alone out of all four.
            Assert.Equal(new[] { panel }, new[] { "Photo", "Slide", "GeneralCat", "Text" }.Where(p => output.Contains("\n" + p + "\n")));
        }
    }

    [Fact]
    public void BackAndEscapeHandOverToThemeScreen()
    {
        Assert.Contains(Home, Menu("click Back"));
        Assert.Contains(Home, Menu("key Escape"));
    }

    [Fact]
    public void BackRefusedWhileSectionFlagIsSetOrLoadingPanelShows()
    {
        // Picking a general theme sets a section flag, so neither Back nor Escape may hand over.
        Assert.DoesNotContain(Home, Menu("click GeneralBtn", "click GeneralCat/Theme0", "click Back", "key Escape"));
        // One photo path brings up the loading panel, which also blocks going back.
        Assert.DoesNotContain(Home, Menu("send SelectCardCategory GetSelectedImgPath " + Photos(1), "click Back", "key Escape"));
    }

    [Fact]
    public void GeneralThemePickRecordsUseOpensGalleryAndLocksToggles()
    {
        string output = Lines(Menu("click GeneralBtn", "click GeneralCat/Theme1", "click GeneralCat/Theme0", "show",
            "set ShowToast DownloadAsset true", "send SelectCardCategory GetnullImgPath", "show"));
        Assert.Contains("android com.androidplugin.ThemeGetSetClass.UpdateTotalCount(102, currentActivity, 1)", output);
        // Two themes are tapped but the gallery opens once, because the first pick leaves the
        // toggles locked.
        Assert.Single(output.Split('\n'), l => l.Contains("ShowFBAdsCallGellary"));
        Assert.Contains("android com.androidplugin.PluginClass.ShowFBAdsCallGellary(currentActivity, 8, 1280, 720, 1)", output);
        Assert.Contains("Theme0 off locked\nTheme1 off locked\nTheme2 off locked", output);
        // With DownloadAsset set, a null image path hands over to the theme screen, unlocks the
        // toggles and clears the flag.
        Assert.Contains(Home + "\n", output);
        Assert.Contains("Theme0 off\nTheme1 off\nTheme2 off", output);
        Assert.False(ShowToast.instance.DownloadAsset);
    }

    [Fact]
    public void PhotosFromGalleryLoadPreviewAfterOneSecond()
    {
        // Without paths nothing loads; with two photos the loading panel shows and the preview
        // scene waits a full second.
        string output = Lines(Menu("send SelectCardCategory GetSelectedImgPath", "show", "wait 1"));
        Assert.DoesNotContain("\nLoadingPanel\n", output);
        Assert.DoesNotContain("scene GetCardSource", output);
        output = Lines(Menu("send SelectCardCategory GetSelectedImgPath " + Photos(2), "show", "wait 0.9"));
        Assert.Contains("\nLoadingPanel\n", output);
        Assert.DoesNotContain("scene GetCardSource", output);
        Assert.Contains("scene GetCardSource", Menu("send SelectCardCategory GetSelectedImgPath " + Photos(2), "wait 1"));

        // "L$P" splits on '$' into two orientations, and the later call without an argument must
        // leave them unchanged.
        Menu("send SelectCardCategory GetLandPort L$P", "send SelectCardCategory GetLandPort");
        Assert.Equal(new[] { "L", "P" }, SelectCardCategory.instance.Card_Orientation);
    }

    [Fact]
    public void TextCardNeedsNameThenRecordsUseAndLoadsPreview()
    {
        // Next with no name plays the prompt's open animation instead of loading the preview.
        string output = Menu("click Next");
        Assert.Contains("animator BdayTextInput play Open", output);
        Assert.DoesNotContain("scene GetCardSource", output);

        output = Menu("type BdayText_Input Carol", "click Next");
        // Once a name is typed, use is recorded and the name is kept as the file name.
        Assert.Contains("android com.androidplugin.ThemeGetSetClass.UpdateTotalCount(0, currentActivity, 1)", output);
        Assert.Contains("scene GetCardSource", output);
        Assert.Equal("Carol", ShowToast.instance.userFileName);
    }

    [Fact]
    public void NamePromptsCloseWhenEditEnds()
    {
        // Even an empty edit ends editing, so each of the three prompts plays its close animation
        // in this order.
        string output = Menu("type Bday_Input Ann", "type BdayGeneralText_Input", "type BdayText_Input Ann");
        Assert.Contains("animator CardOnName play EnterNameClose\nanimator BdayGeneralTextInput play EnterNameClose\nanimator TextName play textClose", Lines(output));
    }

    [Fact]
    public void ExitDialogQuitsAndRatingOpensStore()
    {
        Assert.EndsWith("quit\n", Lines(Menu("click ExitPanel/Later", "click Exit", "click ExitPanel/Later", "click Rate")));
        string output = Lines(Menu("click Rate", "click Exit", "click ExitPanel/Like", "wait 0.1"));
        // Rate and Like each open the store once, and quitting waits more than 0.1 seconds.
        Assert.Equal(2, output.Split("open url market://details?id=com.example.cardmaker").Length - 1);
        Assert.DoesNotContain("quit", output);
        // By 0.2 seconds after Like, the app has quit.
        Assert.EndsWith("quit\n", Lines(Menu("click Exit", "click ExitPanel/Like", "wait 0.2")));
    }

    [Fact]
    public void InfoPanelOpensClosesAndClosesWhenDisabled()
    {
        string output = Lines(Menu("click PhotoBtn", "click Photo/InfoBtn", "show", "click Photo/InfoClose", "show",
            "click Photo/InfoBtn", "click SlideBtn", "click PhotoBtn", "show"));
        // Each show dump contains this line, so the pieces after it are the three dumps in order.
        string[] shows = output.Split("SelectCardCategory\n").Skip(1).ToArray();
        Assert.Contains("\nInfoPanel\nInfoClose\n", shows[0]);
        // The info panel closes through its close button and also when switching sections disables
        // the Photo panel.
        Assert.DoesNotContain("\nInfoPanel\n", shows[1] + shows[2]);
        Assert.DoesNotContain("\nInfoClose\n", shows[1] + shows[2]);
    }

    [Fact]
    public void ThumbnailTapsPlayPressOfTappedIndex()
    {
        string output = Lines(Menu("click TextBtn", "click Text/2", "click GeneralBtn", "click GeneralCat/1", "show", "click PhotoBtn", "click GeneralBtn", "show"));
        // Each tap plays the press animation on the object named by the tapped index.
        Assert.Contains("animator 2 play QuatePress\nanimator 1 play GeneralPress", output);
        string[] shows = output.Split("SelectCardCategory\n").Skip(1).ToArray();
        Assert.Contains("PressImage", shows[0]);
        // The press image shows after a tap and is cleared once the sections are switched.
        Assert.DoesNotContain("PressImage", shows[1]);
    }

    [Fact]
    public void HeaderSwapsPastScrollAndRestoresLogo()
    {
        // Scrolling to 250 shows only MainHeader2; 100 shows Header2 with the logo at y 50; 4
        // restores the logo with no offset.
        string output = Lines(Menu("scroll Content2 250", "show", "scroll Content2 100", "show", "scroll Content2 4", "show"));
        string[] shows = output.Split("SelectCardCategory\n").Skip(1).ToArray();
        Assert.Contains("\nMainHeader2\n", shows[0]);
        // MainHeader2 is removed first so that a bare Header2 line can be checked separately.
        Assert.DoesNotContain("Header2\n", shows[0].Replace("MainHeader2", ""));
        Assert.Contains("\nHeader2\nP9 Logo y 50\n", shows[1]);
        Assert.DoesNotContain("MainHeader2", shows[1]);
        Assert.Contains("\nHeader2\nP9 Logo\n", shows[2]);
    }

    [Fact]
    public void PreviewFillsSlotsTimesVideoAndShowsNamesAndBirthday()
    {
        // Pickers are zero-based: date index 4 shows "5" and month index 2 shows "March".
        string output = Lines(Menu("type Bday_Input Ann", "type BdayGeneralText_Input Bob", "pick Bday_Date 4", "pick Bday_Month 2",
            "send SelectCardCategory GetSelectedImgPath " + Photos(5), "wait 1", "show", "send VideoImageLoop PauseAnim"));
        Assert.Contains("Slot0 sprite a.png\nFrame sprite a.png\nSlot1 sprite b.png\nSlot2 sprite c.png\nSlot3 sprite d.png\nSlot4 sprite e.png", output);
        Assert.Contains("clipboard: Video Time : 00:12", output);
        // The clipboard shows 00:12 while the stored length is 11.5 seconds.
        Assert.Equal(11.5f, ShowToast.VideoSeconds);
        Assert.Contains("Name0 text \"Ann\"\nName1 text \"Bob\"\nDate text \"5\"\nMonth text \"March\"", output);
        Assert.Equal("Ann", ShowToast.instance.userFileName);
        Assert.False(VideoImageLoop.instance.MainpreviewAnim.enabled);
        // With one photo, pausing and then resuming must re-enable the preview animator.
        Menu("send SelectCardCategory GetSelectedImgPath " + Photos(1), "wait 1", "send VideoImageLoop PauseAnim", "send VideoImageLoop ResumeAnim");
        Assert.True(VideoImageLoop.instance.MainpreviewAnim.enabled);
    }

    [Fact]
    public void PreviewWithFewerPhotosThanSlots()
    {
        string output = Lines(Menu("send SelectCardCategory GetSelectedImgPath " + Photos(3), "wait 1", "show",
            "set VideoImageLoop isSpecialTheme true", "send VideoImageLoop Startvideoloop", "show", "send VideoImageLoop UpdateAnimClipTimes"));
        // Output is split at each dump of the preview scene's object, giving one piece per show.
        string[] shows = output.Split("getCardSource\n").Skip(1).ToArray();
        Assert.Contains("clipboard: Video Time : 00:09", output);
        // Three photos in five slots leave the last two empty, with the last photo reused as the
        // fade sprite.
        Assert.Contains("Slot2 sprite c.png\nSlot3 sprite none\nSlot4 sprite none\nFade sprite c.png", shows[0]);
        // In the special-theme loop, empty slots are refilled from the start of the list: a.png,
        // then b.png.
        Assert.Contains("Slot2 sprite c.png\nSlot3 sprite a.png\nSlot4 sprite b.png", shows[1]);
        // With no name typed, the file name falls back to MyVideo.
        Assert.Equal("MyVideo", ShowToast.instance.userFileName);
        Assert.Equal(20.5f, ShowToast.VideoSeconds);
    }

    [Fact]
    public void OurTeamPanelOpensAndCloses()
    {
        string output = Lines(Menu("click OurTeam", "show", "click OurTeamPanel/Close", "show"));
        string[] shows = output.Split("SelectCardCategory\n").Skip(1).ToArray();
        // Close must remove the whole panel from the next dump.
        Assert.Contains("OurTeamPanel\nClose\n", shows[0]);
        Assert.DoesNotContain("OurTeamPanel", shows[1]);
    }
}
