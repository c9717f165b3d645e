/*
 * Generic scroll-list page that pairs a list of data records (ItemInfoList) with a pool of item
 * views (ItemList) by position: view i shows record i. OnUIInit finds or adds a ScrollRect and,
 * when not assigned in the inspector, looks up the content parent and scrollbar by child path. The
 * BuildContent overloads write each record's Index, bind it to the matching view and show the
 * view. The list overload also grows the pool by instantiating the prefab. Selection goes through
 * CurrentIndex, whose setter calls the overridable OnValueChange, and closing the page hides every
 * pooled view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ixberex;

namespace SydaTia.Game
{
    public class BaseScrollViewPage<T> : AbstractPage, IScrollViewAdpter<T>
    {
        [SerializeField]
        private GameObject Go_ItemPrefab;
        /// <summary>
        /// item的父节点
        /// </summary>
        [SerializeField]
        Transform transform_ItemParent;

        [SerializeField]
        Scrollbar scrollbar;

        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        private int currentIndex = -1;
        public int CurrentIndex
        {
            get { return currentIndex; }
            set
            {
                currentIndex = value;
                // Negative values are stored without notifying OnValueChange, so setting -1 clears
                // the selection silently.
                if (value >= 0)
                {
                    OnValueChange(currentIndex);
                }
            }
        }


        private List<BaseItemInfo<T>> itemInfoList = new List<BaseItemInfo<T>>();
        /// <summary>
        /// 样式列表信息
        /// </summary>
        public List<BaseItemInfo<T>> ItemInfoList
        {
            get { return itemInfoList; }
            set { itemInfoList = value; }
        }
        /// <summary>
        /// ScrollRect
        /// </summary>
        ScrollRect scrollrect;
        public ScrollRect Scrollrect
        {
            get { return scrollrect; }
            set { scrollrect = value; }
        }

        private List<BaseItem<T>> itemList = new List<BaseItem<T>>();
        /// <summary>
        /// item列表信息
        /// </summary>
        public List<BaseItem<T>> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Reuses a ScrollRect already on the object, so only one is ever attached by this
            // code.
            if (gameObject.GetComponent<ScrollRect>() == null)
            {
                Scrollrect = gameObject.AddComponent<ScrollRect>();
            }
            else
            {
                Scrollrect = gameObject.GetComponent<ScrollRect>();
            }
            Scrollrect.onValueChanged.AddListener(OnScrollValueChange);

            // "Viewport/Content" is the content path of Unity's default Scroll View hierarchy.
            if (transform_ItemParent == null && transform.Find("Viewport/Content") != null)
            {
                transform_ItemParent = transform.Find("Viewport/Content");
            }

            if (scrollbar == null && transform.Find("Scrollbar") != null)
            {
                scrollbar = transform.Find("Scrollbar").GetComponent<Scrollbar>();
            }
        }

        private void OnScrollValueChange(Vector2 vec)
        {
            if (scrollbar != null)
            {
                // Truncates the normalized vertical scroll to three decimals, e.g. 0.98765 → 987 →
                // 0.987.
                scrollbar.value = (int)(vec.y * 1000) / 1000f;
            }
        }

        public void CreateItem()
        {
            // Go_ItemPrefab must be assigned; the new view is parented under transform_ItemParent
            // with unit scale at the local origin.
            GameObject item = Instantiate(Go_ItemPrefab);
            item.transform.SetParent(transform_ItemParent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // A prefab without a BaseItem<T> gets a plain one added, which has no Text fields
            // assigned, so it shows nothing.
            if (item.GetComponent<BaseItem<T>>())
            {
                ItemList.Add(item.GetComponent<BaseItem<T>>());
            }
            else
            {
                ItemList.Add(item.AddComponent<BaseItem<T>>());
            }
        }

        public void BuildContent()
        {
            AddContentByIndex(0);
        }

        /// <summary>
        /// 添加从下标index开始的数据
        /// </summary>
        /// <param name="index"></param>
        public void AddContentByIndex(int index)
        {
            // No views are created here, so ItemList must already hold at least itemInfoList.Count
            // views or the loop throws.
            for (int i = index; i < itemInfoList.Count; i++)
            {
                itemInfoList[i].Index = i;
                ItemList[i].SetItemInfo(itemInfoList[i]);
                ItemList[i].SetActive(true);
            }
        }

        public void BuildContent(List<BaseItem<T>> items)
        {
            // Replaces the pool with the given views without hiding the old ones; items must have
            // at least itemInfoList.Count entries.
            ItemList = items;
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                itemInfoList[i].Index = i;
                ItemList[i].SetItemInfo(itemInfoList[i]);
                ItemList[i].SetActive(true);
            }
        }

        /// <summary>
        /// 文本信息表
        /// </summary>
        /// <param name="list"></param>
        public void BuildContent(List<BaseItemInfo<T>> list)
        {
            // Only grows the pool of views. Extra views beyond list.Count are hidden.
            if (list.Count > ItemList.Count)
            {
                // The count is captured before the loop because CreateItem adds to ItemList. For
                // example, 3 views and 5 records give exactly 2 new views.
                int ItemListCount = ItemList.Count;
                for (int i = 0; i < list.Count - ItemListCount; i++)
                {
                    CreateItem();
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Writes Index into the caller's records; this overload does not store list in
                // ItemInfoList.
                list[i].Index = i;
                ItemList[i].SetItemInfo(list[i]);
                ItemList[i].SetActive(true);
            }
            for (int i = list.Count; i < ItemList.Count; i++)
            {
                ItemList[i].SetActive(false);
            }
        }

        /// <summary>
        /// Item点击事件
        /// </summary>
        /// <param name="i"></param>
        /// <param name="o"></param>
        public void OnItemClick(int i, params object[] o)
        {
            // The selection comes from o[0], not from i; o must hold a boxed int first, or the
            // cast and indexing throw.
            CurrentIndex = (int)o[0];
        }

        /// <summary>
        /// Item焦点事件
        /// </summary>
        /// <param name="i"></param>
        public virtual void OnValueChange(int i)
        {
            // Default handler only logs the selected index; subclasses override it to react to
            // selection.
            Debug.Log(i);
        }

        protected override void OnClose()
        {
            base.OnClose();
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].SetActive(false);
            }
        }
    }
}
