// Stand-in of the CnControls on-screen input package: the engine's Input stands in for its sticks and buttons.
using UnityEngine;

namespace CnControls
{
    public class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return Input.GetButton(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Input.GetButtonDown(buttonName);
        }
    }
}
