/*
 * Gives the attached audio source a random clip from the array on OnChange.
 */
using UnityEngine;

public class SoundChanger : MonoBehaviour {
    public AudioClip[] clips ;

    int curClipIndex ;

	void OnChange () {
        curClipIndex ++ ;
        audio.clip = clips [ Random.Range( 0 , clips.Length ) ] ;
    }

	
	
	void Update () {
	    
	}
}
