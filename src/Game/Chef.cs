/*
 * Gives each chef renderer its matching material from a serialized list.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Ixberex;
using Log = Ixberex.Log;
namespace SydaTia.Game
{
    public class Chef : MonoBehaviour
    {
        [SerializeField] UnityEngine.Material[] m_ChefMat;
        [SerializeField] Renderer[] m_ChefRender;
        public void ChangeChefToLevel(int level)
        {
            // Renderer i gets material i, so m_ChefMat needs at least as many entries as
            // m_ChefRender.
            for (int i = 0; i < m_ChefRender.Length; i++)
            {
                m_ChefRender[i].material = m_ChefMat[i];
            }
        }
    }
}
