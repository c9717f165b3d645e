/*
 * Scroll page for the food lab, where each unlocked upgrade entry becomes an item whose sprite is
 * named by its index plus one, so entry 0 uses "1". unLockIndex remembers the last entry shown, so
 * BuildPage can append newly unlocked entries instead of rebuilding. A value of -1 forces a full
 * rebuild, and the reborn event sets it. Each build moves the content back to the same start
 * position.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FoodLabScrollPage : BaseScrollViewPage<Sprite>
    {
        int unLockIndex = -1;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            TSingleton<EventSystem>.S.Register(EventID.OnReborn, OnReborn);
            // Width follows the screen aspect against a height of 1334, and the 1f forces float
            // division: a 1080x1920 screen gives 750.375.
            GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * 1f / Screen.height * 1334);
            FoodLabItem[] items = GetComponentsInChildren<FoodLabItem>();
            for (int i = 0; i < items.Length; i++)
            {
                ItemList.Add(items[i]);
            }
            ReBuildPage();
        }

        void OnDestroy()
        {
            // Unregistering stops the event system from calling OnReborn on a destroyed page.
            TSingleton<EventSystem>.S.UnRegister(EventID.OnReborn, OnReborn);
        }

        void OnReborn(int key, params object[] param)
        {
            OnClose();
            unLockIndex = -1;
        }

        public void BuildPage()
        {
            BaseItemInfo<Sprite> info;
            transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, -880, 0);
            if (unLockIndex == -1)
            {
                ReBuildPage();
            }
            else if (unLockIndex != -1 && unLockIndex + 1 < TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count && TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[unLockIndex + 1].m_IsUnLock)
            {
                // Appending happens only when the entry right after the last shown one is
                // unlocked; for example, with 0–2 shown and 3 and 4 now unlocked, both are added,
                // content is added from 3, and unLockIndex becomes 5 - 1 = 4.
                for (int i = unLockIndex + 1; i < TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count; i++)
                {
                    if (TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].m_IsUnLock)
                    {
                        info = new BaseItemInfo<Sprite>();
                        info.Index = i;
                        info.Data = FindSprite((i + 1).ToString());
                        ItemInfoList.Add(info);
                    }
                }
                AddContentByIndex(unLockIndex + 1);
                unLockIndex = ItemInfoList.Count - 1;
                transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, -880, 0);
            }
        }

        public void ReBuildPage()
        {
            ItemInfoList.Clear();
            // Every item gets BLock(true) before the unlocked entries are gathered, and the full
            // item list then goes to BuildContent.
            for (int i = 0; i < ItemList.Count; i++)
            {
                ((FoodLabItem)ItemList[i]).BLock(true);
            }
            for (int i = 0; i < TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count; i++)
            {
                if (TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].m_IsUnLock)
                {
                    BaseItemInfo<Sprite> info = new BaseItemInfo<Sprite>();
                    info.Index = i;
                    info.Data = FindSprite((i + 1).ToString());
                    ItemInfoList.Add(info);
                    // After the loop, unLockIndex holds the last unlocked entry; if no entry is
                    // unlocked, it keeps its old value.
                    unLockIndex = i;
                }
            }
            BuildContent(ItemList);
            transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, -880, 0);
        }
    }
}
