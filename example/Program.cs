// Plays Unity's part: lays each scene that the game's code loads, then plays it as a player would.
// Arguments, in any order: the device's language (a SystemLanguage name), offline, and the level, 4 or 7.
using System;
using System.Linq;
using hdoplatform.domain;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Build indices are 0 Intro, 1 MainMenu, 2 LoadScreen, 3 to 20 Level1 to Level18, and 21 Final. A
// level number is loaded as a build index, so level 4 is the scene named Level2 and level 7 is
// Level5.
string[] scenes = new[] { "Intro", "MainMenu", "LoadScreen" }.Concat(Enumerable.Range(1, 18).Select(i => "Level" + i)).Append("Final").ToArray();
// Any argument list without 7 gives level 4. In the promo tests, level 4 is rewarded with the
// Instant Hint and level 7 with ten preview hints.
int level = args.Contains("7") ? 7 : 4;
// Reset comes first because it clears the scene list, the scene-loaded handlers and the device
// settings that the next lines set.
Host.Reset();
SceneManager.scenesInBuild.AddRange(scenes);
// Intersect keeps the enum's order, so when several language names are passed, the one declared
// first wins (German over Japanese). With none, English is used.
Application.systemLanguage = Enum.Parse<SystemLanguage>(Enum.GetNames<SystemLanguage>().Intersect(args).FirstOrDefault() ?? "English");
if (args.Contains("offline"))
{
    Application.internetReachability = NetworkReachability.NotReachable;
}

// Marks this package as installed, so a getLaunchIntentForPackage call through AndroidJavaObject
// gives an object for it instead of null.
AndroidJavaObject.installedPackages.Add("com.zenvozo.timetrap");

LoadSceneAnimationController prescene = null;
Text story = null;
AudioSource click = null;
HintInfoManager tutorial = null;
GameButtonsPanel buttons = null;
// Runs at the start of the frame after a LoadScene call, once every root object not kept across
// loads has been destroyed, so each branch lays its scene afresh. The locals above hold what the
// later steps play against.
SceneManager.sceneLoaded += scene =>
{
    Console.WriteLine($"== Scene {scene.buildIndex} loaded: {scenes[scene.buildIndex]}");
    if (scene.buildIndex == 0)
    {
        // The app controller is laid only in the intro. Its Awake marks it kept, so it and its
        // EventSystem live on through every later scene.
        LayAppController();
        prescene = LayPrescene();
    }
    else if (scene.buildIndex == 1)
    {
        Console.WriteLine($"MainMenu: the player picks level {level}");
        // Picks the level as a player would, then goes straight to the load screen, which loads
        // LevelToLoad.
        AppController.Instance.LevelToLoad = level;
        SceneManager.LoadScene(2);
    }
    else if (scene.buildIndex == 2)
    {
        var screen = New("LoadScreen");
        click = screen.AddComponent<AudioSource>();
        var controller = screen.AddComponent<LoadScreenController>();
        controller.image = New("Newspaper", screen);
        controller.image.AddComponent<Animator>();
        controller.storyText = New("Story", screen);
        story = controller.storyText.AddComponent<Text>();
        // Switched on last: components added under an inactive root get Awake only now, when their
        // fields are already set.
        screen.SetActive(true);
    }
    else
    {
        // Every scene from index 3 up, the final one included, gets its own prescene, buttons
        // panel and tutorial panels.
        prescene = LayPrescene();
        var panel = New("GameButtonsPanel");
        buttons = panel.AddComponent<GameButtonsPanel>();
        // The hint timer sits at GameButtonsPanel/Hint/timer.
        buttons.hintTimer = New("timer", New("Hint", panel));
        panel.SetActive(true);
        var hintInfo = New("HintInfo");
        tutorial = hintInfo.AddComponent<HintInfoManager>();
        tutorial.PhotoHintInfo = TutorialPanel("PhotoHintInfo", hintInfo);
        tutorial.HintInfo = TutorialPanel("HintInfoPanel", hintInfo);
        hintInfo.SetActive(true);
    }
};

SceneManager.LoadScene(0);
// One 0.05 s frame loads the pending Intro scene, lays it through the handler and sends Start.
Host.Step(0.05f);
// The prescene tests expect the intro to move to build index 2 when no level has been played. The
// load-screen tests expect a load screen for level 2 to lead to the main menu. So the first load
// screen reaches the main menu, whose pick brings the second load screen, and that one opens the
// level with its own prescene.
PlayPrescene();
PlayLoadScreen();
PlayLoadScreen();
PlayPrescene();

// 2.1 s is 42 frames. The tutorial tests expect the photo-hint panel to open between 1.9 and 2.2 s
// after the prescene hides.
Host.Step(2.1f);
Console.WriteLine($"Photo-hint tutorial shown: {Shown(tutorial.PhotoHintInfo)}, HintInfoPanelShown = {PlayerPrefs.GetInt("HintInfoPanelShown")}, clicks on: {EventSystem.current.enabled}");
// Closes the panel with no delay. After 1.1 s it has played hidePanel and gone. The hint tutorial
// is expected between 6.9 and 7.2 s after the close, and 1.1 + 6.1 = 7.2 s.
tutorial.CloseTabHelper(tutorial.PhotoHintInfo, 0f);
Host.Step(1.1f);
Console.WriteLine($"Photo-hint tutorial shown: {Shown(tutorial.PhotoHintInfo)}, clicks on: {EventSystem.current.enabled}");
Host.Step(6.1f);
Console.WriteLine($"Hint tutorial shown: {Shown(tutorial.HintInfo)}, hint timer shown: {buttons.hintTimer.activeInHierarchy}");

var dialog = New("HintBonusPanel");
var promo = dialog.AddComponent<HintBonusPanelManager>();
promo.titleText = New("Title", dialog);
var title = promo.titleText.AddComponent<Text>();
promo.description1Text = New("Description", dialog);
var description = promo.description1Text.AddComponent<Text>();
promo.iconImage = New("Icon", dialog);
var icon = promo.iconImage.AddComponent<Image>();
// Eight icons, one per promoted game, so the printed icon name shows which game was picked.
promo.iconSprites = new[] { "CH", "JH", "HZ", "TT", "AW", "BB", "AG", "AA" }.Select(game => new Sprite { name = "icon_" + game }).ToArray();
dialog.SetActive(true);
Console.WriteLine($"Promo: {title.text} ({icon.sprite.name}): {description.text}");
promo.DownloadButton();
var app = AppController.Instance;
// openedURL stays null when nothing was opened, as when offline, where the error dialog shows
// instead.
Console.WriteLine($"Opened: {Application.openedURL ?? "nothing"}; error dialog: {(app.dialogPanel.activeInHierarchy ? app.dialogMessageText.text : "none")}");
Console.WriteLine($"Promo dialog shown: {dialog.activeInHierarchy}");
Console.WriteLine($"Rewards: FeatureFastHint = {app.hdoPlayer.FeatureFastHint}, PreviewHints = {PlayerPrefs.GetInt("PreviewHints")}");
Console.WriteLine($"PlayerPrefs: LastPlayedLevel = {app.LastPlayedLevel}, DownloadedGamesID = {PlayerPrefs.GetString("DownloadedGamesID")}");

// Children start active, so they follow their parent's state. A null parent makes a scene root.
GameObject New(string name, GameObject parent = null)
{
    var gameObject = new GameObject(name);
    gameObject.transform.SetParent(parent?.transform);
    // A scene's root is laid inactive and switched on once its fields are set.
    gameObject.SetActive(parent != null);
    return gameObject;
}

// Panels start off until the tutorial opens one. The fade script finds the Animator on the same
// object, and Shown prints the trigger it set.
GameObject TutorialPanel(string name, GameObject parent)
{
    var panel = New(name, parent);
    panel.AddComponent<PanelFadeAnimationScript>();
    panel.AddComponent<Animator>();
    panel.SetActive(false);
    return panel;
}

string Shown(GameObject panel)
{
    // trigger holds the last name passed to SetTrigger. It prints as nothing when none was set.
    return panel.activeInHierarchy + " (" + panel.GetComponent<Animator>().trigger + ")";
}

void LayAppController()
{
    var appObject = New("AppController");
    var controller = appObject.AddComponent<AppController>();
    // The EventSystem rides on the kept controller, so EventSystem.current stays set after scene
    // loads, and the clicks-on lines read its enabled flag.
    appObject.AddComponent<EventSystem>();
    appObject.AddComponent<LanguageController>();
    controller.AudioManager = appObject.AddComponent<AudioManager>();
    controller.AudioManager.BackgroundSource = New("BackgroundMusic", appObject).AddComponent<AudioSource>();
    controller.AudioManager.MenuSource = New("MenuMusic", appObject).AddComponent<AudioSource>();
    controller.dialogPanel = New("Dialog", appObject);
    controller.dialogTitleText = New("Title", controller.dialogPanel).AddComponent<Text>();
    controller.dialogMessageText = New("Message", controller.dialogPanel).AddComponent<Text>();
    // Hidden after its children are laid, so DisplayDialog's SetActive(true) is what shows it.
    controller.dialogPanel.SetActive(false);
    appObject.SetActive(true);
}

LoadSceneAnimationController LayPrescene()
{
    var canvas = New("PresceneScriptCanvas");
    var controllerObject = New("Prescene", canvas);
    var controller = controllerObject.AddComponent<LoadSceneAnimationController>();
    controller.activityIndicator = New("ActivityIndicator", controllerObject);
    controller.activityIndicator.SetActive(false);
    // Lays two managers, Pictures and Captions, each with three hidden keypoints (Picture1 to
    // Picture3, Caption1 to Caption3). Each manager registers with the controller in its own
    // Start.
    foreach (string element in new[] { "Picture", "Caption" })
    {
        var manager = New(element + "s", controllerObject).AddComponent<LoadscreenImageAndTextManager>();
        manager.keypoints = Enumerable.Range(1, 3).Select(i => New(element + i, manager.gameObject)).ToArray();
        Array.ForEach(manager.keypoints, keypoint => keypoint.SetActive(false));
    }

    canvas.SetActive(true);
    return controller;
}

void PlayPrescene()
{
    // Half a second first, so the prescene's behaviours have had Start. The tap at 0.5 s shows
    // that an early tap is ignored, which the prescene tests expect in the first two seconds.
    Host.Step(0.5f);
    prescene.StartAllAnimations();
    PrintKeypoints("Prescene starts");
    Host.Tap();
    PrintKeypoints("Tap at 0.5 s");
    Host.Step(2f);
    // Each Tap is one frame with Fire1 down. Tapping goes on until the controller reports that
    // every element has ended.
    while (!prescene.isAnimationEnded)
    {
        Host.Tap();
        PrintKeypoints("Tap");
    }

    Host.Step(0.1f);
    Console.WriteLine($"Prescene shown: {prescene.gameObject.activeInHierarchy}, clicks on: {EventSystem.current.enabled}");
}

void PrintKeypoints(string when)
{
    // Lists only the elements that registered in Start, flattened to those of their keypoints that
    // are active.
    var shown = prescene.activeElements.SelectMany(e => e.GetComponent<LoadscreenImageAndTextManager>().keypoints).Where(k => k.activeInHierarchy);
    Console.WriteLine($"{when}: {string.Join(", ", shown.Select(k => k.name))}, ended: {prescene.isAnimationEnded}");
}

void PlayLoadScreen()
{
    Console.WriteLine("Story: " + story.text);
    // The load-screen tests expect taps before 5 s to be ignored, so this waits first. The tap
    // plays the click, and 1.5 s later the next scene has loaded.
    Host.Step(5f);
    Host.Tap();
    Console.WriteLine($"Click played: {click.isPlaying}");
    Host.Step(1.5f);
}
