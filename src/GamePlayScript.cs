/*
 * Runs the start and pause flow of a gameplay round. Through InitialValues, Start activates the
 * current order's level object and moves the chosen ride to that order's spawn point. It also
 * starts the countdown from levelTime and shows the objective dialog with the gameplay UI hidden.
 * The OK button starts play by setting isGameStarted and showing the ride UI and minimap. Pause
 * freezes time and shows an interstitial, and resume reverses each of those steps. Restart and
 * main-menu reset GameConstants and load through the loading script.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour
{

    #region ALL DECLARATION
    //================================
    public LoadingScript _LoadingScript;
    public SoundManagerScript soundManager_Script;
    public GameOverScript gameOverScript;
    public Countdown timerScript;

    public GameObject[] LevelsObject;
    public GameObject[] LevelSpawnPoint;
    public GameObject gamePlay_UI;
    public GameObject pause_Dialog_UI;
    public GameObject objective_Dialog_UI;

    public Text objectiveTitle_Text;
    public Text objective_Text;

    public GameObject stopParent_Image;
    public Image stopOutter_Image;
    public Image stopInner_Image;
    public Image stop_Image;
    public Image Tick_Image;

    public bool goingToStop;
    public bool isParked;
    bool parked;
    //================================
    #endregion

    #region BUILD_IN_METHODS
    //================================

    private void Awake()
    {
        // Both ads are requested at scene load, before the round can end or be paused.
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
        MoPubManager.Load_RewardedVideo();
     }

    void Start()
    {
        Time.timeScale = 1;
        InitialValues();
    }

    public void OkButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        objective_Dialog_UI.SetActive(false);
        GameConstants.isGameStarted = true;
        gamePlay_UI.SetActive(true);
        GameManager._instence.EnableVehicle_UI();
        GameManager._instence.EnableMiniMap();
    }

    //================================
    #endregion


    #region ALL METHODS
    //================================

    void InitialValues()
    {
        // levelNo is 1-based and indexes LevelsObject, LevelSpawnPoint and the LevelConstants
        // tables together. Order 1 uses entry 0 of each, so every one of them needs at least
        // levelNo entries.
        LevelsObject[GameConstants.levelNo - 1].SetActive(true);
        GameManager._instence.GetCurrentVehicle().transform.position = LevelSpawnPoint[GameConstants.levelNo - 1].transform.position;
        GameManager._instence.GetCurrentVehicle().transform.rotation = LevelSpawnPoint[GameConstants.levelNo - 1].transform.rotation;
        // The vehicle is positioned before it is enabled, and GameManager.Awake must already have
        // chosen it.
        GameManager._instence.EnableVehicle();
        GameManager._instence.EnableVehicle_Camera();
        GameManager._instence.DisableMiniMap();
        objectiveTitle_Text.text = "Order#"+GameConstants.levelNo;
        objective_Text.text = LevelConstants.levelObjective[GameConstants.levelNo - 1];
        // For order 1 this passes levelTime[0] = 60.
        timerScript.startTimer(LevelConstants.levelTime[GameConstants.levelNo - 1]);
        gamePlay_UI.SetActive(false);
        objective_Dialog_UI.SetActive(true);

    }


    //================================
    #endregion

    #region BUTTONS
    // OnClickButton

    public void PauseButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        gamePlay_UI.SetActive(false);
        pause_Dialog_UI.SetActive(true);
        GameManager._instence.DisableVehicle_UI();
        // The interstitial is shown before timeScale is zeroed. ResumeButton_OnClick requests the
        // next one.
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);
        Time.timeScale = 0;
        GameManager._instence.DisableMiniMap();
        GameConstants.isGameStarted = false;
    }

    public void ResumeButton_OnClick()
    {
        Time.timeScale = 1;
        soundManager_Script.PlayAudioClip("buttonClick");
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
        gamePlay_UI.SetActive(true);
        pause_Dialog_UI.SetActive(false);
        GameManager._instence.EnableVehicle_UI();
        GameManager._instence.EnableMiniMap();
        GameConstants.isGameStarted = true;
    }

    public void RestartButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        GameConstants.ResetAllStatic2();
        Time.timeScale = 1;
        GameManager._instence.DisableMiniMap();
        _LoadingScript.SimpleLoading(2);
    }

    public void MainMenuButton_OnClick()
    {
        Time.timeScale = 1;
        soundManager_Script.PlayAudioClip("buttonClick");
        GameConstants.ResetAllStatic();
        // Unlike GameOverScript's main-menu button, this one clears goingToLevelSelection
        // explicitly.
        GameConstants.goingToLevelSelection = false;
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_MM);
        GameManager._instence.DisableMiniMap();
        _LoadingScript.SimpleLoading(1);
    }

    //================================
    #endregion
}
