// Stand-in of the Unity engine: UI components (state only).
namespace UnityEngine.UI;

public class Graphic : Behaviour
{
    public Color color = Color.white;
}

public class Image : Graphic
{
    float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class Text : Graphic
{
    public string text = "";
}

public class InputField : Behaviour
{
    /// <summary>
    /// Unity's enum also has AutoCorrect between these two, so Password is 1 here, not 2.
    /// </summary>
    public enum InputType { Standard, Password }
    public string text = "";
    public InputType inputType;
}
