using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's shared references, reached through instence.
/// </summary>
public class UIControl : MonoBehaviour
{
    public static UIControl instence;

    public MainMenuCameraControl _CameraControl;
    public GameObject settingDialog_UI;
    public GameObject mainMenu_UI;
    public Animation levelSelection_Animation;
    public RideSelectionScript _RideSelectionScript;
    public Text riderName_Text;
    public SoundManagerScript _SoundManagerScript;
    public Animation profile_Animation;
    public GameObject profileDialog_UI;

    void Awake()
    {
        instence = this;
        // First launch: ride 1, colour 1 and order 1 are owned, ride 1 is equipped, and music and
        // sound are on.
        if (PlayerPrefs.GetInt("selectedcar") == 0)
        {
            PlayerPrefs.SetInt("car1", 1);
            PlayerPrefs.SetInt("color1", 1);
            PlayerPrefs.SetInt("unlocklevel", 1);
            PlayerPrefs.SetInt("selectedcar", 1);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
        }
    }

    /// <summary>
    /// Opens the profile dialog and plays its show animation forward from the start, the reverse of
    /// ProfileScript.CloseProfileDialog.
    /// </summary>
    public IEnumerator ShowProfile_FirstTime()
    {
        profileDialog_UI.SetActive(true);
        profile_Animation["ProfileShowing"].speed = 1f;
        profile_Animation["ProfileShowing"].time = 0f;
        profile_Animation.Play();
        yield break;
    }
}
