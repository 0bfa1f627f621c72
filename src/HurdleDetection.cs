/*
 * Tracks damage to the player vehicle: collisions and triggers, apart from a few ignored tags,
 * cost 2 health at most once per second, with sparks, sound and vibration on physical hits. Health
 * is a static shared with other scripts and drawn each frame as a fill bar. The level is failed
 * through GamePlayController when health reaches 0 or the vehicle touches water.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HurdleDetection : MonoBehaviour {
    GameObject gc;
    GameObject mc;
    int maxHealth = 100;
    /// <summary>
    /// Static, so it carries across scene loads; nothing in this class sets it back to 100.
    /// </summary>
    public static int health = 100;
    RaycastHit hit;
    Vector3 right;
    Vector3 down;
    public static int excavatorOnFire = 0;
    public Image healthBar;
    public GameObject spark;
    int truckNo;

    public AudioClip crashS;
 
    // Use this for initialization
    void Start () {
        mc = GameObject.FindGameObjectWithTag("MainCamera");
        gc = GameObject.FindGameObjectWithTag("GameController");
    }

    // Update is called once per frame
    float timeInHours;
    float distanceTravelled;
    void Update () {
        right = transform.TransformDirection(Vector3.right);
        Debug.DrawRay(transform.position + transform.right, right, Color.red);
        // The float cast avoids integer division: health 74 gives 0.74 rather than 0.
        healthBar.fillAmount = (float)health / maxHealth;
    }

    bool once = false;
    public void OnCollisionEnter(Collision col)
    {
        

        if (col.gameObject.tag == "Lights")
        {
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        // Any tag not in this list counts as a hit.
        if (col.gameObject.tag != "Street" && col.gameObject.tag != "PlayerBullet" && col.gameObject.tag != "Grass"
            && col.gameObject.tag != "digger" && col.gameObject.tag != "Traffic")
        {
            if (col.transform != this.transform && col.contacts.Length != 0)
            {
                for (int i = 0; i < col.contacts.Length; i++)
                {
                    // Sparks only at contacts 0, 3, 6 and so on, each with sound and vibration.
                    if (i % 3 == 0)
                    {
                        Instantiate(spark, col.contacts[i].point, Quaternion.identity);
                        GetComponent<AudioSource>().PlayOneShot(crashS);
                        Handheld.Vibrate();//VIBRATE FOR CRASH
                    }
                }
            }

            //^^^^^  VFX

            if (!once)
            {
                // The flag limits damage to one Hit per second; every qualifying collision also
                // starts a WWait that clears the flag after one second.
                Hit(2);
                once = true;
            }
          
            StartCoroutine(WWait());
        }

        if (col.gameObject.tag == "Water")
        {
            mc.GetComponent<VehicleCamera>().enabled = false;
            StartCoroutine(Wait2());
        }
    }
    IEnumerator Wait2()
    {
        // After 0.1 s, failure is reported twice: directly with the drown message, and through
        // CallFail's delayed generic one.
        yield return new WaitForSeconds(0.1f);
        gc.GetComponent<GamePlayController>().CallFail();
        gc.GetComponent<GamePlayController>().Failed("You're Drown!\n Start over by pressing the RESTART button");
    }

    public void OnTriggerEnter(Collider other1)
    {

		if (other1.gameObject.tag == "Lights")
		{
			other1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}



        // Any trigger except enemy punches and kicks, including Water and Lights triggers, costs 2
        // health.
        if (other1.gameObject.tag != "enemyPunch" && other1.gameObject.tag != "enemyKick" )
        {
            if (!once)
            {
                Hit(2);
                once = true;
            }

            StartCoroutine(WWait());
        }

		if (other1.gameObject.tag == "Water") {

			mc.GetComponent<VehicleCamera> ().enabled = false;
			StartCoroutine(Wait2());

		}
    }

    public void OnCollisionExit(Collision col)
    {
    }
    



    IEnumerator WWait()
    {
        yield return new WaitForSeconds(1.0f);
        once = false;
    }
    public void OnRefreshBtn()
    {
        // Lifts the vehicle 3 units, keeping x and z.
        transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);
    }
    public void Hit(int damage)
    {
        health = health - damage;
        once = false;
        // With health 2, Hit(2) reaches 0 and fails the level; each further hit calls Failed
        // again.
        if (health <= 0)
        {
            GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Failed("Plane Robot Bike is critically damaged!\n Start over by pressing the RESTART button");
        }
    }

}
