/*
 * Places this object at one corner of the main camera's orthographic view once, at start, choosing
 * the corner from the inspector field.
 */
using UnityEngine;

public class SnapToCorner : MonoBehaviour {
    public enum AlignCorner { top_left , top_right ,bottom_left , bottom_right }
    public AlignCorner aligh ;
    void Start () {
        float halfHeight = Camera.main.orthographicSize ;
        // Half width follows from the screen aspect ratio, e.g. orthographic size 5 on a 1920x1080
        // screen gives 5 / 1080 * 1920 ≈ 8.89.
        float halfWidth = halfHeight/ Screen.height * Screen.width ;

        if ( aligh == AlignCorner.top_left ) {
            transform.localPosition = new Vector3 ( -halfWidth , halfHeight , 0  ) ;
        } else if ( aligh == AlignCorner.top_right ) {
            transform.localPosition = new Vector3 ( halfWidth , halfHeight , 0  ) ;
        } else if ( aligh == AlignCorner.bottom_left ) {
            transform.localPosition = new Vector3 ( -halfWidth , -halfHeight , 0  ) ;
        } else {
            transform.localPosition = new Vector3 ( halfWidth , -halfHeight , 0  ) ;
        }
    }

    
    void Update () {
    }
}
