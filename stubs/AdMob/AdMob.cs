// Stand-in for the AdMob plug-in's banner and interstitial: no ad is shown, each keeps only whether it is up.
using UnityEngine;

public class AdMob_Banner : MonoBehaviour
{
    public bool isShown;

    public void ShowBanner()
    {
        isShown = true;
    }

    public void HideBanner()
    {
        isShown = false;
    }
}

public class AdMob_Interstitial : MonoBehaviour
{
    public bool isShown;

    public void ShowBanner()
    {
        isShown = true;
    }
}
