/*
 * Hides this parking spot once the player enters its trigger, then raises the shared counter and
 * calls activeLight.
 */
using UnityEngine;


public class parkingPointScript : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {


    }

    



    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Player"))
        {
            // Turning the spot off disables its trigger, so each spot adds to the counter once.
            gameObject.SetActive(false);
            GameplayScript.counter++;
            FindObjectOfType<GameplayScript>().activeLight();
        }
    }
   

}
