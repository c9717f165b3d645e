/*
 * Shared access point for the chef screen. On first use it loads five chef textures and five star
 * textures into lists and hands them out by zero-based index. It also forwards save, reset, price
 * and selection calls to the CookManager passed to SetManager, which must run before any
 * forwarding call.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CookMergeFacade : TSingleton<CookMergeFacade>
    {
        /// <summary>
        /// 变量描述：厨师管理类
        /// </summary>
        CookManager cookManager;

        /// <summary>
        /// 变量描述：资源加载器
        /// </summary>
        ResLoader resLoader;

        /// <summary>
        /// 变量描述：厨师星星资源列表
        /// </summary>
        List<Texture2D> starsList;

        /// <summary>
        /// 变量描述：厨师资源列表
        /// </summary>
        List<Texture2D> cooksList;
        public CookMergeFacade() { }

        /// <summary>
        /// 函数描述：SetManager
        /// </summary>
        /// <param name="manager"></param>
        public void SetManager(CookManager manager) { this.cookManager = manager; }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            resLoader = ResLoader.Allocate("CookManager");
            starsList = new List<Texture2D>();
            cooksList = new List<Texture2D>();
            // Each asset is queued and loaded synchronously, then read back from ResMgr. List
            // index i therefore holds the asset with suffix i + 1; for example, index 0 is Star1.
            for (int i = 1; i < 6; i++)
            {
                resLoader.Add2Load("Star" + i, null);
                resLoader.LoadSync();
                starsList.Add(TMonoSingleton<ResMgr>.S.GetRes("Star"+i).asset as Texture2D);
            }
            for(int i = 1; i < 6; i++)
            {
                resLoader.Add2Load("Cook" + i, null);
                resLoader.LoadSync();
                cooksList.Add(TMonoSingleton<ResMgr>.S.GetRes("Cook" + i).asset as Texture2D);
            }

        }

        public void ResetMsg()
        {
            cookManager.ResetMsg();
        }

        public void SendCookInUseMsg()
        {
            cookManager.SendCookInUseMsg();
        }
        public void SaveCookInfo()
        {
            cookManager.SaveCookInfo();
        }

        /// <summary>
        /// Callers pass (star - 1) / 5, so stars 1 to 5 map to index 0 and stars 21 to 25 map to
        /// index 4. Values above 4 fall outside the five loaded textures.
        /// </summary>
        public Texture2D GetCookText(int i)
        {
            return cooksList[i];
        }
        public Texture2D GetStarText(int i)
        {
            return starsList[i];
        }
        /// <summary>
        /// 函数描述：OnChoiceCook
        /// </summary>
        public void OnChoiceCook(CookItem cookItem, int index)
        {
            cookManager.OnChoiceCook(cookItem,index);
        }

        public void SetFoodPrice()
        {
            cookManager.SetFoodPrice();
        }
    }
}
