/*
 * After each frame's updates, scrolls a texture on one of this renderer's materials by
 * uvAnimationRate per second. The offset keeps accumulating while the renderer is disabled, but it
 * is only written while the renderer is enabled.
 */
using UnityEngine;

public class MoveCubeTexture : MonoBehaviour {
    public int materialIndex;
    public Texture myTexture;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;
    float scrollSpeed = 0.1f;

    void LateUpdate() {
        ScrollUVs();
    }

    void ScrollUVs() {
        uvOffset += (uvAnimationRate * Time.deltaTime);

        if (GetComponent<Renderer>().enabled) {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
