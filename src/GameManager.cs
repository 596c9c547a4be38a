/*
 * Singleton that picks the player's ride for the gameplay scene. Awake reads the 1-based
 * "selectedcar" preference and takes the matching entry from three parallel arrays of UI, camera
 * and vehicle objects. Start then points the minimap at that vehicle. Other scripts reach it
 * through _instence to turn the ride's UI, camera, body and the minimap canvas on and off. The
 * current fields stay null until Awake has run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager _instence = null;

    [Header("All Game Scene Scripts")]
    public GamePlayScript _GamePlayScript;
    

    public GameOverScript _GameOverScript;

    [Header("All Vehicle UserInterface")]
    public GameObject[] vehicles_UI;
    public GameObject[] vehicles_Camers;
    public GameObject[] Vehicles;

    [HideInInspector]
    protected GameObject currentVehicle_UI;
    protected GameObject currentVehicle_Camera;
    protected GameObject currentVehicle;

    [Header("MiniMap")]
    public bl_MiniMap _MiniMap;
    public Canvas miniMap_Canvas;

    void Awake () {
        // Only the first instance registers itself. A later instance still fills its own fields
        // but cannot be reached through _instence.
        if (_instence == null)
        {
            _instence = this;
        }

        // "selectedcar" is 1-based and must lie between 1 and the length of the three parallel
        // vehicle arrays. UIControl.Awake equips ride 1 on the first launch.
        GameConstants.carNo = PlayerPrefs.GetInt("selectedcar");
        currentVehicle_UI = vehicles_UI[GameConstants.carNo - 1];
        currentVehicle_Camera = vehicles_Camers[GameConstants.carNo - 1];
        currentVehicle = Vehicles[GameConstants.carNo - 1];

    }

    void Start()
    {
        if (_MiniMap)
        {
            // This goes through _instence rather than this, so the target is the registered
            // instance's vehicle.
            _MiniMap.SetTarget(_instence.GetCurrentVehicle());
        }
        else
        {
            Debug.LogError("Please Assign (Bi_MiniMap) Object to GamePlayScript");
        }
    }



    #region ALL ENABLE/DISABLE
    public void EnableVehicle_UI()
    {
         currentVehicle_UI.SetActive(true);
    }

    public void DisableVehicle_UI()
    {
         currentVehicle_UI.SetActive(false);
    }

    public void EnableVehicle_Camera()
    {
         currentVehicle_Camera.SetActive(true);
    }

    public void DisableVehicle_Camera()
    {
         currentVehicle_Camera.SetActive(false);
    }

    public void EnableVehicle()
    {
         currentVehicle.SetActive(true);
    }

    public void DisableVehicle()
    {
         currentVehicle.SetActive(false);
    }

    public void EnableMiniMap()
    {
        miniMap_Canvas.enabled = true;
    }

    public void DisableMiniMap()
    {
        miniMap_Canvas.enabled = false;
    }

    #endregion

    #region ALL GET VEHICLES
    public GameObject GetCurrentVehicle()
    {
        return currentVehicle;
    }
    #endregion

}
