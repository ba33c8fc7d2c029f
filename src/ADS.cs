/*
 * Shows a full-screen Unity ad on every third call to getADS, if the ads service reports one is
 * ready. Ads are initialized once at Start, and only on supported platforms.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;
public class ADS : MonoBehaviour {


    public static ADS main
    {
        get;
        private set;
    }
    public static int countGame = 2;

    void Awake()
    {
        main = this;
    }
    
    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID");
        }
        else
        {
            Debug.Log("Plarform is not supported");
        }
    }

    public void getADS()
    {
        countGame += 1;
        
        // countGame starts at 2, so the first call raises it to 3 and can show an ad. Later ads
        // can come at 6, 9 and so on.
        if (Advertisement.IsReady()&& countGame % 3 == 0)
        {
            Debug.Log("getADS");
            Advertisement.Show();
        }
    
    }



}
