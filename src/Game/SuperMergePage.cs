/*
 * Popup offering a bonus-level merge behind a rewarded ad. SetMsg shows the two source chefs and
 * stores the target star. A successful ad reveals the result and sends OnChefMerge(true); closing
 * without that sends OnChefMerge(false), so CookManager performs a plain one-star merge instead.
 * Each opening sends at most one merge event through these paths, because bMerge blocks the send
 * at close.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class SuperMergePage : AbstractPage
    {
        [SerializeField]
        Image image_BG;
        [SerializeField]
        Button button_Close;
        [SerializeField]
        Button button_SuperMerge;
        [SerializeField]
        List<RawImage> cookList;
        [SerializeField]
        List<RawImage> leftStarList;
        [SerializeField]
        List<RawImage> rightStarList;
        [SerializeField]
        List<RawImage> targetStarList;

        /// <summary>
        /// Set once the reward is granted. It spins the background and suppresses the close-time
        /// event; SetMsg and OnClose reset it.
        /// </summary>
        bool bMerge;
        int targetStar;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_Close.onClick.AddListener(OnClose);
            button_SuperMerge.onClick.AddListener(OnClickSuperMerge);
        }

        public void SetMsg(int star, int addLevel)
        {
            //分享按钮复原
            button_SuperMerge.gameObject.SetActive(true);
            bMerge = false;
            cookList[2].gameObject.SetActive(false);
            // Clears every star icon. The right and target lists are indexed by the left list's
            // count, so they must be at least as long.
            for (int i = 0; i < leftStarList.Count; i++)
            {
                leftStarList[i].gameObject.SetActive(false);
                rightStarList[i].gameObject.SetActive(false);
                targetStarList[i].gameObject.SetActive(false);
            }
            // Both source chefs share a tier and star count: star 12 gives tier 2 with 2 stars on
            // each side. targetStar is star plus the table's added_level.
            int cookLevel = (star - 1) / 5;
            int starLevel = star - cookLevel * 5;
            cookList[0].texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel);
            for (int i = 0; i < starLevel; i++)
            {
                leftStarList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel);
                leftStarList[i].gameObject.SetActive(true);
                rightStarList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel);
                rightStarList[i].gameObject.SetActive(true);
            }
            for(int i = 0; i < 2; i++)
            {
                cookList[i].texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel);
            }
            targetStar = star + addLevel;
        }

        void SetTargetMsg()
        {
            int cookLevel = (targetStar - 1) / 5;
            int starLevel = targetStar - cookLevel * 5;
            // Reveals the third chef slot, hidden by SetMsg, with targetStar split the same way:
            // 10 gives tier 1 with 5 stars.
            cookList[2].gameObject.SetActive(true);
            cookList[2].texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel);
            for (int i = 0; i < starLevel; i++)
            {
                targetStarList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel);
                targetStarList[i].gameObject.SetActive(true);
            }
        }

        void OnClickSuperMerge()
        {
            // Requires the Reward0 interface to be ready; otherwise a float message is shown and
            // nothing else changes.
            if(TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().
                SetPlacementID("BounsReward").
                SetOnAdShowResultCallback(OnShowCallBack).Show("SuperMergePage");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
        }
        void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Only an ad that was both shown and rewarded applies the bonus. A skipped or failed
            // ad leaves the page open, so it can still be closed for a plain merge.
            if (isRewardSuccess && isShowSuccess)
            {
                button_SuperMerge.gameObject.SetActive(false);
                bMerge = true;
                SetTargetMsg();
                TSingleton<EventSystem>.S.Send((int)EventID.OnChefMerge,bMerge);
            }
        }

        void Update()
        {
            if(bMerge)
            {
                // Rotates 10 degrees per frame, so the spin speed depends on frame rate.
                image_BG.transform.Rotate(Vector3.forward * 10);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            if(!bMerge)
                TSingleton<EventSystem>.S.Send((int)EventID.OnChefMerge, bMerge);
            gameObject.SetActive(false);
            bMerge = false;
        }
    }
}
