/*
 * Runs the main menu. On start it restores normal time speed, initializes Unity Ads, hides both
 * dialogs and may open the rate prompt based on a launch counter kept in PlayerPrefs. Each button
 * plays a shared click sound found by object name, then loads the next scene, opens a store page,
 * or opens or closes the rate and exit dialogs. The Escape key and the quit button both lead to
 * the exit dialog, which first tries to show an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {

	public GameObject RateUsDialog;
	public GameObject ExitDialog;
	// Use this for initialization
	void Start () {
		// Time is set back to normal speed so the menu runs even if a previous scene stopped time.
		Time.timeScale = 1;
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
		// The counter defaults to 1, so the prompt appears on launches 3, 6, 9 and so on (1 and 2
		// fail the modulo, 3 passes), until AlreadyRated is set to 1.
		int launchCount = PlayerPrefs.GetInt("ShowRateDialog", 1);
		int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
        if (alreadyRated == 0 && launchCount%3 == 0)
        {
            ShowRateDialog();
        }
		// The counter is incremented after the check, so the next launch reads a value one higher.
		launchCount++;
		PlayerPrefs.SetInt("ShowRateDialog", launchCount);
	}

	public void PlayButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// The loading image is enabled before the scene load so it is visible while the next scene
		// loads.
		GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
		Application.LoadLevel ("BusSelection");
	}
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }
    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
    }
    public void LikeButtonClicked()
    {
    	// The rated flag is saved first, so the prompt is not offered again on later launches.
    	PlayerPrefs.SetInt("AlreadyRated", 1);
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        Application.OpenURL("market://details?id=com.examplestudio.app");

    }
    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
    }
    public void ShowExitDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // If a Unity ad is not ready, the interstitial from the other ad script is shown instead;
        // the exit dialog opens either way.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        ExitDialog.SetActive(true);
    }
    public void YesButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.Quit();
    }
    public void NoButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ExitDialog.SetActive(false);
    }
    public void QuitButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ShowExitDialog();
    }
	public void MoreAppsButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.OpenURL("market://search?q=pub:Example Studio");
	}
}
