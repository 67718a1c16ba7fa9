using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreenBase.ScreenType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens the example's scenes afresh, with no saved prefs, and reads what the game prints.
public class GameTests {
    readonly StringWriter output = new();
    static UIController UI => UIController.instance;
    static SoundsController Sounds => SoundsController.instance;
    static BubbleManager Game => UI.gameConroller;
    static ScreenBase.ScreenType Shown => UI.allScreens.Single(s => s.gameObject.activeSelf).screenType;
    static bool PopupShown => UI.allPopups.Any(p => p.gameObject.activeSelf);

    public GameTests() {
        Console.SetOut(output);
        File.Delete(PlayerPrefs.path);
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
        Engine.Run(1.96f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(Engine.frameTime);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void StartShowsTheMainMenuWithMenuMusicAndAnInterstitial() {
        Open(1);
        Assert.Contains("Start", output.ToString());
        Assert.Contains("interstitial shown", output.ToString());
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
        Engine.Run(0.08f);
        Assert.True(Game.isPlaying);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt() {
        Open(1);
        Scenes.Press("OnPause");
        Assert.True(PopupShown && Game.isPaused && Sounds.pause.isPlaying);
        Assert.Equal(0, Time.timeScale);
        Sounds.pause.Stop();
        Scenes.Press("OnResumeGame");
        Assert.False(PopupShown);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Sounds.gameplay.isPlaying && Sounds.pause.isPlaying && Game.isPaused);
        Engine.Run(0.08f);
        Assert.False(Game.isPaused);
    }

    [Fact]
    public void PopupsReplayGameOverMenuFromPauseAndNextLevel() {
        Open(1);
        UI.OnShowGameOverPopup(PopupBase.PopupType.PAUSE);
        Assert.True(PopupShown && Time.timeScale == 0);
        UI.ClosePopup(PopupBase.PopupType.PAUSE);
        Assert.False(PopupShown);
        UI.OnShowGameOverPopup(PopupBase.PopupType.PAUSE);
        Scenes.Press("OnReplay");
        Assert.True(!PopupShown && Time.timeScale == 1 && Game.isPlaying && Sounds.gameplay.isPlaying);
        UI.OnGameOver();
        Assert.True(Shown == GAME_OVER && Sounds.menu.isPlaying && !Sounds.gameplay.isPlaying);
        Scenes.Press("OnPause");
        Scenes.Press("OnBackToMenuFromPause");
        Assert.True(Shown == MAIN_MENU && !PopupShown && Time.timeScale == 1 && !Game.isPlaying);
        UI.ShowPopup(PopupBase.PopupType.PAUSE);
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
        Engine.Frame(KeyCode.Escape);
        Assert.DoesNotContain("Application.Quit", output.ToString());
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
        Open(1);
        Assert.Equal((0f, 0f), (Sounds.menu.volume, Sounds.gameplay.volume));
        Scenes.Press("OnMuteMain");
        Assert.Equal((0.6f, 0.8f), (Sounds.menu.volume, Sounds.gameplay.volume));
    }

    [Fact]
    public void RateUsAndNoAdsOpenTheirStorePages() {
        Open(1);
        Scenes.Press("OnRateUs");
        Scenes.Press("OnPurchuseNoAds");
        Assert.Contains("OpenURL market://details?id=com.solberex.kidspiano" + Environment.NewLine, output.ToString());
        Assert.Contains("OpenURL market://details?id=com.solberex.kidspianopremium", output.ToString());
    }

    [Fact]
    public void PlayNewPlaysARandomClipOfTheSoundChanger() {
        Open(1);
        AudioClip[] clips = Sounds.click.gameObject.GetComponent<SoundChanger>().clips;
        AudioClip[] played = Enumerable.Range(0, 30).Select(_ => {
            Sounds.PlayNew(Sounds.click.gameObject);
            return Sounds.click.clip;
        }).Distinct().ToArray();
        Assert.True(Sounds.click.isPlaying && played.Length > 1);
        Assert.All(played, clip => Assert.Contains(clip, clips));
    }
}
