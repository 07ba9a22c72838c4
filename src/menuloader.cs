/*
 * On start, unloads unused assets and at once loads the menu scene.
 */
using UnityEngine;

[System.Serializable]
public class menuloader
    : MonoBehaviour
{
    public GameObject SpotLight;

    public menuloader()
    {
    }

    public virtual void Start()
    {
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("menu");
    }
}
