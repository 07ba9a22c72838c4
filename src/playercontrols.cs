using UnityEngine;

[System.Serializable]
public class playercontrols
    : MonoBehaviour
{
    private int orbsCollected;

    private int level;

    public playercontrols()
    {
        level = 1;
    }

    public virtual void Update()
    {
        // Back (Escape on a phone) pauses and resumes; shiphealth shows the pause screen while
        // "Pause" is 1.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("Pause") == 1)
            {
                PlayerPrefs.SetInt("Pause", 0);
                Time.timeScale = 1;
            }
            else
            {
                PlayerPrefs.SetInt("Pause", 1);
                Time.timeScale = 0;
            }
        }
        if (Input.touchCount > 0)
        {
            // A drag across the whole screen width moves the ship 24 units, the width of the
            // play field; screen y steers along world z.
            Vector2 drag = Input.GetTouch(0).deltaPosition * (24f / Screen.width);
            transform.position = transform.position + new Vector3(drag.x, 0, drag.y);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "experience")
        {
            Object.Destroy(other.gameObject);
            orbsCollected++;
            // Every 10 orbs raise the weapon level by one, reported once each, up to level 10.
            if (orbsCollected % 10 == 0 && level < 10)
            {
                level++;
                SendMessage("levelup", (float)level);
            }
        }
        if (other.name == "weaponcarrier1(Clone)")
        {
            Object.Destroy(other.gameObject);
            SendMessage("switchweapon", 1);
        }
        if (other.name == "weaponcarrier2(Clone)")
        {
            Object.Destroy(other.gameObject);
            SendMessage("switchweapon", 2);
        }
        if (other.name == "weaponcarrier3(Clone)")
        {
            Object.Destroy(other.gameObject);
            SendMessage("switchweapon", 3);
        }
    }
}
