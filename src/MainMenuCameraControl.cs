/*
 * Eases the attached camera toward preset view transforms each physics step, and picks a view by
 * index to swap the title sprite and show or hide the title and back button. views and
 * titleSprites are read with the same index, so both need an entry for every index passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCameraControl : MonoBehaviour
{

    public Transform[] views;
    public Sprite[] titleSprites;
    public float transitionSpeed;

    Transform currentView;
    
    public Animator cameraAnimation;
    public Image sceneTitle_Image;
    public GameObject backButton;
    
    void Start()
    {
        currentView = views[0];
        sceneTitle_Image.sprite = titleSprites[0];
        backButton.SetActive(false);
    }
    void FixedUpdate()
    {

        // Lerping from the current position by a fixed fraction gives an easing that slows as it
        // nears the target: with transitionSpeed 5 and a 0.02 s step, a tenth of the remaining gap
        // closes each step.
        transform.position = Vector3.Lerp(transform.position, currentView.position, Time.deltaTime * transitionSpeed);
        // LerpAngle on each Euler axis takes the shorter way round, so 350 to 10 degrees passes
        // through 0.
        Vector3 currentAngle = new Vector3
                (
                    Mathf.LerpAngle(transform.rotation.eulerAngles.x, currentView.rotation.eulerAngles.x, Time.deltaTime * transitionSpeed),
                    Mathf.LerpAngle(transform.rotation.eulerAngles.y, currentView.rotation.eulerAngles.y, Time.deltaTime * transitionSpeed),
                    Mathf.LerpAngle(transform.rotation.eulerAngles.z, currentView.rotation.eulerAngles.z, Time.deltaTime * transitionSpeed)
                );
        transform.eulerAngles = currentAngle;
    }

    public void MoveToTarget(int i)
    {        
        currentView = views[i];
        sceneTitle_Image.sprite = titleSprites[i];

        if (i == 8 || i == 6 || i ==10)
        {            
            sceneTitle_Image.gameObject.SetActive(false);
            backButton.SetActive(false);
        }
        else
        {            
            sceneTitle_Image.gameObject.SetActive(true);
            backButton.SetActive(true);
        }

        // This check runs after the branch above, so view 0 shows the title but keeps the back
        // button hidden.
        if (i == 0)
        {
            backButton.SetActive(false);
        }        
    }
}
