/*
 * Swaps an Image through a sprite array at speed sprites per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnim : MonoBehaviour
{
    [SerializeField]
    private Sprite[] m_Sprites;

    [SerializeField]
    private Image m_Sprite;

    public float speed = 10.0F;

    // Update is called once per frame
    void Update()
    {
        // Example: with speed 10, 4 sprites and Time.time 1.25, the frame is 12 and 12 % 4 gives
        // index 0.
        int index = (int)(Time.time * speed) % m_Sprites.Length;
        m_Sprite.sprite = m_Sprites[index];
    }
}
