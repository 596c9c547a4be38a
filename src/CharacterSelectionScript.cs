/*
 * Runs the ride colour picker. A colour button plays the click sound, stores its 1-based index and
 * puts that colour's texture on the shared character material. An owned colour shows the equip
 * image; any other colour shows the coming-soon button and dialog. A hover marker moves onto the
 * chosen button, and the feedback button opens the rate-us link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionScript : MonoBehaviour
{
    public MainMenuCameraControl mainMenuCameraControl;
    public SoundManagerScript _soundManagerScripts;

    public GameObject characterSelection_UI, MainMenu_UI;

    int colorNumber;

    public GameObject equipImage;
    public GameObject comingSoon_Button;
    public GameObject comingSoon_Dailog;

    public Transform hoveImage;

    public Material characterMaterial;
    public Texture[] charaterTextures;

   

    public void PressedColorButton_OnClick(int colorIndex)
    {
        _soundManagerScripts.PlayAudioClip("buttonClick");
        colorNumber = colorIndex;
        // Only a stored value of exactly 1 counts as owned. A missing key reads as 0, so colour 3
        // with no saved "color3" opens the coming-soon dialog.
        if (PlayerPrefs.GetInt("color" + colorIndex, 0) == 1)
        {
            equipImage.SetActive(true);
            comingSoon_Button.SetActive(false);
        }
        else
        {
            equipImage.SetActive(false);
            comingSoon_Button.SetActive(true);
            comingSoon_Dailog.SetActive(true);
        }
        // Index 1 maps to charaterTextures[0]. The texture is set for unowned colours too, so the
        // material previews them.
        characterMaterial.mainTexture = charaterTextures[colorIndex - 1];
    }

    public void ChangeHove(Transform levelButtonObject)
    {
        hoveImage.SetParent(levelButtonObject);
        // Zeroing the local position after reparenting puts the marker on the new parent's pivot.
        hoveImage.GetComponent<RectTransform>().localPosition = Vector2.zero;
    }

    public void InitialValue()
    {
        
        characterMaterial.mainTexture = charaterTextures[0];
        comingSoon_Button.SetActive(false);
    }

    public void ComingSoonButton_OnClick()
    {
        _soundManagerScripts.PlayAudioClip("buttonClick");
        comingSoon_Dailog.SetActive(true);
    }
    public void CancelComingSoon_Dialog()
    {
        _soundManagerScripts.PlayAudioClip("buttonClick");
        comingSoon_Dailog.SetActive(false);
    }

    public void FeedbackButton_OnClick()
    {
        _soundManagerScripts.PlayAudioClip("buttonClick");
        GameUtilities.RateUsLink();
    }

}
