/*
 * Cycles the renderer's main texture through fire1, fire2, fire3 and fire2 at twelve steps a
 * second, repeating every four steps.
 */
using UnityEngine;

[System.Serializable]
public class fireanimator : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture fire1;
    public UnityEngine.Texture fire2;
    public UnityEngine.Texture fire3;
    private float frameRate = 12.0f;
    private float counter = 0;
    public virtual void Update()
    {
        // At 60 fps, counter grows by 0.2 per update.
        counter += UnityEngine.Time.deltaTime * frameRate;
        // Later true checks override earlier ones, so counter 2.5 ends on fire3.
        if (counter > 0 && this.GetComponent<Renderer>().material.mainTexture != fire1) this.GetComponent<Renderer>().material.mainTexture = fire1;
        if (counter > 1 && this.GetComponent<Renderer>().material.mainTexture != fire2) this.GetComponent<Renderer>().material.mainTexture = fire2;
        if (counter > 2 && this.GetComponent<Renderer>().material.mainTexture != fire3) this.GetComponent<Renderer>().material.mainTexture = fire3;
        if (counter > 3 && this.GetComponent<Renderer>().material.mainTexture != fire2) this.GetComponent<Renderer>().material.mainTexture = fire2;
        // Past 4, the cycle restarts.
        if (counter > 4) counter = 0;
    }
	public virtual void Main()
	{
	}
}
