/*
 * Backs the twelve-slot chef grid. It fills item infos from the saved ChefList, binds them to the
 * CookItem children in hierarchy order, and writes the slots' stars back through SetChefInfo when
 * saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using DG.Tweening;
namespace SydaTia.Game
{
    public class CookScrollPage : BaseScrollViewPage<CookInfo>
    {
        List<CookItem> cookItemList;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Captures the CookItem children once. Later saves and AddCook use this list, so
            // children added after init are not included.
            cookItemList = new List<CookItem>();
            CookItem[] itemList = GetComponentsInChildren<CookItem>();
            List<BaseItem<CookInfo>> contentList = new List<BaseItem<CookInfo>>();
            // Exactly 12 infos are built, each with Id equal to its slot number and Star read from
            // ChefList, so the saved list needs at least 12 entries. Item Index follows child
            // order.
            for (int i = 0; i < 12; i++)
            {
                BaseItemInfo<CookInfo> info = new BaseItemInfo<CookInfo>();
                info.Data = new CookInfo();
                info.Data.Id = i;
                info.Data.Star = DataClassHandler<PlayerInfo>.data.m_ChefInfo.ChefList[i];
                ItemInfoList.Add(info);
            }

            for (int i = 0; i < itemList.Length; i++)
            {
                itemList[i].Index = i;
                cookItemList.Add(itemList[i]);
                contentList.Add(itemList[i]);
            }
            BuildContent(contentList);

        }

        /// <summary>
        /// 函数描述：SetMsg
        /// </summary>
        public void SetMsg()
        {
            CookItem[] itemList = GetComponentsInChildren<CookItem>();
            List<BaseItem<CookInfo>> contentList = new List<BaseItem<CookInfo>>();
            // Overwrites the 12 infos built in OnUIInit in place rather than adding new ones, so
            // it must run after OnUIInit.
            for (int i = 0; i < 12; i++)
            {
                BaseItemInfo<CookInfo> info = new BaseItemInfo<CookInfo>();
                info.Data = new CookInfo();
                info.Data.Id = i;
                info.Data.Star = DataClassHandler<PlayerInfo>.data.m_ChefInfo.ChefList[i];
                ItemInfoList[i] = info;
            }

            for (int i = 0; i < itemList.Length; i++)
            {
                itemList[i].Index = i;
                contentList.Add(itemList[i]);
            }
            BuildContent(contentList);
        }

        public void AddCook(int level)
        {
            for (int i = 0; i < cookItemList.Count; i++)
            {
                // Fills only the first slot without a chef, storing level - 1 as its star (level 3
                // becomes Star 2). When every slot is taken, nothing changes.
                if (!cookItemList[i].BHaveCook)
                {
                     BaseItemInfo<CookInfo> info = new BaseItemInfo<CookInfo>();
                    info.Data = new CookInfo();
                    info.Data.Star = level - 1;
                    cookItemList[i].SetItemInfo(info);
                    break;
                }
            }
        }

        public void SaveCookInfo()
        {
            List<int> data = new List<int>();
            // Skipped before OnUIInit. Otherwise one star per slot is saved in list order,
            // including -1 for cleared slots.
            if (cookItemList!=null)
            {
                for (int i = 0; i < cookItemList.Count; i++)
                {
                    data.Add(cookItemList[i].ItemInfo.Data.Star);
                }
                DataClassHandler<PlayerInfo>.data.m_ChefInfo.SetChefInfo(data);
            }
          
        }
    }
}
