/*
 * A ScriptableObject asset holding two serialized color arrays, Colors and StockColors.
 */
using UnityEngine;

namespace SydaTia.Game
{
    //颜色自定义
    [System.Serializable]
    public class CustomColorConfig : ScriptableObject
    {
        [SerializeField]
        public Color[] Colors;

        [SerializeField]
        public Color[] StockColors;
    }
}
