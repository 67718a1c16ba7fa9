/*
 * Holds the shared audio sources behind a static instance, applies saved menu and gameplay volumes
 * at start, and toggles both between silence and their inspector volumes, saving the result to
 * PlayerPrefs.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour {
    public static SoundsController instance ;

    public AudioSource click , gameplay , menu , pause ;

    float playVol , manuVol ;
    void Awake () {
        instance = this ;
        // Read in Awake, before Start applies saved values, so these keep the inspector levels
        // that unmuting restores.
        playVol = gameplay.volume ;
        manuVol = menu.volume ;
    }

	// Use this for initialization
	void Start () {
        menu.volume = PlayerPrefs.GetFloat ("manuVol" , menu.volume) ;
        gameplay.volume = PlayerPrefs.GetFloat ("playVol" , gameplay.volume) ;
    }
    public void PlayNew ( GameObject target ) {
        // OnChange is sent before Play so a receiver can swap the clip first.
        target.SendMessage ( "OnChange" ) ;
        target.audio.Play () ;
    }
    
	// Update is called once per frame
	void Update () {
	
	}
    public void StopMain () {
        menu.Stop () ;
        gameplay.Stop () ;
    }
    public void OnMuteMain () {
        // Mute state is judged from the gameplay volume alone, and both sources follow it.
        menu.volume = gameplay.volume == 0f ? manuVol : 0f ;
        gameplay.volume = gameplay.volume == 0f ? playVol : 0f ;
        PlayerPrefs.SetFloat ("manuVol" , menu.volume);
        PlayerPrefs.SetFloat ("playVol" , gameplay.volume) ;
    }
}
