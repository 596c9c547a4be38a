/*
 * Ends a gameplay round and routes out of it. LevelComplete and LevelFailed both mark the round
 * over in GameConstants and hide the gameplay UI, ride controls and minimap. Both then show the
 * result dialog with its reward, add the reward to the saved "cash", set the title and queue an
 * interstitial 1.5 s later. LevelComplete also advances levelNo, raises "unlocklevel" and counts
 * toward the rate-us prompt. FailChecker pauses on a revive dialog when a video is ready and fails
 * at once otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour {

    #region ALL DECLARATION
    //=======================================
    public SoundManagerScript soundManager_Script;
    public LoadingScript _LoadingScript;

    public GameObject gamePlay_UI;
    public GameObject gameOver_Dialog;
    public GameObject rateUs_Dialog;
    public GameObject revive_Dialog;
    public GameObject next_Button;

    public Image manager_Image;
    public Sprite happyManager_Sprite;
    public Sprite sadManager_Sprite;

    public Text gameOverTitle_Text;
    public Text earnedSkills_Text;
    public Text totalSkills_Text;
    public Text missionReward_Text;
    public Text TotalMissionReward_Text;
    public Text bottom_Text;

    int currentXP;
    int currentCash;

    public Countdown timer;

    //=======================================
    #endregion




    #region ALL METHODS
    //=======================================

    public void NextButton_OnClick()
    {
        Time.timeScale = 1;
        soundManager_Script.PlayAudioClip("buttonClick");
        GameConstants.ResetAllStatic2();
        GameConstants.goingToLevelSelection = true;
        _LoadingScript.SimpleLoading(2);
        
    }

    public void RestartButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // LevelComplete has already raised levelNo, so it is stepped back to replay the same
        // order. For example, completing order 3 leaves levelNo at 4, and this turns it back to 3.
        // After a failure levelNo was never raised.
        if (GameConstants.levelComplete)
        {
            GameConstants.levelNo--;
        }
        GameConstants.ResetAllStatic2();
        _LoadingScript.SimpleLoading(2);
    }

    public void MainMenuButton_OnClick()
    {
        Time.timeScale = 1;
        soundManager_Script.PlayAudioClip("buttonClick");
        GameConstants.ResetAllStatic();
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_MM);
        _LoadingScript.SimpleLoading(1);
    }


    //=======================================
    #endregion

    #region LEVEL_STATE
    //=======================================
    public  void LevelComplete()
    {
        soundManager_Script.PlayAudioClip("levelComplete");
        GameConstants.levelComplete = true;
        GameConstants.isGameOver = true;
        GameConstants.isGameStarted = false;
        GameManager._instence.DisableVehicle_UI();
        gamePlay_UI.SetActive(false);
        gameOver_Dialog.SetActive(true);
        Debug.Log("On Level Complete: " + GameConstants.levelNo);
        // levelReward is 0-based while levelNo is 1-based, so order 3 earns levelReward[2] = 1500.
        // The reward is read before levelNo is incremented below.
        currentCash = LevelConstants.levelReward[GameConstants.levelNo-1];
        missionReward_Text.text = currentCash.ToString();
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + currentCash);
        //Rate Us Dailog
        if (PlayerPrefs.GetInt("rateus", 1) == 2)
        {
            Debug.Log("Rate us Dailog Show");
            rateUs_Dialog.SetActive(true);
        }
        else
        {
            
            Debug.Log("rate: " + PlayerPrefs.GetInt("rateus"));
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus") + 1);

        }


        // unlocklevel only grows. Completing order 3 sets levelNo to 4 and unlocks order 4 unless
        // a higher order is already unlocked.
        GameConstants.levelNo++;
        if(GameConstants.levelNo > PlayerPrefs.GetInt("unlocklevel"))
        {
            PlayerPrefs.SetInt("unlocklevel", GameConstants.levelNo);
        }

        // After the last order there is no next level.
        if (GameConstants.levelNo > LevelConstants.levelObjective.Length)
        {
            next_Button.SetActive(false);
        }

        ChangeTitle();
        GameManager._instence.DisableMiniMap();

        StartCoroutine(ShowInterstitial());

    }

    public void LevelFailed()
    {
        Debug.Log("levelFail");
        soundManager_Script.PlayAudioClip("levelFailed");
        GameConstants.isGameOver = true;
        GameConstants.isGameStarted = false;
        next_Button.SetActive(false);
        gamePlay_UI.SetActive(false);
        gameOver_Dialog.SetActive(true);
        GameManager._instence.DisableVehicle_UI();
        currentCash = 0;
        missionReward_Text.text = currentCash.ToString();
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + currentCash);
        ChangeTitle();
        GameManager._instence.DisableMiniMap();
        StartCoroutine(ShowInterstitial());
    }

    /// <summary>
    /// The checks run in order, and each later true flag overwrites the text set before it. So
    /// levelFailed beats timeup, which beats levelComplete. If no flag is set, the dialog keeps its
    /// previous title.
    /// </summary>
    public void ChangeTitle()
    {
        if (GameConstants.levelComplete)
        {
            gameOverTitle_Text.text = "ORDER DELIVERED";
            manager_Image.sprite = happyManager_Sprite;
            bottom_Text.text = "[Well Done! Delivered pizzas as many as possible to Improve your ranking in Game.]";
        }
        if (GameConstants.timeup)
        {
            gameOverTitle_Text.text = "YOU ARE LATE!";
            manager_Image.sprite = sadManager_Sprite;
            bottom_Text.text = "[ Alas! You're Late to get Customer Satisfaction by Delivering there order in time.]";
        }

        if (GameConstants.levelFailed)
        {
            gameOverTitle_Text.text = "LEVEL FAILED!";
            manager_Image.sprite = sadManager_Sprite;
            bottom_Text.text = "[ Alas! You destroy pizzas into water.]";
        }
    }

    public void RateUs_Yes()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        GameUtilities.RateUsLink();
        rateUs_Dialog.SetActive(false);
        PlayerPrefs.SetInt("rateus", 4);
    }

    public void RateUs_No()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        rateUs_Dialog.SetActive(false);
        PlayerPrefs.SetInt("rateus", 1);
    }


    public void Revive_Yes()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // This method grants no extra time itself; it only requests the video, closes the dialog
        // and resumes time.
        MoPubManager.Show_RewardedVideo();
        revive_Dialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void Revive_No()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        Time.timeScale = 1;
        GameConstants.timeup = true;
        revive_Dialog.SetActive(false);
        LevelFailed();
    }


    public void FailChecker()
    {
        // With a video ready, the round is held at timeScale 0 with isGameStarted false until
        // Revive_Yes or Revive_No resumes it. Otherwise timeup is set so that the failure reads as
        // late.
        if(GameConstants.videoLoaded)
        {
            GameConstants.isGameStarted = false;
            revive_Dialog.SetActive(true);
            GameManager._instence.DisableMiniMap();
            Time.timeScale = 0;
        }
        else
        {
            GameConstants.timeup = true;
            LevelFailed();
        }
    }

    public void GetMoreTime()
    {
        Debug.Log("timer recieved *********");
        // Restarts the countdown at 45 and undoes each part of FailChecker's pause.
        timer.startTimer(45);
        GameConstants.isGameStarted = true;
        GameManager._instence.EnableMiniMap();
        Time.timeScale = 1;
     }

    //=======================================
    #endregion


    #region COROUTINE
    public IEnumerator CallLevelFail(int delay)
    {
        yield return new WaitForSeconds(delay);
        LevelFailed();
    }

    public IEnumerator CallLevelComplete(int delay)
    {
        yield return new WaitForSeconds(delay);
        LevelComplete();
    }

    IEnumerator ShowInterstitial()
    {
        yield return new WaitForSeconds(1.5f);
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);
       
    }

    #endregion


}
