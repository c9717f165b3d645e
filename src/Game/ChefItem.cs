/*
 * Shows or hides one chef slot: a chef picture picked by level tier, a row of stars for the level
 * within that tier, and an add icon and text whose visibility is swapped against it. ShowChef and
 * HideChef both switch every star off first.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
    public class ChefItem : MonoBehaviour
    {
        [SerializeField]
        private RawImage m_ChefImg;

        [SerializeField]
        private RawImage[] m_StarsImg;

        [SerializeField]
        private Image m_ADDImg;

        [SerializeField]
        private Text m_showText;


        public void ShowChef(int level)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < m_StarsImg.Length; i++)
            {
                m_StarsImg[i].gameObject.SetActive(false);
            }
            // Levels group in fives: level 7 gives tier index (7 - 1) / 5 = 1, and the same index
            // picks both the chef texture and the star texture.
            int index = (level - 1) / 5;
            m_ChefImg.texture = TSingleton<CookMergeFacade>.S.GetCookText(index);
            // Stars count 1 to 5 within a tier: level 7 gives (6 % 5) + 1 = 2 stars, so the star
            // array needs at least five images.
            int starCount = (level - 1) % 5 + 1;
            for (int j = 0; j < starCount; j++)
            {
                m_StarsImg[j].gameObject.SetActive(true);
                m_StarsImg[j].texture = TSingleton<CookMergeFacade>.S.GetStarText(index);
            }
            m_ADDImg.gameObject.SetActive(false);
            m_showText.gameObject.SetActive(true);

        }

        public void HideChef()
        {
            gameObject.SetActive(false);
            for (int i = 0; i < m_StarsImg.Length; i++)
            {
                m_StarsImg[i].gameObject.SetActive(false);
            }
            m_ADDImg.gameObject.SetActive(true);
            m_showText.gameObject.SetActive(false);
        }
    }

}
