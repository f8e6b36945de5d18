/*
 * Hides the gameplay buttons when the scene starts; pressing OK sets the static start flag on
 * GameplayScript, closes the objective dialog and sets the main camera's rotation damping to 3.
 */
using UnityEngine;
using EVP;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {
		FindObjectOfType<GameplayScript> ().HideGameButtons ();
	}
	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive (true);
	}
	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive (false);
	}
	public void OkButtonClicked()
	{
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog ();
		GameObject.Find ("Main Camera").GetComponent<VehicleCameraController> ().smoothFollowSettings.rotationDamping = 3.0f;
	}
}
