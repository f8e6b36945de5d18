using UnityEngine;

public class GameplayScript : MonoBehaviour {

	public static bool isGameStarted;
	public static int counter;
	public GameObject GameButtons;
	public GameObject GameOverDialog;
	public GameObject GameCompleteDialog;
	public GameObject[] Lights;
	private bool gameButtonsShown;
	// Use this for initialization
	void Start () {
		// Statics outlive a restart, so each level starts them afresh.
		isGameStarted = false;
		counter = 0;
	}

	// Update is called once per frame
	void Update () {
		// The game buttons show once play starts, and only once, so a later HideGameButtons stays.
		if (isGameStarted && !gameButtonsShown) {
			gameButtonsShown = true;
			GameButtons.SetActive (true);
		}
	}
	public void HideGameButtons()
	{
		GameButtons.SetActive (false);
	}
	public void ShowGameOver()
	{
		GameOverDialog.SetActive (true);
	}
	public void ShowGameComplete()
	{
		GameCompleteDialog.SetActive (true);
	}
	public void activeLight()
	{
		// Switches on the light of the checkpoint just passed.
		Lights [counter - 1].SetActive (true);
	}
}
