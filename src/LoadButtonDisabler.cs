/*
 * Makes the attached Button interactable only while GameManager reports a saved game, rechecking
 * on Start and on each OnGameSaved event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadButtonDisabler : MonoBehaviour
{
    void Start()
    {
        SetButtonState();
    }

    private void OnEnable()
    {
        GameManager.OnGameSaved += SetButtonState;
    }

    private void OnDisable()
    {
        GameManager.OnGameSaved -= SetButtonState;
    }

    private void SetButtonState()
    {
        Button btn = this.GetComponent<Button>();

        //True if at least one save slot is enabled!
        if(!GameManager.Instance.IsSavedGameAvailable())
        {
            // With the child Text as target graphic, the disabled tint dims the label instead of
            // the Image.
            btn.targetGraphic = btn.GetComponentInChildren<Text>();
            btn.interactable = false;
        }
        else
        {
            btn.targetGraphic = GetComponent<Image>();
            btn.interactable = true;
        }
        
    }
}
