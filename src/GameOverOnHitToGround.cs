using EVP;
using UnityEngine;
using UnityEngine.UI;

public class GameOverOnHitToGround : MonoBehaviour {

private bool gameComplete;
private bool isfail;
	// Use this for initialization
	void Start () {
	// Armed at start; the first hurdle hit disarms it.
	isfail = true;
	}

	// Update is called once per frame
	void Update () {
		if(gameComplete == true)
		{
			// Turns 30 degrees per second around Y, whatever the frame rate.
			GameObject.Find("CoM").transform.Rotate(0, Time.deltaTime * 30, 0);
		}
	}

	void OnCollisionEnter(UnityEngine.Collision other)
	{
		if(other.gameObject.GetComponent<Collider>().tag.Equals("hurdle") && isfail)
		{
			Object.FindObjectOfType<VehicleCameraController>().smoothFollowSettings.followVelocity = false;
			Object.FindObjectOfType<GameplayScript>().HideGameButtons();
			gameComplete = true;
			Object.FindObjectOfType<ParkingPositionScript>().enabled = false;
			GameObject.Find("Parking Position").SetActive(false);
			GameObject.Find("Parking").SetActive(false);
			GameOver();
			// Clearing the flag makes any later hurdle contact skip this block, so the round ends
			// only once.
			isfail = false;
		}
	}
	void GameOver()
	{
		Object.FindObjectOfType<GameplayScript>().ShowGameOver();
	}
}
