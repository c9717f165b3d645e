/*
 * View for one chef slot. SetItemInfo resets the slot, binds the info and shows either the add
 * view or the chef view. The chef view uses a star value in 1 to 25 that encodes a chef type and a
 * star count. Pressing a filled slot hides its visuals and reports the slot and its type to
 * CookMergeFacade, and OnEndDrag rebinds or clears the slot when a drag finishes. Slots marked in
 * use also ask the facade to refresh the food price on each bind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ixberex;
namespace SydaTia.Game
{
    /// <summary>
    /// 厨师Item类，控制厨师信息的显示
    /// </summary>
    public class CookItem : BaseItem<CookInfo>, IPointerDownHandler ,IPointerUpHandler
    {
        /// <summary>
        /// 选中光圈
        /// </summary>
        [SerializeField]
        Image image_Choice;
        /// <summary>
        /// 厨师图片
        /// </summary>
        [SerializeField]
        RawImage image_Cook;
        /// <summary>
        /// 额外效果
        /// </summary>
        [SerializeField]
        Text text_Additional;
        /// <summary>
        /// 星级列表
        /// </summary>
        [SerializeField]
        List<RawImage> starList;
        /// <summary>
        /// 展示厨师信息界面
        /// </summary>
        [SerializeField]
        GameObject go_Show;
        /// <summary>
        /// 加号界面
        /// </summary>
        [SerializeField]
        GameObject go_Add;
        /// <summary>
        /// 是否为使用中的厨师
        /// </summary>
        [SerializeField]
        bool bInUse;

        public bool BInUse
        {
            get { return bInUse; }
            set { bInUse = value; }
        }

        /// <summary>
        /// Set only when a filled slot is bound, so it keeps the previous value after the slot is
        /// cleared.
        /// </summary>
        int cookType;

        bool bHaveCook;//判断是否有厨师

        public bool BHaveCook
        {
            get
            {
                return bHaveCook;
            }

            set
            {
                bHaveCook = value;
            }
        }

        /// <summary>
        /// Public backing field for Index; CookInUsePage assigns it from the child order.
        /// </summary>
        public int index = -1;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        

        /// <summary>
        /// 按下事件
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)//响应Item自身的信息
        {
            // An empty slot (-1) starts no selection, but the guide-end event below is sent on
            // every press.
            if (ItemInfo.Data.Star != -1)
            {
            HideMsg();//隐藏自身厨师信息
            TSingleton<CookMergeFacade>.S.OnChoiceCook(this, cookType);//通知选中自身
            }
            TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnChefGuideEnd);

        }

        /// <summary>
        /// 抬起事件
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerUp(PointerEventData eventData)
        {
        }
        /// <summary>
        /// 清除自身厨师信息
        /// </summary>
        private void HideMsg()
        {
            ShowChoiceImage(false);
            image_Cook.gameObject.SetActive(false);
            // The stars are hidden through their shared parent, so starList needs at least one
            // entry.
            starList[0].transform.parent.gameObject.SetActive(false);
        }
        /// <summary>
        /// 展示自身厨师信息
        /// </summary>
        public void ShowMsg()
        {
            image_Cook.gameObject.SetActive(true);
            starList[0].transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// 展示选中光圈
        /// </summary>
        /// <param name="b"></param>
        public void ShowChoiceImage(bool b)
        {
            if(image_Choice != null)
            {
                image_Choice.gameObject.SetActive(b);
            }
        }
        /// <summary>
        /// 设置厨师信息
        /// </summary>
        /// <param name="t"></param>
        public override void SetItemInfo(BaseItemInfo<CookInfo> t)
        {
            // Reset runs before base.SetItemInfo, so it clears stars and text left from the
            // previous binding.
            Reset();
            base.SetItemInfo(t);
            if (BInUse)
            {
            // Runs before the star check, so binding an empty in-use slot also refreshes the
            // price.
            TSingleton<CookMergeFacade>.S.SetFoodPrice();
            }
            // -1 and values above 25 show the add view and skip the star and portrait setup.
            if (t.Data.Star == -1 || t.Data.Star > 25)
            {
                if(go_Add != null)
                {
                    go_Add.SetActive(true);
                }
                if(go_Show != null)
                {
                    go_Show.SetActive(false);
                }
                return;
            }
            else
            {
                if(go_Show != null)
                {
                    go_Show.SetActive(true);
                }
                ShowMsg();
                if (go_Add != null)
                {
                    go_Add.SetActive(false);
                }
            }

            int type;
            // Integer division splits the value into a type and a count: star 13 gives type (13 -
            // 1) / 5 = 2 and count 13 - 10 = 3, and star 25 gives type 4 and count 5. starList
            // therefore needs five entries.
            type = (t.Data.Star - 1) / 5;
            cookType = type;
            int starCount = t.Data.Star - type * 5;

            for(int i = 0;i<starCount;i++)
            {
                // Every shown star uses the texture for this type.
                starList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(type);
                starList[i].gameObject.SetActive(true);
            }
            image_Cook.texture = TSingleton<CookMergeFacade>.S.GetCookText(cookType);
            if (text_Additional != null)
            {
                if (ItemInfo.Data.Star != -1)
                {
                    // Row Star - 1 of TDChefTable holds a fraction that is shown as a percentage,
                    // e.g. 0.15 is shown as "+15%".
                    text_Additional.text = "+" + TDChefTable.dataList[ItemInfo.Data.Star-1].additional*100f+"%";
                }
                else
                {
                    text_Additional.text = string.Empty;
                }
            }
            BHaveCook = true;
        }
        /// <summary>
        /// 清除厨师信息
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Guarantees non-null Data, so later Star reads on this item do not throw.
            if(ItemInfo.Data == null)
            {
                ItemInfo.Data = new CookInfo();
            }
            // go_Show and go_Add are left alone here; SetItemInfo decides which one is visible.
            image_Cook.gameObject.SetActive(false);

            for (int i = 0; i < starList.Count; i++)
            {
                starList[i].gameObject.SetActive(false);
            }

            if(text_Additional != null)
            {
                text_Additional.text = string.Empty;
            }
            BHaveCook = false;
        }
        /// <summary>
        /// 拖拽时的数据修改
        /// </summary>
        /// <param name="info"></param>
        public void OnEndDrag(BaseItemInfo<CookInfo> info)
        {
            // A null info means the dragged chef left this slot, so the slot is cleared.
            if (info!=null)
            {
                SetItemInfo(info);
            }
            else
            {
                Reset();
            }
        }
    }
}
