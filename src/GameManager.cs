/*
 * Activates the selected mission object, and in Update reacts once to the static GameOver flag by
 * disabling steering, showing the failure panel and scheduling an interstitial ad. NextMission
 * shows an ad, advances the mission index, clears the completion flag and reloads the current
 * scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

    public static bool GameOver = false;
    public GameObject[] Missions;
    public GameObject MissionFailed;
    public GameObject LoadImage;
    /// <summary>
    /// Per-instance guard, so the failure handling in Update runs at most once per loaded
    /// GameManager even though GameOver stays true.
    /// </summary>
    private bool once;

	void Start () {
        // Indexes Missions directly, so missionNo must lie between 0 and Missions.Length - 1 or
        // this throws.
        Missions[MissionSelection.missionNo].gameObject.SetActive(true);
	}
    void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }
	void Update () {

        if (GameOver && !once)
        {
            // Invoke calls ShowInterstitial by its string name after 0.5 seconds, so renaming that
            // method would make this call fail without a compile error.
            Invoke("ShowInterstitial", 0.5f);
            RCCCarCamera.carScript.steeringWheelControl = false;
            once = true;
            MissionFailed.gameObject.SetActive(true);
        }
	}

    public void NextMission()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        RCCCarCamera.carScript.steeringWheelControl = false;
        LoadImage.gameObject.SetActive(true);
        MissionCompletion.MissionDoneCheck = false;
        // The last mission is replayed, as missionNo must stay below Missions.Length.
        if (MissionSelection.missionNo < Missions.Length - 1)
        {
            MissionSelection.missionNo++;
        }
        Application.LoadLevel(Application.loadedLevel);
    }
    public void ShowInterstitial()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
}
