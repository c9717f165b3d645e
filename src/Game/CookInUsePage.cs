/*
 * Page listing the two chefs equipped in one room, with a page per unlocked room. Init gathers the
 * child CookItems, gives each a fresh CookInfo and registers each item's ItemInfo in ItemInfoList.
 * SetCookMsg then loads the star values for pageIndex from UpgradeInfoHelper, rebinds the first
 * two items and updates the page label, food image and price text. The page buttons change
 * pageIndex and then have CookMergeFacade save and reset. SendCookInUseMsg writes the two slots'
 * stars back for the current room and broadcasts OnChefRefresh.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CookInUsePage : BaseScrollViewPage<CookInfo>
    {
        [SerializeField]
        private Button button_LastPage;
        [SerializeField]
        private Button button_NextPage;
        [SerializeField]
        private Text text_Page;
        [SerializeField]
        private Image image_Food;
        [SerializeField]
        private Text text_FoodPrice;
        /// <summary>
        /// Zero-based room page, kept within 0 to m_UnLockMainLevel - 1 by the page buttons.
        /// </summary>
        internal int pageIndex = 0;
        List<CookItem> cookItemList;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_LastPage.onClick.AddListener(OnClickLastPage);
            button_NextPage.onClick.AddListener(OnClickNextPage);
            Init();
        }

        private void Init()
        {
            cookItemList = new List<CookItem>();
            CookItem[] cookItems = transform.GetComponentsInChildren<CookItem>();
            for (int i = 0; i < cookItems.Length; i++)
            {
                // The first child gets -2, the second -1 and the third 0.
                cookItems[i].Index = i-2;
                // A new CookInfo has Star -1, the empty-slot value, until SetCookMsg fills it.
                cookItems[i].ItemInfo.Data = new CookInfo();
                cookItemList.Add(cookItems[i]);
                // ItemInfoList holds the same objects as the items, so writing
                // ItemInfoList[0].Data.Star changes cookItemList[0]'s data directly.
                ItemInfoList.Add(cookItems[i].ItemInfo);
            }
            SetCookMsg();
        }


        private void OnClickNextPage()
        {
            // With m_UnLockMainLevel 3, pages run 0 to 2, so Next is accepted only from pages 0
            // and 1.
            if (pageIndex < DataClassHandler<PlayerInfo>.data.m_UnLockMainLevel-1)
            {
                pageIndex++;
                TSingleton<CookMergeFacade>.S.SaveCookInfo();
                TSingleton<CookMergeFacade>.S.ResetMsg();
            }
        }

        private void OnClickLastPage()
        {
            if (pageIndex > 0)
            {
                pageIndex--;
                TSingleton<CookMergeFacade>.S.SaveCookInfo();
                TSingleton<CookMergeFacade>.S.ResetMsg();
            }
        }

        /// <summary>
        /// 设置厨师信息
        /// </summary>
        public void SetCookMsg()
        {
            if (pageIndex == 0)
            {
                // Hiding each button at its limit matches the range checks in OnClickLastPage and
                // OnClickNextPage.
                button_LastPage.gameObject.SetActive(false);
            }
            else
            {
                button_LastPage.gameObject.SetActive(true);
            }
            if (pageIndex >= DataClassHandler<PlayerInfo>.data.m_UnLockMainLevel-1)
            {
                button_NextPage.gameObject.SetActive(false);
            }
            else
            {
                button_NextPage.gameObject.SetActive(true);
            }
            //获取当前房间的厨师
            int[] chefStars = TSingleton<UpgradeInfoHelper>.S.GetChefByRestaurantID(pageIndex);
            // chefStars must have at least two entries; slot 0 and slot 1 take the first two.
            ItemInfoList[0].Data.Star = chefStars[0];
            ItemInfoList[1].Data.Star = chefStars[1];
            List<BaseItem<CookInfo>> contentList = new List<BaseItem<CookInfo>>();
            contentList.Add(cookItemList[0]);
            contentList.Add(cookItemList[1]);
            // BuildContent swaps ItemList for these two items and binds by ItemInfoList's count,
            // so it only completes when the page holds at most two CookItem children.
            BuildContent(contentList);
            text_Page.text = "Room" + (pageIndex + 1).ToString();
            

            // The sprite is looked up by the one-based room number, so page 0 uses the name "1".
            image_Food.sprite = FindSprite((pageIndex + 1).ToString());
            
            // Shows the base price and the bonus, both formatted by StringHelper.FormatBigMoney,
            // with the bonus wrapped in a rich-text colour tag.
            text_FoodPrice.text = string.Format("Price:{0}\n(<color=#FFD03DFF>+{1}</color>)", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(pageIndex).GetFoodPrice()),StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(pageIndex).GetMorePrice()));
        }


        /// <summary>
        /// 设置食物加成
        /// </summary>
        public void SetFoodPrice()
        {
            // The stars are stored first, so the prices are read after the new chefs are equipped.
            SendCookInUseMsg();
            text_FoodPrice.text = string.Format("Price:{0}\n(<color=#FFD03DFF>+{1}</color>)", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(pageIndex).GetFoodPrice()), StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(pageIndex).GetMorePrice()));
        }

        /// <summary>
        /// 发送厨师使用消息
        /// </summary>
        public void SendCookInUseMsg()
        {
            TSingleton<UpgradeInfoHelper>.S.EquipChefByIndexStar(pageIndex, 0, cookItemList[0].ItemInfo.Data.Star);
            TSingleton<UpgradeInfoHelper>.S.EquipChefByIndexStar(pageIndex, 1, cookItemList[1].ItemInfo.Data.Star);
            //发送厨师更替消息
            EventSystem.S.Send(EventID.OnChefRefresh);
            Debug.Log(DataClassHandler<PlayerInfo>.data.m_ChefInfo.ChefList);
        }
        /// <summary>
        /// 获取厨师信息
        /// </summary>
        public int[] GetCookInUseMsg()
        {
            // Reads the children again instead of cookItemList; at least two CookItem children are
            // needed, and a slot with null Data reports -1.
            CookItem[] cookItemlist = GetComponentsInChildren<CookItem>();
            int star1 = -1; int star2 = -1;
            if (cookItemlist[0].ItemInfo.Data != null)
            {
                star1 = cookItemlist[0].ItemInfo.Data.Star;
            }
            if (cookItemlist[1].ItemInfo.Data != null)
            {
                star2 = cookItemlist[1].ItemInfo.Data.Star;
            }
            return new int[] { star1, star2 };
        }
    }
}
