/*
 * Handles main-menu button presses: each handler plays a click sound, hides the main menu panel,
 * and shows the matching panel after a short coroutine wait. Most handlers also move the camera
 * with MoveToTarget. Awake takes the loading path on first start or otherwise replays the menu
 * track.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public MainMenuCameraControl mainMenu_CameraControl;
    public LoadingScript        loadingScript;
    public SoundManagerScript   soundManager_Script;

    public GameObject mainMenu_UI;
    public GameObject exitDialog_UI;
    public GameObject characterSelection_UI;
    public GameObject levelSelection_UI;
    public GameObject rideSelection_UI;

    void Awake()
    {
        InitialValues();
    }
    private void InitialValues()
    {
        // OnVeryStart is a static flag that is cleared here, so later loads of this scene skip the
        // loading path unless it is set again.
        if (GameConstants.OnVeryStart)
        {
            loadingScript.StartLoadingFor_MainMenu();
            GameConstants.OnVeryStart = false;
        }
        else
        {
            loadingScript.mainMenu_Track.Play();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape reuses the exit handler, so each press starts another delay coroutine.
            ExitButton_OnClick(8);
        }
    }

    #region Exit Buttons
    public void ExitButton_OnClick(int targetNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");        
        mainMenu_CameraControl.MoveToTarget(targetNumber);       
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_MM);
        StartCoroutine(Exit_UI_Delay());
        
    }

    IEnumerator Exit_UI_Delay()
    {
        mainMenu_UI.SetActive(false);
        // Hiding the menu first and waiting half a second lets the camera move begin before the
        // dialog appears.
        yield return new WaitForSeconds(0.5f);
        exitDialog_UI.SetActive(true);
    }
    public void YesExitButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        Application.Quit();
    }
    public void NoExitButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        exitDialog_UI.SetActive(false);
        mainMenu_UI.SetActive(true);
        // Going back to view 0 also hides the back button through the i == 0 check in
        // MoveToTarget.
        mainMenu_CameraControl.MoveToTarget(0);
    }
    #endregion

    #region Character Selection Buttons
    public void CharacterButton_OnClick(int targetNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        mainMenu_CameraControl.MoveToTarget(targetNumber);
        StartCoroutine(Character_UI_Delay());
    }

    IEnumerator Character_UI_Delay()
    {
        mainMenu_UI.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        characterSelection_UI.SetActive(true);
    }
    #endregion

    #region Level Selection Buttons
    public void LevelSelectButton_OnClick(int targetNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        mainMenu_CameraControl.MoveToTarget(targetNumber);
        StartCoroutine(Level_UI_Delay());
    }

    IEnumerator Level_UI_Delay()
    {
        mainMenu_UI.SetActive(false);
        // The level panel waits only 0.25 s, and the speed of its appearance animation is set to 1
        // before it plays.
        yield return new WaitForSeconds(0.25f);
        levelSelection_UI.SetActive(true);
        UIControl.instence.levelSelection_Animation["LevelSelectionAppearance"].speed = 1f;
        UIControl.instence.levelSelection_Animation.Play();
    }
    #endregion

    #region Ride Selection Buttons      
    public void RideSelectButton_OnClick(int targetNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
                
        // This is the only handler that does not move the camera: targetNumber goes to
        // ChangeVehicle_Type.
        UIControl.instence._RideSelectionScript.ChangeVehicle_Type(targetNumber);
        StartCoroutine(Ride_UI_Delay());        
    }

    IEnumerator Ride_UI_Delay()
    {
        mainMenu_UI.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        rideSelection_UI.SetActive(true);
    }
    #endregion    
}
