/*
 * Sets the Text component on the child named "Text" to a given string, warning when that component
 * is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextUpdater : MonoBehaviour
{
    public void UpdateSoundButtonText(string text)
    {
        Text txt = transform.Find("Text").GetComponent<Text>();
        if(txt != null)
        {
            txt.text = text;
        }
        else
        {
            Debug.LogWarning("Can't get Text component");
        }
    }
}
