/*
 * Loads the saved name, age and employee number from PlayerPrefs into a profile form, mirrors the
 * name into a preview as it is typed, and writes the fields back on save. SaveChanges stores the
 * prefs, refreshes the rider name held by UIControl.instence, then calls CloseProfileDialog, which
 * plays the show animation in reverse and hides the dialog from a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ProfileScript : MonoBehaviour
{

    // Reference
    public SoundManagerScript _SoundManagerScript;

    // UI Part
    public Text finalName_Text;
    public InputField name_InputField;
    public InputField age_InputField;
    public InputField employeeNumber_InputField;


    private void Start()
    {
        finalName_Text.text= PlayerPrefs.GetString("finalname");
        name_InputField.text= PlayerPrefs.GetString("finalname");
       // GetInt returns 0 for a missing key, so 0 counts as unset: a saved age of 0 comes back as
       // an empty field.
       if (PlayerPrefs.GetInt("finalage")!=0)
        {
            age_InputField.text= PlayerPrefs.GetInt("finalage").ToString();
        }
        if (PlayerPrefs.GetInt("employeenumber") != 0)
        {
            employeeNumber_InputField.text = PlayerPrefs.GetInt("employeenumber").ToString();
        }
        UIControl.instence.riderName_Text.text = PlayerPrefs.GetString("finalname");
    }

    private void Update()
    {
        // Tab moves focus from name to age and from age to employee number; nothing wraps back to
        // the name field.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (name_InputField.isFocused)
            {
                age_InputField.Select();
            }
            if (age_InputField.isFocused)
            {
                employeeNumber_InputField.Select();
            }
        }
    }
    public void ChangeNameContinusly()
    {
        finalName_Text.text = name_InputField.text;
    }
    public void SaveChanges()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        UIControl.instence._SoundManagerScript.PlayAudioClip("buttonClick");
        // Empty fields keep their previously saved value, as do an age or employee number that
        // isn't a whole number within int's range.
        if (name_InputField.text !=string.Empty)
        {
            PlayerPrefs.SetString("finalname", name_InputField.text);
        }
        if (int.TryParse(age_InputField.text, out int age))
        {
            PlayerPrefs.SetInt("finalage", age);
        }
        if (int.TryParse(employeeNumber_InputField.text, out int employeeNumber))
        {
            PlayerPrefs.SetInt("employeenumber", employeeNumber);
        }
        UIControl.instence.riderName_Text.text = PlayerPrefs.GetString("finalname");
        CloseProfileDialog();
    }
    public void CloseProfileDialog()
    {
        _SoundManagerScript.PlayAudioClip("buttonClick");
        UIControl.instence._SoundManagerScript.PlayAudioClip("buttonClick");
        // A negative speed started from the clip's end plays it backwards at 1.5 times normal
        // speed, taking the clip length divided by 1.5 seconds.
        UIControl.instence.profile_Animation["ProfileShowing"].speed = -1.5f;
        UIControl.instence.profile_Animation["ProfileShowing"].time =
            UIControl.instence.profile_Animation["ProfileShowing"].length;
        UIControl.instence.profile_Animation.Play();
        StartCoroutine(CloseDelay());
    }
    IEnumerator CloseDelay()
    {
        // Waits 0.3 s less than the clip length before hiding the dialog; for a 1 s clip the
        // reverse run takes about 0.67 s and the wait 0.7 s.
        yield return new WaitForSeconds(UIControl.instence.profile_Animation["ProfileShowing"].length-0.3f);
        UIControl.instence.profileDialog_UI.SetActive(false);
    }
}
