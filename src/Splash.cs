/*
 * Loads scene index 1 two seconds after this scene starts.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	void Start () {
        Invoke ( "LoadScene" , 2) ;
    }

    void LoadScene () {
        Application.LoadLevel ( 1 ) ;
    }
}
