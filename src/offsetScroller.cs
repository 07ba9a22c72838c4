/*
 * Scrolls the shared material's main texture sideways at scrollspeed while keeping the original y
 * offset. It restores the saved offset when disabled.
 */
using UnityEngine;

[System.Serializable]
public class offsetScroller
    : MonoBehaviour
{
    private float offsetX;

    public Vector2 offset;

    private Vector2 savedOffset;

    public float scrollspeed;

    public offsetScroller()
    {
    }

    public virtual void Start()
    {
        savedOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");
    }

    public virtual void Update()
    {
        // Repeat wraps into 0 to 1, so time 7.5 at speed 0.2 gives 1.5, stored as 0.5.
        offsetX = Mathf.Repeat(Time.time * scrollspeed, 1);
        offset = new Vector2(offsetX, savedOffset.y);
        renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    public virtual void OnDisable()
    {
        // The shared material serves every renderer that uses it, so the offset is reset to the
        // value saved in Start.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
