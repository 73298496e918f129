/*
 * When the player's collider enters this trigger while the game is not over, this stops steering,
 * freezes the player's root rigidbody, shows the completion panel and records progress in
 * PlayerPrefs. The first entry also pays the coin reward and shows one ad chosen at random. It
 * also sets the static MissionDoneCheck flag, which BoxChecker reads so that a wrong box count no
 * longer ends the game. Later entries repeat the freeze, panel and progress steps but give no
 * reward and no ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class MissionCompletion : MonoBehaviour {
    public static bool MissionDoneCheck = false;
    public GameObject MissionDone;

	void Start () {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
       if (other.tag == "Player" && !GameManager.GameOver)
       {
            RCCCarCamera.carScript.steeringWheelControl = false;
            if (!MissionDoneCheck)
            {
                MissionReward();
                MissionDoneCheck = true;
                // Range with int arguments excludes the upper bound, so random is 0 or 1. A 0
                // shows the AdMob interstitial after 0.7 seconds; a 1 tries a Unity Ads video and
                // falls back to the interstitial after 1.5 seconds when none is ready.
                int random = UnityEngine.Random.Range(0, 2);
                if (random == 0)
                {
                    Invoke("ShowInterstitial", 0.7f);
                }
                else if (Advertisement.IsReady() && Advertisement.isInitialized)
                {
                    Advertisement.Show();
                    Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
                }
                else
                {
                    Invoke("ShowInterstitial", 1.5f);
                }
            }

            other.transform.root.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
           MissionDone.gameObject.SetActive(true);

            // Advances the unlock count only when this is the furthest mission reached: with
            // missionCompletedCount at 3, finishing mission 3 stores 4, while replaying mission 1
            // leaves it at 3.
            int unlockscnt = PlayerPrefs.GetInt("missionCompletedCount", 0);
            if (unlockscnt == MissionSelection.missionNo)
            {
                PlayerPrefs.SetInt("missionCompletedCount", MissionSelection.missionNo + 1);
            } 
      }
    }
    private void MissionReward()
    {
        int Coins = PlayerPrefs.GetInt("CoinsCount", 0);
        // Every listed mission pays 250 coins; a missionNo outside 0 to 9 matches no case and pays
        // nothing.
        switch (MissionSelection.missionNo)
        {
            case 0:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 1:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 2:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 3:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 4:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 5:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 6:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 7:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 8:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;
            case 9:
                Coins = Coins + 250;
                PlayerPrefs.SetInt("CoinsCount", Coins);
                break;

        }

    }
    public void ShowInterstitial()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
}
