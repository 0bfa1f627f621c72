/*
 * Drives a third-person player with a CharacterController and CnControls input. Each physics step
 * reads b1 to toggle the weapon, b2 to pick up and b3 to attack, then moves and turns from the
 * axes. A shot fires when b4 was pressed since the last step or Left Control is held. The static
 * ATTACKB flag locks movement, animation choice, new actions and camera-driven facing while an
 * action plays; coroutines clear it after a timer or once the animation passes 0.9 normalized
 * time. Arming swaps the gun models and sets IK, crosshair, camera FOV and the input sensitivities
 * in statics_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class player_controller : MonoBehaviour
{
    bool functional = true;
    public GameObject shoot_Button;
    Animator anim;
    CharacterController charCont;
    public float buttonTime = 1f;
    public float speed_Horizontal = 5f;
    public float speed_Vertical = 5f;
    public bool canFire = true;
    public float canFireTime = 0.15f;
    [System.Serializable]
    public class laserC
    {
        public GameObject gunInHand;
        public GameObject gunInBack;
    }
    public laserC laserGun;
    public enum wea
    {
        none,
        weapon
    }
    public GameObject TRAIL;
    public Transform GENERATION_POINT;
    public wea weaponState = wea.none;
    ObjectsList LIST_C;
    GenericIks G_IKS;
    public GamePlayController mainScript;
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads; Start
    /// resets it for that reason.
    /// </summary>
    static bool ATTACKB = false;
    public Image erd;
    int hitCount;
    Vector3 CurrentTarget;
    public Transform GunIk;
    RaycastHit hit;
    public static float FORCE_MULTIPLIER = 1f;

    // Use this for initialization
    void Awake()
    {
        charCont = GetComponent<CharacterController>();
        LIST_C = GetComponent<ObjectsList>();
        anim = GetComponentInChildren<Animator>();
        G_IKS = GetComponentInChildren<GenericIks>();
        // The player starts unarmed: gun on the back, aim off, FOV 60.
        gunVice(false);
    }
    void Start()
    {
        ATTACKB = false;
    }

    void FixedUpdate()
    {
        // Actions run first, so a lock set here already stops Control_Movement in the same step.
        Attack_Func();
        Control_Movement();
        if (shootPressed || Input.GetKey(KeyCode.LeftControl))
        {
            shootPressed = false;
            SHRINK_RAY();
        }
        if (PRESENT_)
        {
            TRAIL.transform.LookAt(PRESENT_TARGET);
        }
        // The trail moves 30 units/s along its forward every step, whether or not it is active.
        // While PRESENT_ is true, it is first turned toward the last hit point.
        TRAIL.transform.Translate(Vector3.forward * Time.deltaTime * 30f);
    }

    // A b4 press is kept until the next physics step, which may not come every frame.
    bool shootPressed;
    void Update()
    {
        if (CnInputManager.GetButtonDown("b4"))
            shootPressed = true;
        // While no action runs, the body's yaw is set from ThirdPersonOrbitCamBasic.Y_ROTZ every
        // frame.
        if (!ATTACKB)
            gameObject.transform.rotation = Quaternion.Euler(0, ThirdPersonOrbitCamBasic.Y_ROTZ, 0);
    }
    void Attack_Func()
    {
        if (!ATTACKB)
        {
            // Holding b1 toggles the weapon once, then ATTACKB blocks another toggle for
            // buttonTime seconds.
            if (CnInputManager.GetButton("b1"))
            {
                ATTACKB = true;
                gun_refresh();
                StartCoroutine(attackF());
            }
            if (CnInputManager.GetButton("b2"))
            {
                weaponState = wea.none;
                gunVice(false);
                // b2 always disarms first, then plays the pickup at the level's pick point.
                _pickup("pickup");
            }
            if (CnInputManager.GetButton("b3"))
            {
                attackB("attack3");
            }
        }
    }
    public void DAMAGE1()
    {
        hitCount++;
        // With hitCount starting at 0, hits 5, 10, 15 and so on interrupt whatever is playing.
        if (hitCount % 5 == 0)
        {
            attackBB("getDamage1");
        }
        else
        {
            // Hits other than every fifth play the damage reaction only when no action is running.
            if (!ATTACKB)
            {
                attackBB("getDamage1");
            }
        }
    }
    public void attackB(string name)
    {
        ATTACKB = true;
        anim.Play(name);
        // Ends every pending unlock coroutine and any pickup sequence, so only the new action's
        // timers clear ATTACKB.
        StopAllCoroutines();
        StartCoroutine(attackC(name));
        StartCoroutine(attackD(name));
    }
    public void attackBB(string name)
    {
        ATTACKB = true;
        anim.Play(name);
        StopAllCoroutines();
        StartCoroutine(attackE(name));
    }
    IEnumerator attackC(string currentAnimName)
    {
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f));
        ATTACKB = false;
    }
    IEnumerator attackD(string currentAnimName)
    {
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.45f));
    }
    IEnumerator attackE(string currentAnimName)
    {
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f));
        ATTACKB = false;
    }
    IEnumerator attackF()
    {
        // A timer-based unlock for the weapon toggle, independent of the animation.
        yield return new WaitForSeconds(buttonTime);
        ATTACKB = false;
    }
    IEnumerator attackFG()
    {
        yield return new WaitForSeconds(0.3f);
        ATTACKB = false;
    }
    public void _pickup(string name)
    {
        pickupButton.showButton = false;
        // Requires a scene object named "pick" plus the level number, such as "pick3" on level 3.
        // The player's position and rotation snap to it.
        transform.position = GameObject.Find("pick" + playerPrefz.getCurrentLevel()).transform.position;
        transform.rotation = GameObject.Find("pick" + playerPrefz.getCurrentLevel()).transform.rotation;
        ATTACKB = true;
        anim.Play(name);
        StopAllCoroutines();
        StartCoroutine(pickup_I_after());
    }

    IEnumerator pickup_I_after()
    {
        // Waits for the animator to enter "pickup2", then calls chaseManager, turns off the map
        // marker and hides "pickObj" plus the level number 0.01 s later.
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).IsName("pickup2")));
        var pickObj = GameObject.Find("pickObj" + playerPrefz.getCurrentLevel());
        GetComponent<chaseManager>().level_init_ALL();
        pickObj.GetComponent<MapMarker>().isActive = false;
        yield return new WaitForSeconds(0.01f);
        pickObj.SetActive(false);
        mainScript.evadeTextShow();
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f));
        ATTACKB = false;
    }

    void Control_Movement()
    {
        if (!ATTACKB)
        {
            if (weaponState == wea.none)
            {
                // SimpleMove takes speed in units/s and applies gravity. Armed movement is half
                // speed: at full stick with speed_Vertical 5, that is 2.5 instead of 5.
                charCont.SimpleMove(transform.forward * CnInputManager.GetAxis("Vertical") * speed_Vertical);
            }
            else
            {
                charCont.SimpleMove(transform.forward * CnInputManager.GetAxis("Vertical") * speed_Vertical / 2);
            }
            if (CnInputManager.GetAxis("Horizontal") != 0)
            {
                // Adds Horizontal × speed_Horizontal degrees of yaw per physics step, so at full
                // stick and speed 5 that is 5° each step.
                gameObject.transform.localRotation = Quaternion.Euler((transform.localEulerAngles + 
                    Vector3.up * CnInputManager.GetAxis("Horizontal") * speed_Horizontal));
            }
            if (weaponState == wea.none)
                checKANIMS_basic();
            else
                checKANIMS_weapon();
        }
    }
    void checKANIMS_basic()
    {
        // Stick above 0.5 runs, above 0.1 walks, otherwise idles; for example, 0.3 walks.
        if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.5f)
        {
            anim.Play("run");
        }
        else if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.1f)
        {
            anim.Play("walk");
        }
        else
        {
            anim.Play("idle");
        }
    }
    void checKANIMS_weapon()
    {
        // Armed movement has no run state: any stick above 0.1 walks.
        if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.1f)
        {
            anim.Play("walk");
        }
        else
        {
            anim.Play("idle");
        }
    }
    public bool PRESENT_ = false;
    public Vector3 PRESENT_TARGET;
    
    public GameObject cross_Hair;
    void SHRINK_RAY()
    {
        if (canFire)
        {
            if (weaponState == wea.weapon)
            {
                // Blocks further shots until canFireTRUE runs canFireTime seconds later (0.15 by
                // default). That call also hides the trail and restores the shoot button.
                canFire = false;
                FIRE_T();
                // The gunshot on the first child of "SOUNDS" starts only when it is not already
                // playing, so rapid shots do not restart it.
                if (!GameObject.Find("SOUNDS").transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                    GameObject.Find("SOUNDS").transform.GetChild(0).GetComponent<AudioSource>().Play();
                // The ray runs from the main camera straight forward for up to 10000 units; the
                // last argument is a layer mask.
                if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 10000f, 11))
                {
                    print(hit.transform.name);
                    CurrentTarget = hit.point;
                    PRESENT_ = true;
                    PRESENT_TARGET = CurrentTarget;
                    // Each hit's collider waits in order for its ADDH 0.4 s later, so later
                    // raycasts in that window do not change it.
                    hitQueue.Enqueue(hit.collider);
                    Invoke("ADDH", 0.4f);
                }
                else
                {
                    // On a miss the trail is not steered and flies straight from the gun.
                    PRESENT_ = false;
                }
                shoot_Button.SetActive(false);
                Invoke("canFireTRUE", canFireTime);
            }
        }
    }
    Queue<Collider> hitQueue = new Queue<Collider>();
    void ADDH()
    {
        // Dequeues in first-in, first-out order; each Invoke pairs with exactly one Enqueue.
        LIST_C.ADD(hitQueue.Dequeue().gameObject);
    }
    void FIRE_T()
    {
        // The trail is placed at the gun tip and shown 0.01 s later.
        TRAIL.transform.position = GENERATION_POINT.position;
        TRAIL.transform.rotation = GENERATION_POINT.rotation;
        Invoke("trueTRAIL", 0.01f);
    }
    void trueTRAIL()
    {
        TRAIL.SetActive(true);
    }
    void canFireTRUE()
    {
        canFire = true;
        TRAIL.SetActive(false);
        shoot_Button.SetActive(true);
    }
    void gun_refresh()
    {
        // Flips between unarmed and armed.
        if (weaponState == wea.none)
        {
            weaponState = wea.weapon;
            gunVice(true);
        }
        else
        {
            weaponState = wea.none;
            gunVice(false);
        }
    }
    void gunVice(bool armed)
    {
        anim.SetBool("aim", armed);
        laserGun.gunInHand.SetActive(armed);
        laserGun.gunInBack.SetActive(!armed);
        G_IKS.doNow = armed;
        shoot_Button.SetActive(armed);
        cross_Hair.SetActive(armed);
        if (armed)
        {
            // Armed uses FOV 45 with sensitivities 2.8 and 2; unarmed uses FOV 60 with 7.5 and 3.
            statics_.crossHair = 2;
            Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().SetFOV(45f);
            statics_.INPUT_X = 2.8f;
            statics_.INPUT_Y = 2f;
        }
        else
        {
            statics_.crossHair = 1;
            Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().SetFOV(60f);
            statics_.INPUT_X = 7.5f;
            statics_.INPUT_Y = 3f;
        }
    }
}
