/*
 * Minimal character movement: each physics step, while canPlayNative is true, it moves forward or
 * back from the Vertical axis, turns from Horizontal, and picks idle, walk or run by stick size.
 * Clearing canPlayNative hands the character over to scripted animations.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class player_controller_simple : MonoBehaviour
{
    /// <summary>
    /// Public so a subclass can swap in another model's Animator.
    /// </summary>
    public Animator anim;
    CharacterController charCont;
    [Header("Options:")]
    public bool canRun;
    public float speed_Horizontal = 5f;
    public float speed_Vertical = 5f;
    public bool canPlayNative = true;
    // Use this for initialization
    void Awake()
    {
        charCont = GetComponent<CharacterController>();
    }
    void Start()
    {
        print("hellow");
    }

    void FixedUpdate()
    {
        Control_Movement();
    }
    void Update1()
    {

    }
    void Control_Movement()
    {
        if (canPlayNative)
        {
            // Vertical axis × speed_Vertical gives units/s; SimpleMove adds gravity.
            charCont.SimpleMove(transform.forward * CnInputManager.GetAxis("Vertical") * speed_Vertical);
            if (CnInputManager.GetAxis("Horizontal") != 0)
            {
                gameObject.transform.localRotation = Quaternion.Euler((transform.localEulerAngles + Vector3.up * CnInputManager.GetAxis("Horizontal") * speed_Horizontal));
            }
            checKANIMS_basic();
        }
    }
    void checKANIMS_basic()
    {
        if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.5f)
        {
            // Past 0.5 stick the character runs only when canRun is set; otherwise it keeps
            // walking.
            if (canRun)
                anim.Play("run");
            else
                anim.Play("walk");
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
}
