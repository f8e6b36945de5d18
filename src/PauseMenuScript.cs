/*
 * Handles the pause menu and the control scheme choice. The scheme is stored under "Controls": 1
 * steering wheel, 2 buttons, 3 tilt, with 2 as the default. For the selected scheme its marker
 * object is hidden and the other two are shown. Pausing sets the static isGamePaused flag and sets
 * the time scale to 0. Each pause also shows an ad, alternating between Unity Ads and Chartboost.
 * Restart and Home set time back to 1 before loading a scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using EVP;
using ChartboostSDK;

public class PauseMenuScript : MonoBehaviour {

	public GameObject PauseDialog;
	public static bool isGamePaused;
	public GameObject buttonsTick;
	public GameObject steeringTick;
	public GameObject tiltcheck;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject Steering;


	// Use this for initialization
	void Start () {
		// With no saved value the buttons scheme (2) is used, so steeringTick and tiltcheck show
		// and buttonsTick hides.
		int controls = PlayerPrefs.GetInt ("Controls", 2);
		if (controls == 1) {
			steeringTick.SetActive (false);
			buttonsTick.SetActive (true);
			tiltcheck.SetActive(true);
		}
		if(controls == 2) {
			steeringTick.SetActive (true);
			buttonsTick.SetActive (false);
			tiltcheck.SetActive(true);
		}
		if(controls == 3) {
			steeringTick.SetActive (true);
			buttonsTick.SetActive (true);
			tiltcheck.SetActive(false);
		}
		isGamePaused = false;
		// A Chartboost interstitial is cached here so one may already be loaded when the pause
		// button is pressed.
		Chartboost.cacheInterstitial(CBLocation.Pause);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonsOptionClicked()
	{
		steeringTick.SetActive (true);
		buttonsTick.SetActive (false);
		tiltcheck.SetActive(true);
		Steering.SetActive (false);
		LeftButton.SetActive (true);
		RightButton.SetActive (true);
		// The choice is saved so Start restores the same markers in later scenes.
		PlayerPrefs.SetInt ("Controls", 2);
	}
	public void SteeringOptionClicked()
	{
		steeringTick.SetActive (false);
		buttonsTick.SetActive (true);
		tiltcheck.SetActive(true);
		Steering.SetActive (true);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		PlayerPrefs.SetInt ("Controls", 1);
	}
	public void tiltButtonClicked()
	{
		steeringTick.SetActive (true);
		buttonsTick.SetActive (true);
		Steering.SetActive (false);
		tiltcheck.SetActive(false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		PlayerPrefs.SetInt ("Controls", 3);
	}
	public void ShowPauseDialog()
	{
		PauseDialog.SetActive (true);
		Time.timeScale = 0;
	}
	public void HidePauseDialog()
	{
		PauseDialog.SetActive (false);
		Time.timeScale = 1;
	}
	public void PauseButtonClicked()
	{
		isGamePaused = true;
		ShowPauseDialog ();
		Time.timeScale = 0;
		print (Time.timeScale);
		// The counter is persistent, so even values (0, 2, 4...) try Unity Ads and odd values use
		// Chartboost, and the alternation continues across sessions. It increments even when no
		// Unity ad is ready.
		int callNo = PlayerPrefs.GetInt ("AdCallNo", 0);
		if (callNo % 2 == 0) 
		{
			print ("Call to unity ad");
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
		} 
		else 
		{
			print ("Call to chartboost ad");
			ShowChartboostAd ();
		}
		callNo++;
		PlayerPrefs.SetInt ("AdCallNo", callNo);
	}
	void ShowChartboostAd()
	{
		Chartboost.showInterstitial(CBLocation.Pause);
		Debug.Log("Initialized in pause = "+Chartboost.isInitialized());
		Debug.Log("Has interstitial pause = "+Chartboost.hasInterstitial(CBLocation.Pause));
	}
	public void ResumeButtonClicked()
	{
		isGamePaused = false;
		// HidePauseDialog restores the time scale to 1 along with hiding the dialog.
		HidePauseDialog ();
	}
	public void RestartButtonClicked()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		// The current level is reloaded with time already restored, so the reloaded scene does not
		// start frozen.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void HomeButtonClicked()
	{
		isGamePaused = false;
		Time.timeScale=1;
		Application.LoadLevel("BusSelection");
	}
	public void missionButtonClicked()
	{
		Application.LoadLevel ("LevelSelection");
	}
}
