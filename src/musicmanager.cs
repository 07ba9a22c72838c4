/*
 * Keeps its object alive across scene loads, marked once in Start.
 */
using UnityEngine;

[System.Serializable]
public class musicmanager
    : MonoBehaviour
{
    public musicmanager()
    {
    }

    public virtual void Start()
    {
        Object.DontDestroyOnLoad(gameObject);
    }
}
