/*
 * Holds a static JET and shows an interstitial, if loaded, from SHOW_AD.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public static int JET;

    void SHOW_AD()
    {
        AdsManagerZ.showAdSelectionId();
    }
}
