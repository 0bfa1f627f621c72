using UnityEngine;

/// <summary>
/// While doNow is set, the head looks where the main camera looks.
/// </summary>
public class GenericIks : MonoBehaviour
{
    Animator anim;
    public bool doNow;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    public void setAnim(Animator a)
    {
        anim = a;
    }

    public void OnAnimatorIK(int layerIndex)
    {
        if (doNow)
        {
            Transform cam = Camera.main.transform;
            anim.SetLookAtWeight(1f);
            anim.SetLookAtPosition(cam.position + cam.forward * 100f);
        }
        else
        {
            anim.SetLookAtWeight(0f);
        }
    }
}
