using UnityEngine;

/// <summary>
/// Flags shared across scripts; INPUT_X and INPUT_Y start at the non-aiming look values.
/// </summary>
public class statics_ : MonoBehaviour
{
    public static bool effected_main;
    public static bool objective_complete;
    public static int crossHair;
    public static float INPUT_X = 7.5f;
    public static float INPUT_Y = 3f;
}
