/*
 * A trigger zone that completes a level when the player parks in it. While the player is inside,
 * the fill image grows; once it is full, ActivateParking runs and finishes the level.
 * ActivateParking disables hazard checks, makes the vehicle kinematic, hides controls and shows
 * the completion text. It then schedules an ad after 1.6 seconds and the completion screen after 5
 * seconds. Leaving the zone before the fill completes resets it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class ParkingPositionScript : MonoBehaviour {

	private bool isInParkingPosition;
	private bool isParked;
	public Image parkingImage;
	private bool isPassengerInTheBus;
	private bool gameComplete;
	private Transform com;
	private bool canPark;
	// Use this for initialization
	void Start () {
		canPark = true;
		isPassengerInTheBus = false;
		gameComplete = false;
		isInParkingPosition = false;
		isParked = false;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.5 per second, the fill goes from 0 to 1 in about 2 seconds of staying inside.
		if (isInParkingPosition && parkingImage.fillAmount < 1.0f && !isParked)
		{
			parkingImage.fillAmount += 0.5f * Time.deltaTime;
		}
		else if(isInParkingPosition && !isParked)
		{
			// isParked becomes true inside ActivateParking, so this branch runs only once.
			ActivateParking ();
		}
		if (gameComplete) {
			// Until GameComplete clears the flag, the CoM object spins 30 degrees per second as a
			// completion effect.
			GameObject.Find ("CoM").transform.Rotate (0, Time.deltaTime * 30, 0);
		}
	}
	private void ActivateParking()
	{
		foreach (GameOverOnHitToGround hurdleCheck in FindObjectsOfType<GameOverOnHitToGround> ()) {
			hurdleCheck.enabled = false;
		}
		// Clearing canPark stops OnTriggerEnter from re-arming the zone after parking.
		canPark = false;
		parkingImage.fillAmount = 0;
		isParked = true;
		// Making the vehicle kinematic stops physics from moving it once it is parked.
		FindObjectOfType<VehicleController>().gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		gameComplete = true;
		FindObjectOfType<GameplayScript> ().HideGameButtons ();
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (false);
		GameObject.Find ("LevelEnd").GetComponent<Text> ().text = "Level Complete . . .";
		Invoke ("showad", 1.6f);
		Invoke ("GameComplete", 5.0f);
	}
	void showad()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	void GameComplete(){
		GameObject.Find ("LevelEnd").SetActive (false);
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
		gameComplete = false;
	}
	void OnTriggerEnter(Collider other){

		if (other.GetComponentInChildren<Collider>().tag.Equals ("Player") && !gameComplete && canPark) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
			FindObjectOfType<VehicleCameraController>().smoothFollowSettings.followVelocity = false;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.GetComponent<Collider> ().tag.Equals ("Player")) {
			isInParkingPosition = false;
			parkingImage.fillAmount = 0f;
			parkingImage.gameObject.SetActive (false);
		}
	}
}
