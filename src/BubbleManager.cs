/*
 * Tracks the game's run state in two flags: StartGame and StopGame set both, and Pause and Resume
 * change only isPaused.
 */
using UnityEngine;

public class BubbleManager : MonoBehaviour {

    public bool isPlaying , isPaused ;

    public void StartGame () {
        isPlaying = true ;
        isPaused = false ;
    }

    public void StopGame () {
        isPlaying = false ;
        isPaused = false ;
    }

    public void Pause () {
        isPaused = true ;
    }

    public void Resume () {
        isPaused = false ;
    }
}
