/*
 * Drives the menu and in-game UI buttons: it restores the saved mute and control-scheme choices
 * when scene 0 starts, cycles and saves them when toggled, and handles pause, resume, restart and
 * return to the menu. Before a scene change it resets the static GameManager.GameOver and
 * MissionCompletion.MissionDoneCheck flags and Time.timeScale, because these outlive the scene
 * load and Pause leaves time frozen at 0. Several actions show an AdMob interstitial and then
 * queue the next one.
 */
using UnityEngine;

public class UiFunctions : MonoBehaviour
{

    public GameObject soundOnImage, soundOffImage;
    public GameObject Buttons, Steering, Touch;
    public GameObject LoadImage;
	public GameObject QuitPanel;
    void Start()
    {

        // Only scene 0 has the sound and control widgets to restore, so other scenes skip this.
        if (Application.loadedLevel == 0)
        {
            // "music" stores 0 for sound on and 1 for muted; any other value matches neither
            // branch and leaves the volume and images as they are.
            int muted = PlayerPrefs.GetInt("music", 0);

            if (muted == 0)
            {
                soundOnImage.gameObject.SetActive(true);
                soundOffImage.gameObject.SetActive(false);
                AudioListener.volume = 1;
            }
            if (muted == 1)
            {
                soundOnImage.gameObject.SetActive(false);
                soundOffImage.gameObject.SetActive(true);
                AudioListener.volume = 0;
            }

            int steering = PlayerPrefs.GetInt("steering", 0);

            // "steering" picks which control group is shown: 0 buttons, 1 wheel, 2 touch; any
            // other value matches no case and changes nothing.
            switch (steering)
            {
                case 0:
                    Steering.gameObject.SetActive(false);
                    Buttons.gameObject.SetActive(true);
                    Touch.gameObject.SetActive(false);
                    break;
                case 1:
                    Steering.gameObject.SetActive(true);
                    Buttons.gameObject.SetActive(false);
                    Touch.gameObject.SetActive(false);
                    break;
                case 2:
                    Steering.gameObject.SetActive(false);
                    Buttons.gameObject.SetActive(false);
                    Touch.gameObject.SetActive(true);
                    break;
            }
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevel == 0)
            {
				// In scene 0 Escape only opens the quit panel; Quit is what closes the app.
				QuitPanel.gameObject.SetActive(true);
            }
            else
            {
                // Any scene other than 0 goes straight back to the main menu, with the same resets
                // as Home.
                GameManager.GameOver = false;
                MissionCompletion.MissionDoneCheck = false;
                Time.timeScale = 1;
                Application.LoadLevel(0);
            }
        }
    }
    public void Restart()
    {
		AdmobAd.Instance().ShowInterstitialAd ();
		AdmobAd.Instance().LoadInterstitialAd (isTesting: true);
        RCCCarCamera.carScript.steeringWheelControl = false;
        LoadImage.gameObject.SetActive(true);
        MissionCompletion.MissionDoneCheck = false;
        GameManager.GameOver = false;
        // Time must be restored before reloading because Pause sets it to 0 and the scale persists
        // across scene loads.
        Time.timeScale = 1;

        Application.LoadLevel(Application.loadedLevel);
    }

    public void AudioToggle()
    {
        // Reads the stored state, flips it and saves it, so the choice persists and Start applies
        // it the next time scene 0 loads.
        int muted = PlayerPrefs.GetInt("music", 0);

        if (muted == 0)
        {
            soundOnImage.gameObject.SetActive(false);
            soundOffImage.gameObject.SetActive(true);
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("music", 1);
        }
        if (muted == 1)
        {
            soundOnImage.gameObject.SetActive(true);
            soundOffImage.gameObject.SetActive(false);
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("music", 0);
        }
    }

    public void steering()
    {
        int steering = PlayerPrefs.GetInt("steering", 0);


        // Each press advances the saved scheme one step, from 0 to 1 to 2 and back to 0, and shows
        // only the matching control group.
        switch (steering)
        {

            case 0:
                PlayerPrefs.SetInt("steering", 1);
                Steering.gameObject.SetActive(true);
                Buttons.gameObject.SetActive(false);
                Touch.gameObject.SetActive(false);
                break;
            case 1:
                PlayerPrefs.SetInt("steering", 2);
                Steering.gameObject.SetActive(false);
                Buttons.gameObject.SetActive(false);
                Touch.gameObject.SetActive(true);
                break;
            case 2:
                PlayerPrefs.SetInt("steering", 0);
                Steering.gameObject.SetActive(false);
                Buttons.gameObject.SetActive(true);
                Touch.gameObject.SetActive(false);
                break;
        }
    }

    public void Home()
    {
		ShowInterstitial();
        RCCCarCamera.carScript.steeringWheelControl = false;
        LoadImage.gameObject.SetActive(true);
        GameManager.GameOver = false;
        MissionCompletion.MissionDoneCheck = false;
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    public void RateUs(string gamelink)
    {
        Application.OpenURL(gamelink);
    }
    public void MoreGames(string moregames)
    {
        Application.OpenURL(moregames);
    }

    public void Pause()
    {
		ShowInterstitial();
        RCCCarCamera.carScript.steeringWheelControl = false;
        // A time scale of 0 freezes physics and time-based updates until Resume or a scene change
        // sets it back to 1.
        Time.timeScale = 0;
    }
	
    public void Resume()
    {
        RCCCarCamera.carScript.steeringWheelControl = false;
        Time.timeScale = 1;
    }

    public void Quit()
    {
        Application.Quit();
    }
	
	public void ShowInterstitial()
		{
		
		// Shows the loaded interstitial, then starts loading another so the next call has one
		// ready.
		AdmobAd.Instance().ShowInterstitialAd ();
		AdmobAd.Instance().LoadInterstitialAd (isTesting: true);


		}
}
