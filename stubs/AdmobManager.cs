// Stand-in for the ad plug-in: no ad network here, it only says when an interstitial would show.
using UnityEngine;

public class AdmobManager : MonoBehaviour {
    public static AdmobManager instance;

    void Awake() {
        instance = this;
    }

    public void ShowRequetedInterstita() {
        Debug.Log("AdmobManager: interstitial shown");
    }
}
