/*
 * Tags a screen with its type; Show and Hide only switch its object's active flag on or off.
 */
using UnityEngine;

public class ScreenBase : MonoBehaviour {
    public enum ScreenType { MAIN_MENU , GAME_PLAY , GAME_OVER }
    public ScreenType screenType ;

    public void Show () {
        gameObject.SetActive ( true ) ;
    }

    public void Hide () {
        gameObject.SetActive ( false ) ;
    }
}
