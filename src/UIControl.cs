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
