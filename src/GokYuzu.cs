using UnityEngine;

public class GokYuzu : MonoBehaviour
{
    Renderer rend;
    public float scrollSpeed = 0.0001f;
    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // With the default 0.0001 the texture needs 10000 s to scroll one full width.
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(-offset, 0));
    }
}
