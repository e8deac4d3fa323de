/*
 * Builds the fixture for tests that run the app's scripts against Host. The constructor resets
 * Host and registers the build scene list. The static helpers then create objects, load a scene
 * and lay the app controller, the button panel or the prescene overlay. Host and SceneManager are
 * used statically, so the assembly attribute runs the tests one at a time.
 */
using System.Linq;
using hdoplatform.domain;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared world of 22 scenes and lays what its scripts need, as a scene would.
public abstract class World
{
    protected World()
    {
        Host.Reset();
        // Index 1 is named MainMenu and every other index is Scene plus its number, so index 5 is
        // Scene5.
        SceneManager.scenesInBuild.AddRange(Enumerable.Range(0, 22).Select(i => i == 1 ? "MainMenu" : "Scene" + i));
    }

    protected static int ActiveScene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    protected static GameObject New(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        // Root objects start inactive, so callers can set fields before their one SetActive(true)
        // call; child objects start active.
        gameObject.SetActive(parent != null);
        return gameObject;
    }

    // Loads the scene, then lays the AppController with its sound, event system, language and dialog.
    protected static AppController Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step(0.05f);
        var app = New("AppController");
        var controller = app.AddComponent<AppController>();
        app.AddComponent<EventSystem>();
        app.AddComponent<LanguageController>();
        controller.AudioManager = app.AddComponent<AudioManager>();
        controller.AudioManager.BackgroundSource = app.AddComponent<AudioSource>();
        controller.AudioManager.MenuSource = app.AddComponent<AudioSource>();
        controller.dialogPanel = New("Dialog", app);
        controller.dialogTitleText = controller.dialogPanel.AddComponent<Text>();
        controller.dialogMessageText = controller.dialogPanel.AddComponent<Text>();
        // The panel is hidden after its two Text components are added, so the dialog starts closed
        // when the app is activated next.
        controller.dialogPanel.SetActive(false);
        app.SetActive(true);
        return controller;
    }

    protected static GameButtonsPanel LayButtons(int countScope = 0, int countHint = 0)
    {
        var panel = New("GameButtonsPanel");
        var buttons = panel.AddComponent<GameButtonsPanel>();
        // The timer sits two levels down, under a Hint child of the panel.
        buttons.hintTimer = New("timer", New("Hint", panel));
        buttons.countScope = countScope;
        buttons.countHint = countHint;
        panel.SetActive(true);
        return buttons;
    }

    // A prescene overlay whose one element has two keypoints, its animations started.
    protected static LoadSceneAnimationController LayPrescene()
    {
        var canvas = New("PresceneScriptCanvas");
        var controller = New("Prescene", canvas).AddComponent<LoadSceneAnimationController>();
        controller.activityIndicator = New("ActivityIndicator", controller.gameObject);
        var element = New("Element", controller.gameObject).AddComponent<LoadscreenImageAndTextManager>();
        element.keypoints = new[] { New("Keypoint1", element.gameObject), New("Keypoint2", element.gameObject) };
        canvas.SetActive(true);
        // Advances Host after the canvas goes active and before the animations start.
        Host.Step(0.05f);
        controller.StartAllAnimations();
        return controller;
    }
}
