/*
 * Scrolls this object's main texture vertically every frame, at MoveSpeed units per second.
 */
using UnityEngine;
using System;

[Serializable]
public class TEST_WaterScroll : MonoBehaviour
{
    private float TextureOffset = 0.0f;
    public float MoveSpeed = 0.5f;

    void Update() {
        TextureOffset += Time.deltaTime * MoveSpeed;
        // Resets to 0 once past 1, dropping any overshoot such as 1.02.
        if (TextureOffset > 1)
            TextureOffset = 0;
        
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, TextureOffset));
    }
}
