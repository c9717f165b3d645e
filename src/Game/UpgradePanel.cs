/*
 * Alternate flow for adding a chef through a panel. AddCook compares a new chef's star with
 * GetHighestLevel(), and when the bonus table's roll succeeds it opens this panel with the
 * starting and bonus stars. The player then either takes the bonus through OnClickSuperMerge,
 * which adds the target chef, or closes the panel, which adds the starting chef. Unlike
 * CookManager, no 60-second gate limits the roll here.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class UpgradePanel : AbstractPanel
    {
        [SerializeField]
        Button button_Close;
        [SerializeField]
        Button button_SuperMerge;
        [SerializeField]
        RawImage initChef;
        [SerializeField]
        RawImage targetChef;
        [SerializeField]
        List<RawImage> initStarList;
        [SerializeField]
        List<RawImage> targetStarList;

        bool bMerge;
        int initStar;
        int targetStar;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_Close.onClick.AddListener(OnClose);
            button_SuperMerge.onClick.AddListener(OnClickSuperMerge);
        }
        /// <summary>
        /// 函数描述：AddCook
        /// </summary>
        /// <param name="star"></param>
        public void AddCook(int star)
        {
            // A gap of 0 adds the chef unchanged. Otherwise the first row whose minus_level
            // matches decides: with rate 40, rolls 1 to 40 open the panel with star and star +
            // added_level, and any other roll adds the chef unchanged. A gap with no matching row
            // returns without adding anything.
            int levelDis = DataClassHandler<PlayerInfo>.data.m_ChefInfo.GetHighestLevel() - star;
            if (levelDis == 0)
            {
                DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(star);
                return;
            }
            for (int i = 0; i < TDChefSuperUgradeTable.dataList.Count; i++)
            {
                if (levelDis == TDChefSuperUgradeTable.dataList[i].minus_level)
                {
                    int ranValue = UnityEngine.Random.Range(1, 101);
                    if (ranValue <= TDChefSuperUgradeTable.dataList[i].rate)
                    {
                        TMonoSingleton<UIMgr>.S.OpenPanel(UIID.UpgradePanel, star, star + TDChefSuperUgradeTable.dataList[i].added_level);
                    }
                    else
                    {
                        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(star);
                    }
                    return;
                }
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Null args keep the stars from the previous opening; otherwise args must hold two
            // ints, the starting star first and the target second.
            if (args != null)
            {
                initStar = (int)args[0];
                targetStar = (int)args[1];
            }
            SetMsg();
        }

        public void SetMsg()
        {
            // Reopening clears bMerge, so each opening can add one chef. Both star lists are
            // hidden using initStarList's count. Stars split into tier (star - 1) / 5 and 1 to 5
            // icons, so 13 gives tier 2 with 3 stars.
            bMerge = false;
            for (int i = 0; i < initStarList.Count; i++)
            {
                initStarList[i].gameObject.SetActive(false);
                targetStarList[i].gameObject.SetActive(false);
            }
            int cookLevel = (initStar - 1) / 5;
            int starLevel = initStar - cookLevel * 5;
            initChef.texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel);
            for (int i = 0; i < starLevel; i++)
            {
                initStarList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel);
                initStarList[i].gameObject.SetActive(true);
            }
            int cookLevel1 = (targetStar - 1) / 5;
            int starLevel1 = targetStar - cookLevel1 * 5; 
            targetChef.texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel1);
            for (int i = 0; i < starLevel1; i++)
            {
                targetStarList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel1);
                targetStarList[i].gameObject.SetActive(true);
            }
           
        }

        /// <summary>
        /// This does not close the panel. bMerge stops OnClose from adding the initial chef as
        /// well, and further clicks from adding the target again.
        /// </summary>
        void OnClickSuperMerge()
        {
            if (bMerge)
            {
                return;
            }
            bMerge = true;
            //直接相加即可
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(targetStar);
        }

        protected override void OnClose()
        {
            base.OnClose();
            if (!bMerge)
                DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(initStar);
            // Closing always hides the panel; bMerge stays set until the next SetMsg.
            gameObject.SetActive(false);
        }
    }
}
