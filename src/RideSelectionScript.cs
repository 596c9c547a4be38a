/*
 * Drives a vehicle selection screen where vehicles are numbered from 1: the model for number n is
 * Cars[n-1], its specification is carSpecification[n-1] and its unlock flag is the PlayerPrefs int
 * "car"+n. ChangeVehicle_Type switches category (camera target, side scroller, first model of the
 * group), and PressedCarButton_OnClick switches model within a category. Both update the
 * specification text and choose between the equip button, the equipped badge and the coming-soon
 * button. currentCar holds the number that EquipButton_OnClick saves as "selectedcar", and
 * needToChangeHover keeps ChangeHove idle until the first such click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class RideSelectionScript : MonoBehaviour {

    [Header("Car Specification Array")]
    public CarSpecification[] carSpecification;


    [Header("Reference Scripts")]
    public MainMenuCameraControl mainMenuCameraControl;
    public SoundManagerScript soundManager_Script;


    public GameObject rideSelection_UI;
    public GameObject MainMenu_UI;


    public GameObject equipButton;
    public GameObject equipImage;
    public GameObject comingSoon_Button;
    public Transform hoveImage;
    


    [Header("GameObjects ARRAY")]
    public GameObject[] Cars;
    public GameObject[] lockedImage;
    int currentCash;
    /// <summary>
    /// Number, from 1, of the vehicle the equip button would save; only unlocked picks and category
    /// switches change it.
    /// </summary>
    int currentCar;
    bool needToChangeHover;


    [Header("Interactive Dialog")]
    public GameObject notEnoughCash_ForCar_Dialog;
    public GameObject comingSoon_Dailog;


    [Header("Specification TEXT")]
    public Text vehicleName;
    public Text power_Text;
    public Text weight_Text;
    public Text speed_Text;


    
   

    [Header("Side Vehicle Scroll images")]
    public GameObject cycleScroller;
    public GameObject bikeScroller;
    public GameObject carScroller;
    public GameObject vanScroller;
    public GameObject droneScroller;
    /// <summary>
    /// Cached in Start; ChangeVehicle_Type turns off Cars[0] through Cars[lastCarIndex].
    /// </summary>
    int lastCarIndex;
    int lockedImage_Length;
    
    // Use this for initialization
    void Start ()
    {
        // Starts as the equipped car; UIControl.Awake equips car 1 on the first launch.
        currentCar = PlayerPrefs.GetInt("selectedcar");
        lastCarIndex = Cars.Length-1;
        lockedImage_Length = lockedImage.Length;
        // Shows car 1's specification whatever currentCar holds, and hides the locked images of
        // unlocked vehicles.
        InitialValue();
    }
    void InitialValue()
    {
        ChangeCar_Specification(1);
        RemoveLock_Images();
    }
    public void PressedCarButton_OnClick(int carIndex)

    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // A locked number leaves currentCar unchanged, and the coming-soon button replaces the
        // equip button, so the equip button can't be pressed for it.
        if (PlayerPrefs.GetInt("car"+carIndex,0)==1)
        {
            needToChangeHover = true;
            equipButton.SetActive(true);
            comingSoon_Button.SetActive(false);
            CheckSelectedCar(carIndex);
            currentCar = carIndex;
        }
        else
        {
            needToChangeHover = true;
            equipButton.SetActive(false);
            equipImage.SetActive(false);
            comingSoon_Button.SetActive(true);
        }
        // Models are grouped as 1-2, 3-5, 6-9, 10-11 and 12-13, and only the clicked model of its
        // group stays on. For carIndex 4, Cars[2] to Cars[4] go off and Cars[3] comes on. A number
        // outside 1-13 changes no model.
        if(carIndex>=1 && carIndex<=2)
        {
            Cars[0].SetActive(false);
            Cars[1].SetActive(false);
            Cars[carIndex-1].SetActive(true);
        }
        if (carIndex >= 3 && carIndex <= 5)
        {
            Cars[2].SetActive(false);
            Cars[3].SetActive(false);
            Cars[4].SetActive(false);
            Cars[carIndex-1].SetActive(true);
        }
        if (carIndex >= 6 && carIndex <= 9)
        {
            Cars[5].SetActive(false);
            Cars[6].SetActive(false);
            Cars[7].SetActive(false);
            Cars[8].SetActive(false);
            Cars[carIndex-1].SetActive(true);
        }
        if (carIndex >= 10 && carIndex <= 11)
        {
            Cars[9].SetActive(false);
            Cars[10].SetActive(false);
            Cars[carIndex-1].SetActive(true);
        }
        if (carIndex >= 12 && carIndex <= 13)
        {
            Cars[11].SetActive(false);
            Cars[12].SetActive(false);
            Cars[carIndex-1].SetActive(true);
        }
        // Runs for locked and unlocked vehicles alike, so a locked vehicle still shows its stats.
        ChangeCar_Specification(carIndex);
    }
    void CheckSelectedCar(int carNumber)
    {
        // Compares against the saved equip choice, not currentCar, so the badge only shows for the
        // vehicle actually equipped.
        if(PlayerPrefs.GetInt("selectedcar")== carNumber)
        {
            equipButton.SetActive(false);
            equipImage.SetActive(true);
            comingSoon_Button.SetActive(false);
        }
        else
        {
            equipImage.SetActive(false);
            equipButton.SetActive(true);
            comingSoon_Button.SetActive(false);
        }
    }
    /// <summary>
    /// Run this after CheckSelectedCar. For a locked car it hides the equip button and badge that
    /// CheckSelectedCar may have shown.
    /// </summary>
    void CheckVehicleLocked(int carNumber)
    {
        if(PlayerPrefs.GetInt("car"+carNumber)==1)
        {
            comingSoon_Button.SetActive(false);
        }
        else
        {
            equipImage.SetActive(false);
            equipButton.SetActive(false);
            comingSoon_Button.SetActive(true);
        }
    }
    /// <summary>
    /// targetNumber 1 to 5 picks the cycle, bike, car, van or drone scroller. The camera still
    /// moves for other values, which change no scroller or text.
    /// </summary>
    public void ChangeVehicle_Type(int targetNumber)
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        UIControl.instence._CameraControl.MoveToTarget(targetNumber);

        needToChangeHover = true;
        // Turns every model off, then turns on the first model of each group (numbers 1, 3, 6, 10,
        // 12) so each category shows its default; Cars needs at least 12 entries.
        for(int a=0; a<= lastCarIndex; a++)
        {
            Cars[a].SetActive(false);
        }
        Cars[0].SetActive(true);
        Cars[2].SetActive(true);
        Cars[5].SetActive(true);
        Cars[9].SetActive(true);
        Cars[11].SetActive(true);
        switch (targetNumber)
        {
            case 1:
                cycleScroller.SetActive(true);
                bikeScroller.SetActive(false);
                carScroller.SetActive(false);
                vanScroller.SetActive(false);
                droneScroller.SetActive(false);

                // Each case selects the group's first vehicle and sets currentCar to it even if
                // locked. CheckVehicleLocked runs last so it can undo the equip button that
                // CheckSelectedCar turned on.
                ChangeCar_Specification(1);
                CheckSelectedCar(1);
                currentCar = 1;
                CheckVehicleLocked(1);
                break;
            case 2:
                cycleScroller.SetActive(false);
                bikeScroller.SetActive(true);
                carScroller.SetActive(false);
                vanScroller.SetActive(false);
                droneScroller.SetActive(false);

                ChangeCar_Specification(3);
                CheckSelectedCar(3);
                currentCar = 3;
                CheckVehicleLocked(3);
                break;
            case 3:
                cycleScroller.SetActive(false);
                bikeScroller.SetActive(false);
                carScroller.SetActive(true);
                vanScroller.SetActive(false);
                droneScroller.SetActive(false);

                ChangeCar_Specification(6);
                CheckSelectedCar(6);                
                currentCar =6;
                CheckVehicleLocked(6);
                break;
            case 4:
                cycleScroller.SetActive(false);
                bikeScroller.SetActive(false);
                carScroller.SetActive(false);
                vanScroller.SetActive(true);
                droneScroller.SetActive(false);

                ChangeCar_Specification(10);
                CheckSelectedCar(10);
                currentCar = 10;
                CheckVehicleLocked(10);
                break;
            case 5:
                cycleScroller.SetActive(false);
                bikeScroller.SetActive(false);
                carScroller.SetActive(false);
                vanScroller.SetActive(false);
                droneScroller.SetActive(true);

                ChangeCar_Specification(12);
                CheckSelectedCar(12);
                currentCar = 12;
                CheckVehicleLocked(12);
                break;
        }
    }
    /// <summary>
    /// Parents the shared hover marker to the given button and centres it; before any vehicle or
    /// category click it stays where it is.
    /// </summary>
    public void ChangeHove(Transform levelButtonObject)
    {
        if (needToChangeHover)
        {
            hoveImage.SetParent(levelButtonObject);
            hoveImage.GetComponent<RectTransform>().localPosition = Vector2.zero;
        }
    }
    /// <summary>
    /// carNumber is 1-based. A value of 0, or one above the array size, throws
    /// IndexOutOfRangeException.
    /// </summary>
    void ChangeCar_Specification(int carNumber)
    {
        vehicleName.text = carSpecification[carNumber-1].name;
        power_Text.text = carSpecification[carNumber - 1].power;
        speed_Text.text = carSpecification[carNumber - 1].speed;
        weight_Text.text = carSpecification[carNumber - 1].weight;

    }
    public void RemoveLock_Images()
    {
        // Checks cars 1 to Length, and lockedImage[a-1] belongs to car a.
        for(int a=1; a<= lockedImage_Length; a++)
        {
            // Only hides; this never shows a locked image again once hidden.
            if(PlayerPrefs.GetInt("car"+a)==1)
            {
                lockedImage[a - 1].SetActive(false);
            }
        }
        
    }
    public void EquipButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        Debug.Log("Ëquip Car Number is: " + currentCar);
        // Saved immediately; CheckSelectedCar then reads it back and swaps the equip button for
        // the equipped badge.
        PlayerPrefs.SetInt("selectedcar", currentCar);
        CheckSelectedCar(currentCar);
    }
    public void ComingSoonButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        // Only opens the dialog; CancelComingSoon_Dialog closes it.
        comingSoon_Dailog.SetActive(true);
    }
    public void CancelComingSoon_Dialog()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        comingSoon_Dailog.SetActive(false);
    }
    public void FeedbackButton_OnClick()
    {
        soundManager_Script.PlayAudioClip("buttonClick");
        GameUtilities.RateUsLink();
    }
    
}
