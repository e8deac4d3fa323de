/*
 * xUnit tests that play the game's scripts frame by frame. Each class inherits World and uses its
 * Load(n), which returns the AppController, together with New, LayButtons, LayPrescene and
 * ActiveScene, which is compared with build indices. A test lays what it needs and sets
 * PlayerPrefs, installed packages or device settings. It then advances game time with Host.Step
 * and Host.Tap at 0.05 s a frame and asserts on texts, triggers, saved preferences and the active
 * scene. Time checks often come in pairs, one step before and one after the expected moment, to
 * pin down when a thing happens.
 */
using System.Linq;
using hdoplatform.domain;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PromoTests : World
{
    private const string FastHintText = "Just now! Download our new hit and get Instant Hint as a reward";
    /// <summary>
    /// The promoted games, in order. LayPromo uses each package name as a sprite name, so the icon
    /// assertion names the game that was picked.
    /// </summary>
    private static readonly string[] Games = { "com.zenvozo.hiddenobjectgames.loveromance", "com.zenvozo.holmes", "com.zenvozo.zombies", "com.zenvozo.timetrap", "com.zenvozo.hiddenobjectadventure.aroundtheworld", "com.zenvozo.hiddenobjectsfairytale.beauty", "com.zenvozo.hiddenitems.alicethroughthelookingglass", "com.zenvozo.seekandfind.aliceinwonderland" };

    /// <summary>
    /// Fields are set while the root is inactive. The assertions made right after LayPromo, with no
    /// frame run, expect the texts to be filled by the time SetActive(true) returns.
    /// </summary>
    private static HintBonusPanelManager LayPromo()
    {
        var dialog = New("HintBonusPanel");
        var promo = dialog.AddComponent<HintBonusPanelManager>();
        promo.titleText = New("Title", dialog);
        promo.titleText.AddComponent<Text>();
        promo.description1Text = New("Description", dialog);
        promo.description1Text.AddComponent<Text>();
        promo.iconImage = New("Icon", dialog);
        promo.iconImage.AddComponent<Image>();
        promo.iconSprites = Games.Select(game => new Sprite { name = game }).ToArray();
        dialog.SetActive(true);
        return promo;
    }

    [Theory]
    [InlineData(4)]
    [InlineData(7)]
    public void ShowsFirstGameNeitherDownloadedNorInstalledAndDownloadGrantsTheSceneReward(int scene)
    {
        // With beauty marked downloaded and the looking-glass game installed, Holmes is expected.
        // Level 4 grants the Instant Hint and stops the hint timer, while level 7 adds ten preview
        // hints. Either way the package is appended, comma-separated, to DownloadedGamesID and the
        // dialog closes.
        var app = Load(scene);
        var buttons = LayButtons();
        PlayerPrefs.SetString("DownloadedGamesID", "com.zenvozo.hiddenobjectsfairytale.beauty");
        AndroidJavaObject.installedPackages.Add("com.zenvozo.hiddenitems.alicethroughthelookingglass");
        var promo = LayPromo();
        Assert.Equal("Holmes", promo.titleText.GetComponent<Text>().text);
        Assert.Equal("com.zenvozo.holmes", promo.iconImage.GetComponent<Image>().sprite.name);
        Assert.Equal(scene == 4 ? FastHintText : "Just now! Download our new hit and get 10 x Preview Hints as a reward", promo.description1Text.GetComponent<Text>().text);

        promo.DownloadButton();
        Assert.Equal("market://details?id=com.zenvozo.holmes", Application.openedURL);
        Assert.Equal(scene == 4, app.hdoPlayer.FeatureFastHint);
        Assert.Equal(scene == 4, !buttons.hintTimer.activeInHierarchy);
        Assert.Equal(scene == 4 ? 0 : 10, PlayerPrefs.GetInt("PreviewHints"));
        Assert.Equal("com.zenvozo.hiddenobjectsfairytale.beauty,com.zenvozo.holmes", PlayerPrefs.GetString("DownloadedGamesID"));
        Assert.False(promo.gameObject.activeInHierarchy);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EveryGameTakenClosesTheDialogOrInAnEndScreenMovesOn(bool endScreen)
    {
        // Four games downloaded and four installed leave none to offer. Two frames (0.1 s) must
        // close the dialog, and with an active EndScreen object also load LevelToLoad, 6.
        Load(4).LevelToLoad = 6;
        New("EndScreen").SetActive(endScreen);
        PlayerPrefs.SetString("DownloadedGamesID", string.Join(",", Games.Take(4)));
        AndroidJavaObject.installedPackages.AddRange(Games.Skip(4));
        var promo = LayPromo();
        Host.Step(0.1f);
        Assert.False(promo.gameObject.activeInHierarchy);
        Assert.Equal(endScreen ? 6 : 4, ActiveScene);
    }

    [Fact]
    public void OfflineShowsTheErrorDialogAndGrantsNothing()
    {
        var app = Load(4);
        // Offline is set after Load, so the level lays normally and only the download finds no
        // connection. Nothing is opened, granted or saved.
        Application.internetReachability = NetworkReachability.NotReachable;
        LayPromo().DownloadButton();
        Assert.Equal("No Internet connection!", app.dialogMessageText.text);
        Assert.Null(Application.openedURL);
        Assert.False(app.hdoPlayer.FeatureFastHint);
        Assert.False(PlayerPrefs.HasKey("DownloadedGamesID"));
    }

    [Fact]
    public void LastSceneAsksToStayAndClosesToMainMenu()
    {
        // Build index 21 is Final. The stay message is expected there, and closing must load the
        // main menu, index 1, on the next frame.
        Load(21);
        var promo = LayPromo();
        Assert.Equal("Have you enjoyed the game? Do not leave us! Download our new hit and have fun", promo.description1Text.GetComponent<Text>().text);
        promo.CloseButton();
        Host.Step(0.05f);
        Assert.Equal(1, ActiveScene);
    }

    [Theory]
    [InlineData(AndroidSubPlatform.SamsungGalaxyApps, "samsungapps://ProductDetail/")]
    [InlineData(AndroidSubPlatform.Amazon, "amzn://apps/android?p=")]
    [InlineData(AndroidSubPlatform.AmazonUnderground, "amzn://apps/android?p=")]
    public void OtherStoresOpenTheirOwnLinks(AndroidSubPlatform store, string link)
    {
        // The chosen subPlatform decides the link prefix put in front of the package name.
        Load(4).subPlatform = store;
        LayPromo().DownloadButton();
        Assert.Equal(link + "com.zenvozo.hiddenobjectsfairytale.beauty", Application.openedURL);
    }
}

public class TutorialTests : World
{
    /// <summary>
    /// Two panels, each with a fade script and an Animator, laid switched off under a root that is
    /// switched on last.
    /// </summary>
    private static HintInfoManager LayTutorial()
    {
        var manager = New("HintInfo");
        var tutorial = manager.AddComponent<HintInfoManager>();
        tutorial.PhotoHintInfo = New("PhotoHintInfo", manager);
        tutorial.HintInfo = New("HintInfoPanel", manager);
        foreach (var panel in new[] { tutorial.PhotoHintInfo, tutorial.HintInfo })
        {
            panel.AddComponent<PanelFadeAnimationScript>();
            panel.AddComponent<Animator>();
            panel.SetActive(false);
        }

        manager.SetActive(true);
        return tutorial;
    }

    [Fact]
    public void PhotoHintOpensAfterThePresceneAndTheHintTutorialFollowsItsClose()
    {
        Load(4);
        var buttons = LayButtons();
        var prescene = New("PresceneScriptCanvas");
        prescene.SetActive(true);
        var tutorial = LayTutorial();
        // The canvas stands in for a running prescene. Through 3 s with it shown and 1.9 s after
        // it hides, no flag is saved. 0.3 s later the photo-hint panel has opened,
        // HintInfoPanelShown is 1 and clicks are off.
        Host.Step(3f);
        prescene.SetActive(false);
        Host.Step(1.9f);
        Assert.False(PlayerPrefs.HasKey("HintInfoPanelShown"));
        Host.Step(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt("HintInfoPanelShown"));
        Assert.Equal("openPanel", tutorial.PhotoHintInfo.GetComponent<Animator>().trigger);
        Assert.False(EventSystem.current.enabled);

        // Closing with no delay hides the panel within 1.1 s. The hint panel stays off at 6.9 s
        // after the close and opens by 7.2 s, with the hint timer off.
        tutorial.CloseTabHelper(tutorial.PhotoHintInfo, 0f);
        Host.Step(1.1f);
        Assert.False(tutorial.PhotoHintInfo.activeInHierarchy);
        Assert.Equal("hidePanel", tutorial.PhotoHintInfo.GetComponent<Animator>().trigger);
        Host.Step(5.8f);
        Assert.False(tutorial.HintInfo.activeInHierarchy);
        Host.Step(0.3f);
        Assert.Equal("openPanel", tutorial.HintInfo.GetComponent<Animator>().trigger);
        Assert.False(buttons.hintTimer.activeInHierarchy);
    }

    [Fact]
    public void SecondRunNeverShowsIt()
    {
        Load(4);
        LayButtons();
        // A saved flag of 1 marks the tutorial as seen, so nothing opens.
        PlayerPrefs.SetInt("HintInfoPanelShown", 1);
        var tutorial = LayTutorial();
        Host.Step(3f);
        Assert.False(tutorial.PhotoHintInfo.activeInHierarchy);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void PhotoHintsUsedSkipToTheHintTutorialUnlessHintsWereUsed(int countHint, bool hintShown)
    {
        Load(4);
        // One photo hint already used skips the photo-hint panel. The hint panel is expected by
        // 2.2 s only when no hint was used.
        LayButtons(1, countHint);
        var tutorial = LayTutorial();
        Host.Step(2.2f);
        Assert.False(tutorial.PhotoHintInfo.activeInHierarchy);
        Assert.Equal(hintShown, tutorial.HintInfo.activeInHierarchy);
    }
}

public class LocalizationTests : World
{
    [Fact]
    public void JapaneseDeviceGetsJapaneseTextWithBreaksAfterPunctuation()
    {
        // The device language is set before Load. The Japanese text is expected with a space after
        // each punctuation mark, the last one included.
        Application.systemLanguage = SystemLanguage.Japanese;
        Load(0);
        Assert.Equal("今すぐ！新作ヒットをダウンロードして、 ごほうびにインスタントヒントをゲット。 ", LanguageController.Instance.GetString("Just now! Download our new hit and get Instant Hint as a reward"));
    }

    [Fact]
    public void UnlistedLanguageFallsBackToEnglish()
    {
        // Swedish is expected to fall back to en and its English texts.
        Application.systemLanguage = SystemLanguage.Swedish;
        Load(0);
        Assert.Equal("en", LanguageController.Instance.GetLanguage());
        Assert.Equal("The story of level 1.", LanguageController.Instance.GetString("Level1text"));
    }

    [Theory]
    [InlineData(true, "wrong key")]
    [InlineData(false, "no_such_key")]
    public void MissingKeyIsMarkedInDebugBuildsOnly(bool debugBuild, string text)
    {
        // A debug build marks a missing key as wrong key. Otherwise the key itself comes back.
        Debug.isDebugBuild = debugBuild;
        Load(0);
        Assert.Equal(text, LanguageController.Instance.GetString("no_such_key"));
    }
}

public class PresceneTests : World
{
    [Fact]
    public void TapsRunTheKeypointsToTheirEndAndTheOverlayHides()
    {
        Load(4);
        // At 2.1 s clicks are off while the prescene runs. One tap is not enough, but the second
        // ends every element, and 0.1 s later the canvas is gone and clicks are back on.
        var prescene = LayPrescene();
        Host.Step(2.1f);
        Assert.False(EventSystem.current.enabled);
        Host.Tap();
        Assert.False(prescene.isAnimationEnded);
        Host.Tap();
        Assert.True(prescene.isAnimationEnded);
        Host.Step(0.1f);
        Assert.Null(GameObject.Find("PresceneScriptCanvas"));
        Assert.True(EventSystem.current.enabled);
    }

    [Fact]
    public void TapInTheFirstTwoSecondsDoesNothing()
    {
        Load(4);
        var prescene = LayPrescene();
        // A tap at 1 s and another near 2.55 s are expected to leave the prescene running.
        Host.Step(1f);
        Host.Tap();
        Host.Step(1.5f);
        Host.Tap();
        Assert.False(prescene.isAnimationEnded);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(5, 5)]
    public void IntroMovesToTheLastPlayedLevelAtLeastTwo(int lastPlayed, int scene)
    {
        // The intro moves to the last played level, but never below 2: 0 gives the load screen,
        // and 5 gives 5.
        Load(0).LastPlayedLevel = lastPlayed;
        LayPrescene();
        Host.Step(6.5f);
        Assert.Equal(scene, ActiveScene);
    }

    [Fact]
    public void LastSceneFadesToMenuMusicAndMovesToMainMenu()
    {
        // In Final, the prescene is expected to end with the background music faded out, stopped
        // at volume 0, the menu music playing at volume 1, and the main menu loaded.
        var audio = Load(21).AudioManager;
        audio.BackgroundSource.Play();
        LayPrescene();
        Host.Step(8.5f);
        Assert.Equal(1, ActiveScene);
        Assert.False(audio.BackgroundSource.isPlaying);
        Assert.Equal(0f, audio.BackgroundSource.volume);
        Assert.True(audio.MenuSource.isPlaying);
        Assert.Equal(1f, audio.MenuSource.volume);
    }
}

public class LoadScreenTests : World
{
    private static LoadScreenController LayLoadScreen(int levelToLoad)
    {
        // LevelToLoad picks both the story, that of level LevelToLoad - 2 (5 gives level 3), and
        // the scene that follows. 21 gives the end of the story, and 2 leads to the main menu.
        Load(2).LevelToLoad = levelToLoad;
        var screen = New("LoadScreen");
        screen.AddComponent<AudioSource>();
        var controller = screen.AddComponent<LoadScreenController>();
        controller.image = New("Newspaper", screen);
        controller.image.AddComponent<Animator>();
        controller.storyText = New("Story", screen);
        controller.storyText.AddComponent<Text>();
        screen.SetActive(true);
        return controller;
    }

    [Theory]
    [InlineData(5, "The story of level 3.", 5)]
    [InlineData(21, "The end of the story.", 21)]
    [InlineData(2, "The story of level 0.", 1)]
    public void ShowsTheStoryOfLevelToLoadAndATapLoadsIt(int levelToLoad, string story, int scene)
    {
        var screen = LayLoadScreen(levelToLoad);
        Assert.Equal(story, screen.storyText.GetComponent<Text>().text);
        // 5.05 s clears the five-second lock. The tap hides the newspaper and plays the click, and
        // 1.2 s later the scene has loaded.
        Host.Step(5.05f);
        Host.Tap();
        Assert.Equal("hideNewspaper", screen.image.GetComponent<Animator>().trigger);
        Assert.True(screen.GetComponent<AudioSource>().isPlaying);
        Host.Step(1.2f);
        Assert.Equal(scene, ActiveScene);
    }

    [Fact]
    public void TapBeforeFiveSecondsIsIgnoredAndTwentySecondsGoOnAlone()
    {
        // A tap at 4.5 s changes nothing. With no further tap, the screen moves on alone between
        // 5.75 and 21.25 s.
        LayLoadScreen(5);
        Host.Step(4.5f);
        Host.Tap();
        Host.Step(1.2f);
        Assert.Equal(2, ActiveScene);
        Host.Step(15.5f);
        Assert.Equal(5, ActiveScene);
    }
}
