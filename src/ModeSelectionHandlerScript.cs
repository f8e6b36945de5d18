/*
 * Shows the player's cash from PlayerPrefs and stores the chosen difficulty under "ModeSelection"
 * (1 easy, 2 normal, 3 hard) before loading the LevelSelection scene. The back and watch-video
 * buttons show a Unity ad only when one is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ModeSelectionHandlerScript : MonoBehaviour {

	public Text usercashText;
	private int usercash;
	public Text levelText;
	private int totallevels;
	private int levelCompleted;
	// Use this for initialization
	void Start () {
		usercash = PlayerPrefs.GetInt ("UserCash");
		totallevels = PlayerPrefs.GetInt ("TotalLevels",30);
		levelCompleted = PlayerPrefs.GetInt ("CurrentLevel",1);
		usercashText.text = ""+usercash;
	}
	public void moreAppClicked(){
		Application.OpenURL("market://search?q=pub:Example Studio");
	}
	public void watchVideoButton(){
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
	
	public void backButtonClicked(){
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		// Back navigation happens whether or not an ad was shown.
		Application.LoadLevel("BusSelection");
	}
	public void easymodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 1);
		Application.LoadLevel ("LevelSelection");
	}
	public void normalmodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 2);
		Application.LoadLevel ("LevelSelection");
	}
	public void hardmodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 3);
		Application.LoadLevel ("LevelSelection");
	}

}
