/*
 * Draws five image buttons down the screen, and each one unloads unused assets and loads its own
 * game scene. If no button loads a scene first, the story scroller scene loads after 15 seconds.
 */
using UnityEngine;

[System.Serializable]
public class menu
    : MonoBehaviour
{
    public Texture ButtonGfx;

    public menu()
    {
    }

    public virtual void Start()
    {
        // Invoke calls doIntroStory by name once, 15 seconds after Start.
        Invoke("doIntroStory", 15);
    }

    public virtual void Update()
    {
    }

    public virtual void doIntroStory()
    {
        Application.LoadLevel("storyscroller");
    }

    public virtual void OnGUI()
    {
        // All buttons share x, width and height, and only the y divisor changes. Height comes from
        // the integer division Screen.width / 13, so on 1920x1080 this button sits at 600, 229.8
        // with a size of about 738.5 by 147.
        if (GUI.Button(new Rect(Screen.width / 3.2f, Screen.height / 4.7f, Screen.width / 2.6f, Screen.width / 13), ButtonGfx, string.Empty))
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("game");
        }
        if (GUI.Button(new Rect(Screen.width / 3.2f, Screen.height / 2.7f, Screen.width / 2.6f, Screen.width / 13), ButtonGfx, string.Empty))
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("game2");
        }
        if (GUI.Button(new Rect(Screen.width / 3.2f, Screen.height / 1.9f, Screen.width / 2.6f, Screen.width / 13), ButtonGfx, string.Empty))
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("game3");
        }
        if (GUI.Button(new Rect(Screen.width / 3.2f, Screen.height / 1.45f, Screen.width / 2.6f, Screen.width / 13), ButtonGfx, string.Empty))
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("game4");
        }
        if (GUI.Button(new Rect(Screen.width / 3.2f, Screen.height / 1.18f, Screen.width / 2.6f, Screen.width / 13), ButtonGfx, string.Empty))
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("game5");
        }
    }
}
