/*
 * Spawns bullet prefabs with forward velocity from the left weapon, fly bike or robot spawn point,
 * and plays the gunshot on the camera's audio source. One isFire flag allows one shot per press:
 * each Down method fires only while the flag is clear and then sets it, and the matching Up method
 * clears it. A robot shot also plays a shoot animation and hides its button until Wait restores it
 * 0.1 s later. Update1 maps the "x" and "c" buttons to the left weapon and fly bike methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletController : MonoBehaviour
{

    public AudioSource mainCamAudio;                            //Audio Source
    public AudioClip GSound;                                    //Gunshot Sound
    public GameObject RoboFireBtn;                              //Robo Fire button

    public GameObject bulletPrefab;                             //For bullet prefab
    public Transform bulletSpawn1;                              //Left Weapon Bullet Spawner
    public Transform bulletSpawn2;                              //Right Weapon Bullet Spawner
    public Transform bulletSpawnFLY;                            //Fly Bike Bullet Spawner
    public Transform RobobulletSpawn;                           //SPawner Referance For Robot
    public float speed = 50;                                    //Bullet Speed
    /// <summary>
    /// Shared by all three firing paths, so a press held on one path blocks the others until its Up
    /// method runs.
    /// </summary>
    bool isFire = false;
    public GameObject PlayerRobot;                              //Player RObot GameObject
    bool asd = false;
    // Use this for initialization
    void Start()
    {

    }

    bool isMuzzle = true;
    public float dist = 50.0f;
    void Update1()
    {
        if (Input.GetButtonDown("x"))
        {
            FireDown();
        }
        else if (Input.GetButtonUp("x"))
        {
            FireUp();
        }

        asd = true;
        if (Input.GetButtonDown("c"))           //FLY FIRE
        {
            FLYFireDownFLY();
        }
        else if (Input.GetButtonUp("c"))
        {
            FLYFireUpFLY();
        }
    }

    /// <summary>
    /// Static, so one value is shared by every instance. It is true for the 0.1 s after a robot
    /// shot.
    /// </summary>
    public static bool isFireAnim = false;
    public void FireDown()
    {
        if (!isFire)
        {
            isFire = true;
            mainCamAudio.PlayOneShot(GSound);
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn1.position, bulletSpawn1.rotation);
            // Velocity points along the spawn point's forward: with speed 50 the bullet moves 50
            // units/s. The prefab must have a Rigidbody.
            bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
        }
    }

    public void FireUp()
    {
        isFire = false;
    }

    //ROBO FIRING
    public void RoboFireDown()
    {
        if (!isFire)
        {
            isFire = true;
            mainCamAudio.PlayOneShot(GSound);
            PlayerRobot.GetComponent<Animator>().Play("shoot");
            GameObject bullet = Instantiate(bulletPrefab, RobobulletSpawn.position, RobobulletSpawn.rotation);
            bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
            RoboFireBtn.SetActive(false);
            isFireAnim = true;
            // Wait clears isFire on its own, so the robot can fire again after 0.1 s without
            // RoboFireUp.
            StartCoroutine(Wait());
        }
    }

    public void RoboFireUp()
    {
        isFire = false;
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        RoboFireBtn.SetActive(true);
        isFire = false;
        isFireAnim = false;
    }

    //FLY BIKE FIRING
    public void FLYFireDownFLY()
    {
        if (!isFire)
        {
            print("robin");
            isFire = true;
            mainCamAudio.PlayOneShot(GSound);
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawnFLY.position, bulletSpawnFLY.rotation);
            bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
        }
    }

    public void FLYFireUpFLY()
    {
        isFire = false;
    }

}
