/*
 * Runs the order selection screen. On Start, InitialValue reads the saved cash and picks the
 * current order from levelNo, using order 1 when levelNo is 0. It clamps that order and the saved
 * "unlocklevel" to the number of lock images, hides the locks on unlocked orders and shows the
 * order number. Order buttons select an unlocked order or open the lock dialog, and the hover
 * marker follows only an accepted choice. Next and previous page a strip of order images with
 * iTween, and start stores the chosen order in levelNo and loads gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour {

    #region ALL DECLARATION
    //==========================================
    private int UnLockedLevelNumber=1;
    public MainMenuCameraControl mainMenuCameraControl;
    public SoundManagerScript soundManager_Script;
    public LoadingScript loadingScript;

    public GameObject levelSelection_UI, mainMenu_UI;


    public GameObject loadingParent;
    public GameObject lockDialog;
    public GameObject levelImage_Child;
    public GameObject levelBig_Image;
    public GameObject prevLevel_Button;
    public GameObject nextLevel_Button;
    public GameObject[] locked_Images;

    public Sprite[] levelBig_Sprite;

    public Transform hover_Image;

    public Text levelNumber_Text;
    public Text levelTime_Text;
    public Text levelReward_Text;

    int currentCash;

    int currentLevelNumber;
    int pageIndex;

    /// <summary>
    /// Set by PressedLeveButton_OnClick and read by ChangeHove. A button must call the press
    /// handler before ChangeHove, or the marker follows the previous choice.
    /// </summary>
    bool needToChangeHover;
    /// <summary>
    /// Cleared while a page slide runs and set again by makeReadyToClick when the tween ends.
    /// Clicks during a slide are ignored.
    /// </summary>
    bool readyToClick = true;
    //==========================================
    #endregion


    #region METHODS

    void Start () {
        lockDialog.SetActive(false);
        InitialValue();
        

    }

    void InitialValue()
    {
        currentCash = PlayerPrefs.GetInt("cash");
        if (GameConstants.levelNo == 0)
        {
            currentLevelNumber = GameConstants.levelNo + 1;
        }
        else
        {
            currentLevelNumber = GameConstants.levelNo;
        }
        // After the last order is delivered levelNo and "unlocklevel" are 11: the selection stays
        // on the last order, with every order unlocked.
        currentLevelNumber = Mathf.Min(currentLevelNumber, locked_Images.Length);

        // UIControl.Awake unlocks order 1 on the first launch; deliveries unlock the others.
        UnLockedLevelNumber = Mathf.Min(PlayerPrefs.GetInt("unlocklevel"), locked_Images.Length);
        Debug.Log(UnLockedLevelNumber);
        RemoveLockImages();
        ChangeSpecification();

        // The strip starts on page 0, so there is no previous page to go to.
        prevLevel_Button.GetComponent<Button>().interactable = false;
    }

    public void StartButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // The selection becomes levelNo, the 1-based index that gameplay uses for every table.
        GameConstants.levelNo = currentLevelNumber;
        GameConstants.goingToLevelSelection = true;
        PlayerPrefs.Save();
        loadingScript.StartLoadingFor_GamePlay();
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_MM);
    }

    public void NextButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        prevLevel_Button.GetComponent<Button>().interactable = true;

        // pageIndex runs from 0 to 2. Each page step slides the strip 950 local units.
        if (pageIndex < 2)
        {
            if (readyToClick)
            {
                pageIndex++;
                if (pageIndex == 2)
                {
                    nextLevel_Button.GetComponent<Button>().interactable = false;
                }

                // The target is relative to the strip's current local x, so the readyToClick lock
                // keeps slides from stacking. On completion, iTween calls "makeReadyToClick" by
                // name on this object.
                iTween.MoveTo(levelImage_Child, iTween.Hash("x", levelImage_Child.transform.localPosition.x - 950f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "makeReadyToClick", "oncompletetarget", this.gameObject));

                readyToClick = false;
            }
        }
    }

    public void PreviousButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        nextLevel_Button.GetComponent<Button>().interactable = true;

        if (pageIndex > 0)
        {
            if (readyToClick)
            {
                pageIndex--;
                if (pageIndex == 0)
                {
                    prevLevel_Button.GetComponent<Button>().interactable = false;
                }

                iTween.MoveTo(levelImage_Child, iTween.Hash("x", levelImage_Child.transform.localPosition.x + 950f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "makeReadyToClick", "oncompletetarget", this.gameObject));

                readyToClick = false;
            }
        }

    }

    /// <summary>
    /// iTween invokes this through the oncomplete name string, so renaming it stops clicks from
    /// being re-enabled.
    /// </summary>
    void makeReadyToClick()
    {
        Debug.Log("making it click");
        readyToClick = true;
    }

    public void PressedLeveButton_OnClick(int pressedLevelNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // Accepts orders 1 to UnLockedLevelNumber. With 3 unlocked, pressing 4 opens the lock
        // dialog and leaves the selection and marker unchanged.
        if (pressedLevelNumber <= UnLockedLevelNumber)
        {
            needToChangeHover = true;
            this.currentLevelNumber = pressedLevelNumber;
            // levelBig_Sprite follows the same indexing as the tables: order n uses entry n - 1.
            levelBig_Image.GetComponent<Image>().sprite = levelBig_Sprite[pressedLevelNumber - 1];
            ChangeSpecification();
        }
        else
        {
            needToChangeHover = false;
            lockDialog.SetActive(true);
        }

    }

    public void ChangeHove(Transform levelButtonObject)
    {
        if (needToChangeHover)
        {
            hover_Image.SetParent(levelButtonObject);
            hover_Image.GetComponent<RectTransform>().localPosition = Vector2.zero;
        }
    }

    void ChangeSpecification()
    {
        levelNumber_Text.text = "Order# "+this.currentLevelNumber.ToString();
    }

    public void Locked_OKBUtton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        lockDialog.SetActive(false);
    }

    void RemoveLockImages()
    {
        // This hides the lock on orders 1 to UnLockedLevelNumber, which InitialValue keeps within
        // locked_Images.
        for (int i = 1; i <= UnLockedLevelNumber; i++)
        {
            locked_Images[i - 1].SetActive(false);
        }
    }
    //==========================================
    #endregion


}
