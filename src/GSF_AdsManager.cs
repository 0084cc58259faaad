using UnityEngine;

public class GSF_AdsManager
{
    public static void ShowAdvertisement(int sequenceID, string SceneName)
    {
        // Ad requests are dropped entirely once the player has bought ad removal.
        if (!SaveData.Instance.RemoveAds)
        {
            Debug.Log("Show Ad Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
          
        }
       
    }

    public static void ShowBanner()
    {
        if (!SaveData.Instance.RemoveAds)
        {
            Debug.Log("Show Banner Called ---------->");
            ConsoliAds.Instance.ShowBanner(0);
        }
    }
    /// <summary>
    /// Hiding is not gated on RemoveAds, so a banner shown before the purchase can still be hidden.
    /// </summary>
    public static void HideBanner()
    {
        Debug.Log("Hide Banner Called ---------->");
        ConsoliAds.Instance.HideBanner();

        ConsoliAds.Instance.HideBanner();
    }
    /// <summary>
    /// Applies a paid remove-ads: the flag and the pref that the game reads, saved, and the banner hidden.
    /// </summary>
    public static void RemoveAdvertisements()
    {
        SaveData.Instance.RemoveAds = true;
        PlayerPrefs.SetInt("RemoveAds", 1);
        GSF_SaveLoad.SaveProgress();
        HideBanner();
    }
}
