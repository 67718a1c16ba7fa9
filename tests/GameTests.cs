/*
 * Plays the game scenes on the stub engine and checks the shown screen, the popups, the sounds,
 * the time scale and the console output. The constructor redirects the console into a buffer,
 * deletes the prefs file, sets the time scale and listener volume to 1 and registers the scenes.
 * Open loads a level and runs one frame so that its scripts get Awake and Start; Scenes.Press
 * sends a button message and runs one more frame. Tests run one at a time because the engine, the
 * console and the prefs file are shared.
 */
#define DEBUG_LEVEL_LOG
#define DEBUG_LEVEL_WARN
#define DEBUG_LEVEL_ERROR
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static PopupBase.PopupType;
using static ScreenBase.ScreenType;
using static SnapToCorner.AlignCorner;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no saved prefs and reads what the game prints.
public class GameTests {
    readonly StringWriter output = new();
    static UIController UI => UIController.instance;
    static SoundsController Sounds => SoundsController.instance;
    static BubbleManager Game => UI.gameConroller;
    /// <summary>
    /// Single throws unless exactly one screen is active, so each use also checks that.
    /// </summary>
    static ScreenBase.ScreenType Shown => UI.allScreens.Single(s => s.gameObject.activeSelf).screenType;
    static bool PopupShown => UI.allPopups.Any(p => p.gameObject.activeSelf);

    public GameTests() {
        Console.SetOut(output);
        // The prefs file outlives tests, so without this a mute saved by one test would reach the
        // next.
        File.Delete(PlayerPrefs.path);
        // Engine state is static, so a pause in an earlier test would otherwise leave timeScale at
        // 0.
        Time.timeScale = AudioListener.volume = 1;
        Scenes.Register();
    }

    static void Open(int scene) {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    [Fact]
    public void SplashLoadsTheGameSceneTwoSecondsAfterStart() {
        Open(0);
        // Counting Open's frame, 1.96 s gives 99 frames, which is 1.98 s of engine time and still
        // short of two seconds; the next frame is the 100th.
        Engine.Run(1.96f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.02f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void StartShowsTheMainMenuWithMenuMusicAndAnInterstitial() {
        Open(1);
        Assert.Matches("^Start\nAdmobManager: interstitial shown\n$", output.ToString());
        Assert.Equal(MAIN_MENU, Shown);
        Assert.False(PopupShown || Game.isPlaying || Sounds.gameplay.isPlaying);
        Assert.True(Sounds.menu.isPlaying);
    }

    [Fact]
    public void StartGameSwitchesMusicAndStartsTheGameATenthLater() {
        Open(1);
        Scenes.Press("OnStartGame");
        Assert.Equal(GAME_PLAY, Shown);
        Assert.False(Sounds.menu.isPlaying || Game.isPlaying);
        Assert.True(Sounds.gameplay.isPlaying);
        // The press frame plus these 4 frames make 5 × 0.02 = 0.1 s.
        Engine.Run(0.08f);
        Assert.True(Game.isPlaying);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt() {
        Open(1);
        Scenes.Press("OnPause");
        Assert.True(PopupShown && Time.timeScale == 0 && Game.isPaused && Sounds.pause.isPlaying);
        // The sound is stopped here so that the isPlaying check after OnResumeGame shows that
        // resume starts it again.
        Sounds.pause.Stop();
        Scenes.Press("OnResumeGame");
        // isPaused is still true right after resume; it clears only after the later frames.
        Assert.True(!PopupShown && Time.timeScale == 1 && Game.isPaused && Sounds.gameplay.isPlaying && Sounds.pause.isPlaying);
        Engine.Run(0.08f);
        Assert.False(Game.isPaused);
    }

    [Fact]
    public void PopupsReplayGameOverMenuFromPauseAndNextLevel() {
        Open(1);
        UI.OnShowGameOverPopup(PAUSE);
        Assert.True(PopupShown && Time.timeScale == 0);
        UI.ClosePopup(PAUSE);
        Assert.False(PopupShown);
        UI.OnShowGameOverPopup(PAUSE);
        Scenes.Press("OnReplay");
        Assert.True(!PopupShown && Time.timeScale == 1 && Game.isPlaying && Sounds.gameplay.isPlaying);
        UI.OnGameOver();
        Assert.True(Shown == GAME_OVER && Sounds.menu.isPlaying && !Sounds.gameplay.isPlaying);
        Scenes.Press("OnPause");
        Scenes.Press("OnBackToMenuFromPause");
        Assert.True(Shown == MAIN_MENU && !PopupShown && Time.timeScale == 1 && !Game.isPlaying);
        UI.OnShowGameOverPopup(PAUSE);
        // The buffer is cleared so that only what NextLevel prints is checked.
        output.GetStringBuilder().Clear();
        UI.NextLevel();
        Assert.False(PopupShown || Game.isPlaying);
        Assert.Contains("interstitial shown", output.ToString());
        Engine.Run(0.1f);
        Assert.True(Game.isPlaying);
    }

    [Fact]
    public void EscapeQuitsOnlyFromTheMainMenu() {
        Open(1);
        Scenes.Press("OnStartGame");
        // The key counts only for this frame; Engine.Frame clears it at the end.
        Engine.Frame(KeyCode.Escape);
        Assert.DoesNotContain("Quit", output.ToString());
        Scenes.Press("OnShowMainMenu");
        Engine.Frame(KeyCode.Escape);
        Assert.Contains("Application.Quit", output.ToString());
    }

    [Fact]
    public void SoundOnOffTogglesTheListener() {
        Open(1);
        Scenes.Press("OnSoundOnOff");
        Assert.Equal(0, AudioListener.volume);
        Scenes.Press("OnSoundOnOff");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void MutedMusicStaysMutedAfterARestartAndUnmutesToTheSceneVolumes() {
        Open(1);
        Scenes.Press("OnMuteMain");
        // Reopening rebuilds the scene, so the mute can only come back from the prefs file.
        Open(1);
        Assert.Equal((0f, 0f), (Sounds.menu.volume, Sounds.gameplay.volume));
        Scenes.Press("OnMuteMain");
        // The unmuted volumes are the ones Scenes.Source gives the menu and gameplay sources.
        Assert.Equal((0.6f, 0.8f), (Sounds.menu.volume, Sounds.gameplay.volume));
    }

    [Fact]
    public void RateUsAndNoAdsOpenTheirStorePages() {
        Open(1);
        Scenes.Press("OnRateUs");
        Scenes.Press("OnPurchuseNoAds");
        // Each store page is one printed line: the first ends in kidspiano and the last in
        // kidspianopremium.
        Assert.Matches("kidspiano\n.*kidspianopremium\n$", output.ToString());
    }

    [Fact]
    public void PlayNewPlaysARandomClipOfTheSoundChanger() {
        Open(1);
        AudioClip[] clips = Sounds.click.gameObject.GetComponent<SoundChanger>().clips;
        AudioClip[] played = Enumerable.Range(0, 30).Select(_ => {
            Sounds.PlayNew(Sounds.click.gameObject);
            return Sounds.click.clip;
        }).Distinct().ToArray();
        Assert.True(Sounds.click.isPlaying && played.Length > 1 && played.All(clips.Contains));
    }

    /// <summary>
    /// Half the height is orthographicSize 5, and half the width is 5 × 800 / 480 ≈ 8.33, both
    /// taken from the stub camera and screen.
    /// </summary>
    [Theory]
    [InlineData(top_left, "(-8.33, 5.00, 0.00)")]
    [InlineData(top_right, "(8.33, 5.00, 0.00)")]
    [InlineData(bottom_left, "(-8.33, -5.00, 0.00)")]
    [InlineData(bottom_right, "(8.33, -5.00, 0.00)")]
    public void SnapToCornerPlacesItsObjectAtThatCornerOfTheView(SnapToCorner.AlignCorner corner, string position) {
        // The level is loaded without a frame, so the corner is set before the script's first
        // frame runs.
        Application.LoadLevel(1);
        SnapToCorner snap = UnityEngine.Object.FindObjectOfType<SnapToCorner>();
        snap.aligh = corner;
        Engine.Frame();
        Assert.Equal(position, snap.transform.position.ToString());
    }

    [Fact]
    public void DebugLoggerFormatsStringsAndBreaksOnlyOnTheOneArgumentAssert() {
        DebugLogger.log("log {0}", 1);
        DebugLogger.log(2);
        DebugLogger.warn("warn {0}", 3);
        DebugLogger.warn(4);
        DebugLogger.error("error {0}", 5);
        DebugLogger.error(6);
        // assert(true) prints nothing; a failed assert without a message still prints the trailing
        // space, and only that call adds Debug.Break.
        DebugLogger.assert(true);
        DebugLogger.assert(false, "message");
        DebugLogger.assert(false);
        Assert.Equal("log 1\n2\nWarning: warn 3\nWarning: 4\nError: error 5\nError: 6\nError: assert failed! message\n"
            + "Error: assert failed! \nDebug.Break\n", output.ToString());
    }

    [Fact]
    public void ExtensionMethodsSetXAndMoveBy() {
        Transform transform = new GameObject("Moved").transform;
        transform.position = new Vector3(1, 2, 3);
        // Starting from (1, 2, 3), SetX gives (5, 2, 3), and the moves then give (6, 3, 4), (7, 5,
        // 7) and, with z unchanged, (8, 6, 7).
        transform.SetX(5);
        transform.MoveBy(1, 1, 1);
        transform.MoveBy(new Vector3(1, 2, 3));
        transform.MoveBy(new Vector2 { x = 1, y = 1 });
        Assert.Equal("(8.00, 6.00, 7.00)", transform.position.ToString());
    }
}
