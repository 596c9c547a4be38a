/*
 * Restores saved graphics quality, music and sound choices into the settings toggles at Start and
 * applies them, and writes each new choice back to PlayerPrefs when a toggle changes. Quality is
 * stored as the strings low, medium and high, mapped to quality levels 0, 1 and 2. Music mutes
 * only the MM_Track source, while sound sets the global AudioListener volume to 0 or 1.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour {


    // Reference
    public SoundManagerScript _SoundManagerScript;

    // UI Part
    public ToggleGroup toggleGroup;
    public Toggle musicToggle;
    public Toggle soundToggle;

    // Audio Track
    public AudioSource MM_Track;



    // Use this for initialization
    void Start ()
    {
        // Toggle order follows the hierarchy under toggleGroup; indexes 0, 1 and 2 must be low,
        // medium and high.
        Toggle[] allToggles = toggleGroup.GetComponentsInChildren<Toggle>();

        string qualityText = PlayerPrefs.GetString("quality");
        // A missing key, or any string other than the three listed, sets no toggle and leaves the
        // quality level as it is.
        switch (qualityText)
        {
            case "low":
                // Setting isOn raises the toggle's onValueChanged event, so any handlers wired to
                // it run during Start too.
                allToggles[0].isOn = true;
                QualitySettings.SetQualityLevel(0);
                break;
            case "medium":
                allToggles[1].isOn = true;
                QualitySettings.SetQualityLevel(1);
                break;
            case "high":
                allToggles[2].isOn = true;
                QualitySettings.SetQualityLevel(2);
                break;
        }
        // UIControl.Awake turns music and sound on at the first launch.
        if (PlayerPrefs.GetInt("music")==1)
        {
            musicToggle.isOn = true;
            MM_Track.mute = false;
        }
        else
        {
            musicToggle.isOn = false;
            MM_Track.mute = true;
        }
        if(PlayerPrefs.GetInt("sound") == 1)
        {
            soundToggle.isOn = true;
            // AudioListener.volume is global, so 0 silences every source, including the music
            // track and button clicks.
            AudioListener.volume = 1;
        }
        else
        {
            soundToggle.isOn = false;
            AudioListener.volume = 0;
        }
	}
    public void SettingBackButton_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        UIControl.instence.settingDialog_UI.SetActive(false);
        UIControl.instence.mainMenu_UI.SetActive(true);
        UIControl.instence._CameraControl.MoveToTarget(0);

        
    }
    public void MoreGame_Button_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        GameUtilities.moreAppsLink();
    }
    public void RateUs_Button_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        GameUtilities.RateUsLink();
    }
    public void Privacy_Button_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        GameUtilities.PrivacyURL();
    }
    /// <summary>
    /// qualityText comes from the caller, such as a toggle event; an unknown string does nothing
    /// beyond the click sound.
    /// </summary>
    public void QualityToggleChange(string qualityText)
    {

        _SoundManagerScript.PlayAudioClip("buttonClick");
        switch (qualityText)
        {
            case "low":
                Debug.Log("Low");
                PlayerPrefs.SetString("quality", "low");
                QualitySettings.SetQualityLevel(0);
                break;
            case "medium":
                Debug.Log("medium");
                PlayerPrefs.SetString("quality", "medium");
                QualitySettings.SetQualityLevel(1);
                break;
            case "high":
                Debug.Log("high");
                PlayerPrefs.SetString("quality", "high");
                QualitySettings.SetQualityLevel(2);
                break;
        }
    }
    public void MusicToggle_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        // Reads the toggle's current isOn, so when called from its change event it applies and
        // saves the new state.
        if (musicToggle.isOn)
        {
            MM_Track.mute = false;
            PlayerPrefs.SetInt("music", 1);
        }
        if (!musicToggle.isOn)
        {
            MM_Track.mute = true;
            PlayerPrefs.SetInt("music", 0);
        }
        
    }
    public void SoundToggle_OnClick()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        if (soundToggle.isOn)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("sound", 1);
        }
        if (!soundToggle.isOn)
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("sound", 0);
        }

    }


}
