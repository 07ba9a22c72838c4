/*
 * Each fixed step moves its object forward in local z at 1 unit per second and up in local y at 30
 * per second, scaled by Time.deltaTime; OnGUI draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class ScrollText
    : MonoBehaviour
{
    public ScrollText()
    {
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = transform.localPosition;
        position.z = transform.localPosition.z + 1 * Time.deltaTime;
        transform.localPosition = position;
        position = transform.localPosition;
        position.y = transform.localPosition.y + 30 * Time.deltaTime;
        transform.localPosition = position;
    }

    public virtual void OnGUI()
    {
    }
}
