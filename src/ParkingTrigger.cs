/*
 * Watches one parking spot and decides when the car is parked in it. The car must be inside this
 * trigger with all four static outer flags false, nearly stopped, and facing an object named
 * ParkedoutTopTrigger within 50 units. A three-second countdown then recolours GamePlay.parkingBG
 * and turns it red if the car moves. When the countdown completes, it calls GamePlay.spotParked
 * and hides this spot's parent. The static parked flag stops a second countdown from starting
 * while one runs.
 */
using UnityEngine;
using System.Collections;

public class ParkingTrigger : MonoBehaviour
{
    public static bool Isouter_topCollider;
    public static bool Isouter_ButtomCollider;
    public static bool Isouter_LeftCollider;
    public static bool Isouter_RightCollider;
    /// <summary>
    /// Set per instance while an object tagged Player is inside this trigger.
    /// </summary>
    public bool IsinnerCollider;

    public static GameObject PlayerCar;
    public static bool parked;
    private bool vehicleStoped;
    private bool vehicleStoped2;
    private GamePlay parking;

   void Start()
    {
        //for parking indicator
        IsinnerCollider = false;
        Isouter_topCollider = false;
        Isouter_ButtomCollider = false;
        Isouter_LeftCollider = false;
        Isouter_RightCollider = false;
        // spotParked is called on the first GamePlay found in the scene.
        parking = (GamePlay)FindObjectOfType(typeof(GamePlay));
        parked = false;
    }

    void Update()
    {
        if (IsinnerCollider && !Isouter_topCollider && !Isouter_ButtomCollider && !Isouter_LeftCollider && !Isouter_RightCollider)
        {
            // A countdown starts only below 0.01 speed, and it aborts only above 0.03.
            if (PlayerCar.rigidbody.velocity.magnitude < 0.01f)
            {
                var fwd = PlayerCar.transform.TransformDirection(Vector3.forward);
                RaycastHit hit;

                Debug.Log(Physics.Raycast(PlayerCar.transform.position, fwd, out hit, 50f));
                if (Physics.Raycast(PlayerCar.transform.position, fwd, out hit, 50f))
                {
                    Debug.Log(hit.collider.gameObject.name);

                    if (hit.collider.gameObject.name == "ParkedoutTopTrigger")
                    {
                        Debug.Log(parked);
                        if (!parked)
                        {
                            Debug.Log("Parked");
                            parked = true;
                            StartCoroutine(parkingCountdown());
                        }
                    }
                    
                }
            }
        }
    }
    
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            IsinnerCollider = true;
            GamePlay.parkingBG.renderer.material.color = Color.white;
        }
    }


    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            IsinnerCollider = false;
            GamePlay.parkingBG.renderer.material.color = Color.yellow;
            Debug.Log("carExit");
        }
    }

    IEnumerator parkingCountdown()
    {
        GamePlay.parkingBG.renderer.material.color = new Color32(102, 255, 255, 255);
        yield return new WaitForSeconds(1f);

        // Each one-second step checks the speed again. Above 0.03, the spot turns red, parked is
        // cleared so Update can start over, and the countdown stops.
        if (PlayerCar.rigidbody.velocity.magnitude > 0.03f)
        {
            GamePlay.parkingBG.renderer.material.color = Color.red;
            parked = false;
        }
        if (PlayerCar.rigidbody.velocity.magnitude > 0.03f)
        {
            yield break;
        }

        GamePlay.parkingBG.renderer.material.color = new Color32(255, 255,51 , 255);
        yield return new WaitForSeconds(1f);

        if (PlayerCar.rigidbody.velocity.magnitude > 0.03f)
        {
            GamePlay.parkingBG.renderer.material.color = Color.red;
            parked = false;
        }
        if (PlayerCar.rigidbody.velocity.magnitude > 0.03f)
        {
            yield break;
        }

        GamePlay.parkingBG.renderer.material.color = new Color32(51, 255, 51, 255);
        yield return new WaitForSeconds(1f);

        parking.spotParked();
        parked = false;
        GamePlay.parkingBG.renderer.material.color = Color.yellow;
        // spotParked has already activated the next spot, so this hides the finished one.
        transform.parent.gameObject.SetActive(false);
    }
}
