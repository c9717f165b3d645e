/*
 * At start, reads each renderer's shader name, looks that name up with Shader.Find and assigns the
 * result back to the material.
 */
using UnityEngine;

public class MySFinder : MonoBehaviour {
    void Start() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null) {
            string shadername = spriteRenderer.material.shader.name;
            Shader newShader = Shader.Find(shadername);
            spriteRenderer.material.shader = newShader; 
        }

        // A SpriteRenderer also matches GetComponent<Renderer>, so its shader can be reassigned
        // twice.
        Renderer render = GetComponent<Renderer>();
        if (render != null) {
            string shadername = render.material.shader.name;
            Shader newShader = Shader.Find(shadername);
            render.material.shader = newShader;
        }
    }
}
