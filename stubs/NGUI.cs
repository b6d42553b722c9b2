// Stand-in for the NGUI plug-in (UIButton, UISprite, UISlider): plain values; a tap on a button
// sends its handler message to its target while it is enabled. Nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public GameObject target;
    public string functionName;

    /// <summary>What a tap on the button does.</summary>
    public void OnClick()
    {
        if (isEnabled && target != null) target.SendMessage(functionName);
    }
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}
