/*
 * Tags a popup with its type; Show and Hide only toggle its object's active flag.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour {
    public enum PopupType { NONE , PAUSE }
    public PopupType popupType ;

    public void Show () {
        gameObject.SetActive ( true ) ;
    }

    public void Hide () {
        gameObject.SetActive ( false ) ;
    }
}
