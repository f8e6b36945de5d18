/*
 * Ends the game when this object hits a collider tagged "hurdle" by stopping the camera's velocity
 * following, hiding the game buttons, disabling the parking target and showing game over, then
 * spins "CoM" every frame.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class GameOverOnHitToGround : MonoBehaviour {

private bool isGameOver;
private bool canFail;
	// Use this for initialization
	void Start () {
	canFail = true;
	}

	// Update is called once per frame
	void Update () {
		if(isGameOver == true)
		{
			// Turns 30 degrees per second around the Y axis.
			GameObject.Find("CoM").transform.Rotate(0, Time.deltaTime * 30, 0);
		}
	}

	void OnCollisionEnter(UnityEngine.Collision other)
	{
		if(other.gameObject.GetComponent<Collider>().tag.Equals("hurdle") && canFail)
		{
			Object.FindObjectOfType<VehicleCameraController>().smoothFollowSettings.followVelocity = false;
			Object.FindObjectOfType<GameplayScript>().HideGameButtons();
			isGameOver = true;
			Object.FindObjectOfType<ParkingPositionScript>().enabled = false;
			GameObject.Find("Parking Position").SetActive(false);
			GameObject.Find("Parking").SetActive(false);
			GameOver();
			// Makes later hurdle hits do nothing, since Find does not return the now inactive
			// parking objects.
			canFail = false;
		}
	}
	void GameOver()
	{
		Object.FindObjectOfType<GameplayScript>().ShowGameOver();
	}
}
