/*
 * Runs the vehicle showroom: one vehicle from Vehicles is shown and spun at a time, and its owned
 * state and price drive the Buy, Play and price widgets every frame. Coins are spent on purchases
 * or earned by watching a rewarded Unity ad. Ownership is kept in PlayerPrefs under the keys in
 * BoughtVehicles, indexed by vehicleNumber, and Start marks vehicle 0 as owned. Coins live under
 * "CoinsCount" and are reread every frame, so changes from purchases or ad rewards appear at once.
 * Selecting a vehicle saves its index and loads scene 2.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    public GameObject[] Vehicles;
    public GameObject PlayButton;
    public GameObject BuyButton;
    public GameObject NextButton;
    public GameObject PreviousButton;
    public GameObject pricePanel;
    public GameObject NotEnoughCoins;
    public GameObject FreeCoinsBtn;
    /// <summary>
    /// Index of the shown vehicle; it indexes both Vehicles and BoughtVehicles, so it must stay
    /// below both lengths.
    /// </summary>
    int vehicleNumber = 0;
    /// <summary>
    /// Set by Update from vehicleNumber; BuyVehicle reads it, so it relies on Update having run for
    /// the current vehicle.
    /// </summary>
    int VehiclePrice;
    int TotalCoins;
    public Text PriceVeh;
    public Text TotalCoinsText;
	public GameObject LoadImage;
    /// <summary>
    /// PlayerPrefs keys for ownership; a stored 1 under a key means the vehicle at that index is
    /// owned.
    /// </summary>
    private string[] BoughtVehicles = { "1", "2", "3", "4", "5" };
    bool ShowAds;
    float Speed = 10f;

    void Start()
    {
		 if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
        TotalCoins = PlayerPrefs.GetInt("CoinsCount", 0);
        // Marks the first vehicle as owned so it can be played without buying.
        PlayerPrefs.SetInt(BoughtVehicles[0], 1);
    }
    void Awake()
    {
		 if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
    }

    void Update()
    {
        if (Advertisement.isInitialized && Advertisement.IsReady())
        {
            Debug.Log("Ads Ready");
            // ShowAds keeps the free-coins button from being reactivated every frame while ads
            // stay ready, and it resets when ads stop being ready.
            if (!ShowAds)
            {
                FreeCoinsBtn.gameObject.SetActive(true);
                ShowAds = true;
            }
        }
        else
        {
            ShowAds = false;
            FreeCoinsBtn.gameObject.SetActive(false);
        }
        TotalCoins = PlayerPrefs.GetInt("CoinsCount", 0);
        TotalCoinsText.text = "$ " + TotalCoins;
        // Spins only the current vehicle, at Speed degrees per second around the vertical axis.
        Vehicles[vehicleNumber].transform.Rotate(Vector3.up * (Speed * Time.deltaTime));

        if (PlayerPrefs.GetInt(BoughtVehicles[vehicleNumber], 0) == 1)
        {
            BuyButton.gameObject.SetActive(false);
            PlayButton.gameObject.SetActive(true);
            pricePanel.gameObject.SetActive(false);
        }
        else
        {
            BuyButton.gameObject.SetActive(true);
            PlayButton.gameObject.SetActive(false);
            pricePanel.gameObject.SetActive(true);
        }

        // Prices by index: 1 costs 500, 2 costs 1000, 3 costs 2000 and 4 costs 3000; vehicle 0 has
        // no price, so VehiclePrice keeps its last value.
        if (vehicleNumber == 1)
        {
            VehiclePrice = 500;
            PriceVeh.text = "$ " + VehiclePrice;
        }
        if (vehicleNumber == 2)
        {
            VehiclePrice = 1000;
            PriceVeh.text = "$ " + VehiclePrice;
        }
        if (vehicleNumber == 3)
        {
            VehiclePrice = 2000;
            PriceVeh.text = "$ " + VehiclePrice;
        }
        if (vehicleNumber == 4)
        {
            VehiclePrice = 3000;
            PriceVeh.text = "$ " + VehiclePrice;
        }
    }

    public void NextVehicle()
    {
        // Wraps from the last vehicle to the first; with 5 vehicles, at index 4 this shows 0 and
        // hides 4. It assumes only the current vehicle is active.
        if (vehicleNumber == Vehicles.Length - 1)
        {
            vehicleNumber = 0;
            Vehicles[vehicleNumber].gameObject.SetActive(true);
            Vehicles[Vehicles.Length - 1].gameObject.SetActive(false);
        }
        else
        {
            vehicleNumber = vehicleNumber + 1;
            Vehicles[vehicleNumber].gameObject.SetActive(true);
            Vehicles[vehicleNumber - 1].gameObject.SetActive(false);
        }
    }

    public void PreviousVehicle()
    {
        // Mirrors NextVehicle: at index 0 it wraps to the last vehicle, otherwise it steps back
        // one and hides the vehicle it left.
        if (vehicleNumber == 0)
        {
            vehicleNumber = Vehicles.Length - 1;
            Vehicles[vehicleNumber].gameObject.SetActive(true);
            Vehicles[0].gameObject.SetActive(false);
        }
        else
        {
            vehicleNumber = vehicleNumber - 1;
            Vehicles[vehicleNumber].gameObject.SetActive(true);
            Vehicles[vehicleNumber + 1].gameObject.SetActive(false);
        }
    }

    public void BuyVehicle()
    {

        // Each index branch works the same way: with 800 coins, buying vehicle 1 at 500 leaves
        // 300, which is saved along with ownership. With too few coins, the not-enough-coins panel
        // appears only when a Unity ad is ready to earn more. Index 0 matches no branch.
        if (vehicleNumber == 1)
        {
            if (TotalCoins >= VehiclePrice)
            {
                BuyButton.gameObject.SetActive(false);
                PlayButton.gameObject.SetActive(true);
                TotalCoins = TotalCoins - VehiclePrice;
                PlayerPrefs.SetInt(BoughtVehicles[vehicleNumber], 1);
                PlayerPrefs.SetInt("CoinsCount", TotalCoins);
            }
            else
            {
                if (Advertisement.isInitialized && Advertisement.IsReady())
                {
                    NotEnoughCoins.gameObject.SetActive(true);
                }
            }
        }
        if (vehicleNumber == 2)
        {
            if (TotalCoins >= VehiclePrice)
            {
                BuyButton.gameObject.SetActive(false);
                PlayButton.gameObject.SetActive(true);
                TotalCoins = TotalCoins - VehiclePrice;
                PlayerPrefs.SetInt(BoughtVehicles[vehicleNumber], 1);
                PlayerPrefs.SetInt("CoinsCount", TotalCoins);
            }
            else
            {
                if (Advertisement.isInitialized && Advertisement.IsReady())
                {
                    NotEnoughCoins.gameObject.SetActive(true);
                }
            }
        }
        if (vehicleNumber == 3)
        {
            if (TotalCoins >= VehiclePrice)
            {
                BuyButton.gameObject.SetActive(false);
                PlayButton.gameObject.SetActive(true);
                TotalCoins = TotalCoins - VehiclePrice;
                PlayerPrefs.SetInt(BoughtVehicles[vehicleNumber], 1);
                PlayerPrefs.SetInt("CoinsCount", TotalCoins);
            }
            else
            {
                if (Advertisement.isInitialized && Advertisement.IsReady())
                {
                    NotEnoughCoins.gameObject.SetActive(true);
                }
            }
        }
        if (vehicleNumber == 4)
        {
            if (TotalCoins >= VehiclePrice)
            {
                BuyButton.gameObject.SetActive(false);
                PlayButton.gameObject.SetActive(true);
                TotalCoins = TotalCoins - VehiclePrice;
                PlayerPrefs.SetInt(BoughtVehicles[vehicleNumber], 1);
                PlayerPrefs.SetInt("CoinsCount", TotalCoins);
            }
            else
            {
                if (Advertisement.isInitialized && Advertisement.IsReady())
                {
                    NotEnoughCoins.gameObject.SetActive(true);
                }
            }
        }
    }

    public void SelectVehicle()
    {
		ShowInterstitial();
		LoadImage.gameObject.SetActive(true);
        // Stores the shown index under "SelectedVehicle" so it persists past the scene load.
        PlayerPrefs.SetInt("SelectedVehicle", vehicleNumber);
        Application.LoadLevel(2);
    }
    public void MainMenu()
    {
        LoadImage.gameObject.SetActive(true);
        Application.LoadLevel(0);
    }


    public void ShowUnityAd(string zone = "rewardedVideo")
    {

        // The result callback is how the reward is paid: AdCallbackHandler runs when the ad
        // closes.
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;

        // Nothing happens if the zone's ad isn't ready, so no reward is paid without a shown ad.
        if (Advertisement.IsReady(zone)&& Advertisement.isInitialized)
        {
            Advertisement.Show(zone, options);
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
    }
    
    void AdCallbackHandler(ShowResult optionsResult)
    {
        switch (optionsResult)
        {
            case ShowResult.Finished:

                // Adds 150 to the stored coins; for example, 320 becomes 470, which the next
                // Update shows in TotalCoinsText.
                Debug.Log("Ad Finished. Rewarding player...");
                int earnedCoins = PlayerPrefs.GetInt("CoinsCount", 0);
                earnedCoins = earnedCoins + 150;
                PlayerPrefs.SetInt("CoinsCount", 0);
                PlayerPrefs.SetInt("CoinsCount", earnedCoins);
                break;

            // Skipped or failed ads only log a message and grant nothing.
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;

            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
	public void ShowInterstitial()
		{
		
		// Shows the current interstitial, then loads another for the next call.
		AdmobAd.Instance().ShowInterstitialAd ();
		AdmobAd.Instance().LoadInterstitialAd (isTesting: true);
		}

}
