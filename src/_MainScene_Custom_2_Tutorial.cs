/*
 * Shows or hides the photo-custom tutorial. Awake shows it only when the Check_CustomTutorial
 * PlayerPrefs key is missing. A touch on the tutorial's own button stores that key and hides it,
 * and the Re button shows it again. Showing also enables the exit image and moves the masked
 * picture to that image's sibling index. Hiding puts the picture back at sibling index 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Custom_2_Tutorial : MonoBehaviour
{
    public GameObject Tutorial;
    public _Button Tutorial_CheckTouch;
    public Image image_Button_Exit;

    public Transform MaskedPicture;

    public _Button Button_Re;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("Check_CustomTutorial"))
        {
            _0_Enable_Tutorial();
        }
        else
        {
            _1_Disable_Tutorial();
        }
    }

    private void Update()
    {
        if (Button_Re._CheckTouch())
        {
            _0_Enable_Tutorial();
        }
        else if (Tutorial_CheckTouch._CheckTouch())
        {
            PlayerPrefs.SetString("Check_CustomTutorial", "Check_CustomTutorial");
            _1_Disable_Tutorial();
        }
    }

    void _0_Enable_Tutorial()
    {
        image_Button_Exit.enabled = true;

        MaskedPicture.SetSiblingIndex(image_Button_Exit.transform.GetSiblingIndex());

        Tutorial.SetActive(true);

        Button_Re.gameObject.SetActive(false);
        Tutorial_CheckTouch.gameObject.SetActive(true);
    }

    void _1_Disable_Tutorial()
    {
        image_Button_Exit.enabled = false;

        MaskedPicture.SetSiblingIndex(1);

        Tutorial.SetActive(false);

        Button_Re.gameObject.SetActive(true);
        Tutorial_CheckTouch.gameObject.SetActive(false);
    }
}
