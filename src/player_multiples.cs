/*
 * Extends the simple controller with a set of character models. Start takes LIST[currentPlayer -
 * 1] as the animated model, gives its Animator to GenericIks and deactivates the other models. The
 * scripted actions clear canPlayNative, which stops the base stick movement. carEnter also
 * disables the CharacterController, swings the door open and closed with iTween, and slides the
 * player sideways.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;
public class player_multiples : player_controller_simple
{

    public GameObject[] LIST;
    public bool oforOptional;
    public Transform o_dest;
    public GameObject o_door;
    /// <summary>
    /// One-based: 1 selects LIST[0].
    /// </summary>
    public int currentPlayer = 1;
    // Use this for initialization
    void Start()
    {
        changePlayer();
    }
    void changePlayer()
    {
        // An index outside 1 to LIST.Length throws; a missing entry falls to the else branch.
        if (LIST[currentPlayer - 1])
        {
            anim = LIST[currentPlayer - 1].GetComponent<Animator>();
        }
        else
        {
            print("exception : not found any character!");
        }
        // Runs even when no model was found, in which case the Animator set in the Inspector is
        // used.
        GetComponent<GenericIks>().setAnim(anim);
        for (int a = 0; a < LIST.Length; a++)
        {
            if (currentPlayer - 1 == a)
            {
                continue;
            }
            else
            {
                LIST[a].SetActive(false);
            }
        }
    }

    public void PLAY_A(string animName)
    {
        canPlayNative = false;
        anim.Play(animName);
    }
    public void card()
    {
        canPlayNative = false;
        anim.Play("card");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void carEnter()
    {
        canPlayNative = false;
        GetComponent<CharacterController>().enabled = false;
        anim.Play("carEnter");
        StartCoroutine(carE());
    }
    IEnumerator carE()
    {
        // The door turns to local y 60 over 1 s, then back to 0 over 1 s after a 2 s delay, so it
        // is closed about 3 s after the start.
        iTween.RotateTo(o_door, iTween.Hash("y", 60f, "time", 1f, "easetype", iTween.EaseType.linear, "isLocal", true));
        iTween.RotateTo(o_door, iTween.Hash("y", 0f, "time", 1f, "delay", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));
        // 50 steps 0.025 s apart, about 1.25 s in all. Each step moves right by 2 ×
        // Time.deltaTime, the last frame's duration: at 60 fps that is about 0.033 per step, or
        // about 1.7 units in total.
        for (int a = 0; a < 50; a++)
        {
            yield return new WaitForSeconds(0.025f);
            transform.Translate(Vector3.right * Time.deltaTime * 2);
        }
        // Waits until the "carEnter" animation has played to its end.
        yield return new WaitUntil(() => (anim.GetCurrentAnimatorStateInfo(0).IsName("carEnter") &&
        anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f));
        print("hgae");
    }

}
