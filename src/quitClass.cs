/*
 * Escape toggles an overlay with Save Game and Quit buttons. While the overlay shows, myObject is
 * deactivated on every GUI event, and it is reactivated once the overlay is closed.
 */
using UnityEngine;

[System.Serializable]
public class quitClass
    : MonoBehaviour
{
    private bool isExit;

    public GameObject myObject;

    public quitClass()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isExit = !isExit;
        }
    }

    public virtual void OnGUI()
    {
        if (isExit)
        {
            if (myObject != null)
            {
                myObject.SetActive(false);
            }
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 3.8f, 100, 100), "Save Game"))
            {
                // Score is written back with its current stored value and saved to disk before the
                // application quits.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score"));
                PlayerPrefs.Save();
                Application.Quit();
            }
            if (GUI.Button(new Rect(Screen.width / 5, Screen.height / 3.8f, 100, 100), "Quit"))
            {
                Application.Quit();
            }
        }
        else
        {
            if (myObject != null)
            {
                myObject.SetActive(true);
            }
        }
    }
}
