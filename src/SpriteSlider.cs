/*
 * Shows a fill value as a sprite by resizing and shifting the front transform whenever Value is
 * set.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

public class SpriteSlider : MonoBehaviour
{
    public float Value
    {
        get { return m_value; }
        set {
            m_value = value;
            front.localScale = new Vector3(m_value * scalex, scaley);
            // Value 1 places front at x 0 and value 0.5 at x -1.175, both at depth 0.1.
            front.localPosition = new Vector3((1 - m_value) * -2.35f, 0, 0.1f);
        }
    }

    public float m_value;

    [SerializeField]
    Transform front;
    
    float scalex =  2.544111f;
    float scaley =  2.79082f;
   
    void Update()
    {

        Value = m_value;
    }
}
