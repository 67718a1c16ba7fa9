/*
 * Drives screen and popup flow through a static instance: each handler shows a screen or popup,
 * sets Time.timeScale, starts, stops, pauses or resumes the BubbleManager, and switches music
 * through SoundsController. Screens are exclusive, while popups only close together when NONE is
 * requested. Handlers that freeze time with timeScale 0 are paired with ones that set it back to 1
 * before resuming play.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

    public static UIController instance;

    public BubbleManager gameConroller;

    public ScreenBase [] allScreens;
    public PopupBase [] allPopups ;

    [HideInInspector]
    public ScreenBase.ScreenType curScreen;
    public int curlevel;

    void Awake () {
        instance = this;
    }

	void Start () {
        print ( "Start" ) ;
        OnShowMainMenu ();
        // NONE hides every popup, so play begins with none open.
        ShowPopup ( PopupBase.PopupType.NONE );
    }


    void Update () {
        // Escape quits only from the main menu; other screens ignore it.
        if ( Input.GetKeyDown ( KeyCode.Escape ) ) {
            if ( curScreen == ScreenBase.ScreenType.MAIN_MENU ) {
                Application.Quit () ;
            }
        }
    }

    void OnReplay () {
        ShowPopup ( PopupBase.PopupType.NONE );
        // Pause and game-over popups set timeScale to 0, so it is restored before restarting.
        Time.timeScale = 1;
        gameConroller.StartGame () ;
        SoundsController.instance.StopMain () ;
        SoundsController.instance.gameplay.Play () ;
    }

    void OnShowLeaderboards () {
    }

    void OnShowMainMenu () {
        // The ad call is skipped when no ad manager instance exists.
        if ( AdmobManager.instance ) AdmobManager.instance.ShowRequetedInterstita () ;

        gameConroller.StopGame();
        ShowScreen ( ScreenBase.ScreenType.MAIN_MENU );

        SoundsController.instance.StopMain () ;

        SoundsController.instance.menu.Play () ;
    }
    void OnBackToMenuFromPause () {
        ShowPopup ( PopupBase.PopupType.NONE );
        ShowScreen ( ScreenBase.ScreenType.MAIN_MENU );
        Time.timeScale = 1;

        gameConroller.StopGame () ;
    }
    public void OnStartGame () {
        ShowScreen ( ScreenBase.ScreenType.GAME_PLAY );

        // StartGame runs 0.1 seconds after the screen switch instead of at once.
        gameConroller.Invoke ( "StartGame", 0.1f );

        SoundsController.instance.StopMain();

        SoundsController.instance.gameplay.Play () ;
    }

    public void SetScore ( int value ) {
    }

    void OnPurchuseNoAds () {
        Application.OpenURL ( "market://details?id=com.solberex.kidspianopremium") ;
    }

    public void OnGameOver () {
        ShowScreen ( ScreenBase.ScreenType.GAME_OVER );
        SoundsController.instance.StopMain();
        SoundsController.instance.menu.Play () ;
    }

    public void OnPause () {
        ShowPopup ( PopupBase.PopupType.PAUSE );
        // Freezes scaled time, halting time-driven gameplay while the pause popup is up.
        Time.timeScale = 0;

        gameConroller.Pause();
        SoundsController.instance.pause.Play() ;
    }

    public void OnShowGameOverPopup( PopupBase.PopupType type){
        ShowPopup(type);
        Time.timeScale = 0;
    }

    public void OnResumeGame () {
        ShowPopup ( PopupBase.PopupType.NONE );
        Time.timeScale = 1;

        // timeScale is set to 1 first because Invoke delays count scaled time and would never
        // elapse at 0.
        gameConroller.Invoke ( "Resume", 0.1f );
        SoundsController.instance.gameplay.Play () ;
        SoundsController.instance.pause.Play () ;
    }
    void OnShowLeaderboadr () {
    }
    void OnRateUs(){
        Application.OpenURL("market://details?id=com.solberex.kidspiano");
    }
    void OnBuyPremium () {
    }
    void OnSoundOnOff () {
        // Toggles the global listener volume between 0 and 1, apart from the per-source volumes
        // SoundsController saves.
        AudioListener.volume = AudioListener.volume == 0 ? 1 : 0 ;
    }

    void ShowScreen ( ScreenBase.ScreenType type ) {
        foreach ( ScreenBase s in allScreens ) {
            // Every screen whose type matches is shown and all others hidden, then curScreen
            // records the request.
            if ( s.screenType == type ) {
                s.Show () ;
            } else {
                s.Hide () ;
            }
        }
        curScreen = type;
    }
    public void ShowPopup ( PopupBase. PopupType type ) {
        foreach ( PopupBase p in allPopups ) {
            // A specific type shows matching popups and leaves the rest as they are; only NONE
            // hides them, e.g. showing PAUSE over an open game-over popup keeps both visible.
            if ( p.popupType == type ) {
                p.Show();
            } else if ( type == PopupBase.PopupType.NONE ) {
                p.Hide () ;
            }
        } 
    }

    public void NextLevel () {
        instance.ShowPopup ( PopupBase.PopupType.NONE ) ;
        Time.timeScale = 1;
        if ( AdmobManager.instance ) AdmobManager.instance.ShowRequetedInterstita () ;
        // timeScale is reset to 1 above so this delayed start can fire.
        gameConroller.Invoke ( "StartGame" ,  0.1f) ;
    }

    public void ClosePopup ( PopupBase.PopupType type ) {
        foreach ( PopupBase p in allPopups ) {
            // Hides only popups of the given type, leaving others open.
            if ( p.popupType == type ) {
                p.Hide () ;
            }
        }
    }
}
