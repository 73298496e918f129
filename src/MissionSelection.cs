using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Mission menu. Unlocks the missions the player has reached and loads the gameplay scene for the
/// one chosen.
/// </summary>
public class MissionSelection : MonoBehaviour
{
	public static int missionNo;
    public Button[] missionBtns;
    public GameObject LoadImage;
	
    /// <summary>
    /// Static, so it survives scene reloads and the opening advert appears at most once per app
    /// run.
    /// </summary>
    public static bool FirstTime = true;
	
    void Awake()
    {
		if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
		AdmobAd.Instance().LoadInterstitialAd(isTesting: true);

    }
    void Start()
    {
		if(FirstTime && Advertisement.IsReady()&& Advertisement.isInitialized)
		{
		Advertisement.Show();
		FirstTime = false;
		}
		
        int completedMissionNo = PlayerPrefs.GetInt("missionCompletedCount", 0);       
        // The bound is inclusive, so one mission past the completed count is unlocked. A count of
        // 2 enables buttons 0 to 2; once every mission is done, all buttons are enabled.
        for (int i = 0; i <= completedMissionNo && i < missionBtns.Length; i++)
        {
            missionBtns[i].interactable = true;
        }
    }
    void Update()
    {

    }
       public void SelectMission(int no)
       {
		ShowInterstitial();
        LoadImage.gameObject.SetActive(true);
		// Static, so scene 1 can read the choice after this scene unloads.
		missionNo = no;
        Application.LoadLevel(1);
       }
	    public void ShowInterstitial()
		{
		Debug.Log("Inter Called");
		AdmobAd.Instance().ShowInterstitialAd ();
		// Loads the next interstitial so that a later call has one ready.
		AdmobAd.Instance().LoadInterstitialAd (isTesting: true);
		}

}
