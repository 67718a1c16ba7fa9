// The start, in the engine's part: builds the scenes, loads scene 0 and runs typed lines (README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
bool quit = false;
// Application.Quit raises this event, so the loop below stops after the command that quits, such
// as Escape on the main menu.
Application.quitting += () => quit = true;
Application.LoadLevel(0);
// AddComponent only queues scripts, so this first frame runs Awake and Start for scene 0 before
// the first state line is printed.
Engine.Frame();
Console.WriteLine(Scenes.State());
// The state line is printed after every command; the loop ends on quit or at the end of input.
for (string line; !quit && (line = Console.ReadLine()) != null; Console.WriteLine(Scenes.State())) {
    // "wait 1.5" runs Math.Round(1.5 / 0.02) = 75 frames; the invariant culture makes the dot the
    // decimal separator.
    if (line.StartsWith("wait ")) Engine.Run(float.Parse(line[5..], CultureInfo.InvariantCulture));
    else if (line == "esc") Engine.Frame(KeyCode.Escape);
    else Scenes.Press(line.Trim());
}

public static class Scenes {
    /// <summary>
    /// LoadLevel(0) builds only the splash object and LoadLevel(1) the full game scene.
    /// </summary>
    public static void Register() => Engine.scenes = new Action[] { () => Add<Splash>("Splash"), Game };

    static void Game() {
        UIController ui = Add<UIController>("UI");
        // One screen object for each ScreenType value, named after it, in enum order.
        ui.allScreens = Enum.GetValues<ScreenBase.ScreenType>().Select(type => {
            ScreenBase screen = Add<ScreenBase>(type.ToString());
            screen.screenType = type;
            return screen;
        }).ToArray();
        ui.allPopups = new[] { Add<PopupBase>("PausePopup") };
        ui.allPopups[0].popupType = PopupBase.PopupType.PAUSE;
        ui.gameConroller = Add<BubbleManager>("BubbleManager");
        SoundsController sounds = Add<SoundsController>("Sounds");
        // The mute test expects menu 0.6 and gameplay 0.8 back after unmuting.
        sounds.click = Source("click", 1);
        sounds.gameplay = Source("gameplay", 0.8f);
        sounds.menu = Source("menu", 0.6f);
        sounds.pause = Source("pause", 1);
        sounds.click.gameObject.AddComponent<SoundChanger>().clips =
            new[] { "click1", "click2", "click3" }.Select(name => new AudioClip { name = name }).ToArray();
        Add<AdmobManager>("AdmobManager");
        Add<Camera>("Camera");
        Add<SnapToCorner>("Corner").aligh = SnapToCorner.AlignCorner.top_left;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioSource Source(string name, float volume) {
        AudioSource source = Add<AudioSource>(name);
        source.volume = volume;
        return source;
    }

    // A button press: its message to every object, its click sound, then one frame.
    public static void Press(string message) {
        Engine.objects.ForEach(o => o.SendMessage(message));
        SoundsController sounds = SoundsController.instance;
        // The stub's bool operator skips the click while no SoundsController instance is set, as
        // in scene 0.
        if (sounds) sounds.PlayNew(sounds.click.gameObject);
        Engine.Frame();
    }

    public static string State() {
        UIController ui = UIController.instance;
        SoundsController s = SoundsController.instance;
        // Without a UI controller instance, as in the splash scene, only the level index is
        // reported.
        if (!ui) return "scene " + Application.loadedLevel;
        BubbleManager game = ui.gameConroller;
        // Each playing source appears as its name and volume, for example "menu 0.6".
        var playing = new[] { s.click, s.gameplay, s.menu, s.pause }.Where(a => a.isPlaying).Select(a => a.gameObject.name + " " + a.volume);
        // A pause wins over playing, so a running game that is paused reads "paused".
        return $"scene 1 | screen {string.Join(",", ui.allScreens.Where(x => x.gameObject.activeSelf).Select(x => x.screenType))}"
            + $" | popups {string.Join(",", ui.allPopups.Where(p => p.gameObject.activeSelf).Select(p => p.popupType))}"
            + $" | playing {string.Join(", ", playing)} | timeScale {Time.timeScale} | listener {AudioListener.volume}"
            + $" | game {(game.isPaused ? "paused" : game.isPlaying ? "playing" : "stopped")}"
            + $" | corner {UnityEngine.Object.FindObjectOfType<SnapToCorner>().transform.position} | clip {s.click.clip?.name}";
    }
}
