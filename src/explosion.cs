/*
 * Plays explodeSound once on spawn, then removes the object shortly after.
 */
using UnityEngine;

[System.Serializable]
public class explosion : MonoBehaviour
{
    public AudioClip explodeSound;
    private Texture blankTexture;
    private float counter;
    private float frameRate;

    public explosion()
    {
        frameRate = 4.0f;
    }

    public virtual void Start()
    {
        audio.PlayOneShot(explodeSound);
    }

    public virtual void Update()
    {
        // counter grows four times as fast as time and must pass 4 × 0.62 = 2.48, so the object
        // lasts about 0.62 s.
        counter += (Time.deltaTime * frameRate);

        if (counter > frameRate * 0.62f)
            Destroy(gameObject);
    }

    public virtual void Main() {}
}
