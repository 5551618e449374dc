// Stand-ins for outside assets: the car controller, and the ad network's scripts, which log and count each ask.
using UnityEngine;

public class RCC_CarControllerV3 : Behaviour
{
    public float maxEngineSoundPitch = 1;
}

public class ShowRewardedVideoScript : MonoBehaviour
{
    public static ShowRewardedVideoScript instance;
    public int asked;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedVideoButtonClicked()
    {
        Debug.Log("rewarded video asked for");
        asked++;
    }
}

public class ShowInterstitialScript : MonoBehaviour
{
    public int asked;

    public void ShowInterstitialButtonClicked()
    {
        Debug.Log("interstitial asked for");
        asked++;
    }
}
