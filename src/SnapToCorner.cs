using UnityEngine;

public class SnapToCorner : MonoBehaviour {
    public enum AlignCorner { top_left , top_right ,bottom_left , bottom_right }
    public AlignCorner aligh ;
    void Start () {
        // Half the orthographic view height in world units; multiplying by width over height gives
        // half the view width.
        float halfHeight = Camera.main.orthographicSize ;

        if ( aligh == AlignCorner.top_left ) {
            transform.localPosition = new Vector3 ( halfHeight/ Screen.height * Screen.width , -halfHeight , 0  ) ;
        } else {
            Debug.LogWarning ("Not completed script") ;
        }
    }

    
    void Update () {
    }
}
