/*
 * Shows one food-lab entry and runs its research countdown. Develop starts a timer taken from
 * FoodUpgradeTimeCD, Update ticks it once per second, and CleanAdCD finishes it by adding a food
 * level and restoring the button. The remaining seconds go to SaveFoodLabTime on every tick.
 * SetItemInfo and the refresh event call ReFreshCD to resume or finish a saved countdown. A test
 * flag from UIShowControl moves the level gain from the end of the countdown to the click.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FoodLabItem : BaseItem<Sprite>
    {
        [SerializeField]
        Image image_Food;
        [SerializeField]
        Text text_Lv;
        [SerializeField]
        Text text_Name;
        [SerializeField]
        Text text_Price;
        [SerializeField]
        Button button_Develop;
        [SerializeField]
        Text text_CountDownTime;
        [SerializeField]
        GameObject go_Lock;

        /// <summary>
        /// Seconds left in the running countdown; Update lowers it by one for each elapsed second.
        /// </summary>
        double countDownTime;
        /// <summary>
        /// Frame time accumulated toward the next one-second tick.
        /// </summary>
        float spanTime;
        /// <summary>
        /// True while a countdown runs. It gates Update and decides whether CleanAdCD grants the
        /// level.
        /// </summary>
        bool bCountDown;

        void Start()
        {
            // Handlers registered here are removed in OnDestroy, so a destroyed item no longer
            // reacts to ad-clear or refresh events.
            button_Develop.onClick.AddListener(OnClickDevelop);

            TSingleton<EventSystem>.S.Register((int)EventID.OnCleanAllAdCD, CleanAdCD);
            TSingleton<EventSystem>.S.Register((int)EventID.OnReFreshFoodUpGradeCD, ReFreshCD);
        }

        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnCleanAllAdCD, CleanAdCD);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnReFreshFoodUpGradeCD, ReFreshCD);
        }

        void OnClickDevelop()
        {
            if (TMonoSingleton<UIShowControl>.S.GetFoodLabTest())
            {
                TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel++;
            }
            // Every tenth level (10, 20, ...) logs an analytics event keyed by item index and
            // level. Outside test mode the level here is still the pre-click value, since it only
            // rises when the countdown ends.
            if(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel % 10 == 0)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("FoodLab",ItemInfo.Index + "-" + TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel.ToString());
            }
            text_Lv.text = "Lv:" + TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel.ToString();
            text_Price.text = string.Format("Price:{0}(<color=#FF7252FF>+{1}%</color>)", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).GetFoodPrice()),
                StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).UpgradeFoodAdd()));
            // Starting the countdown hides Develop and passes the full duration to SaveFoodLabTime
            // at once.
            countDownTime = TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodUpgradeTimeCD();
            button_Develop.gameObject.SetActive(false);
            ModifyTimeShow(countDownTime);
            bCountDown = true;
        }

        public override void SetItemInfo(BaseItemInfo<Sprite> t)
        {
            base.SetItemInfo(t);
            // Width is scaled as if the screen were 1334 units tall: a 1080×1920 screen gives 1080
            // / 1920 × 1334 ≈ 750.
            GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * 1.0f / Screen.height * 1334);
            go_Lock.SetActive(false);
            image_Food.sprite = t.Data;
            text_Lv.text = "Lv:" + TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel.ToString();
            text_Name.text = TDUpgradeItemTable.dataList[ItemInfo.Index].key;
            text_Price.text = string.Format("Price:{0}(<color=#FF7252FF>+{1}%</color>)", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).GetFoodPrice()),
                StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).UpgradeFoodAdd()));
            // Loading an item whose stored research ended while it was away takes the else branch
            // in ReFreshCD and, without the test flag, adds a level.
            ReFreshCD(0, null);
        }



        public void BLock(bool b)
        {
            go_Lock.SetActive(b);
        }

        void CleanAdCD(int i, params object[] param)
        {
            // Only an item whose countdown is running gains the level.
            if (!TMonoSingleton<UIShowControl>.S.GetFoodLabTest() && bCountDown)
            {
                TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel++;
                text_Lv.text = "Lv:" + TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel.ToString();
            }
            button_Develop.gameObject.SetActive(true);
            // Whether or not the level was granted, the item returns to idle: Develop is shown
            // again, a saved time of 0 is passed on, and the countdown stops.
            TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).SaveFoodLabTime(0);
            bCountDown = false;
        }

        void ReFreshCD(int i, params object[] param)
        {
            // A countdown resumes only when a saved upgrade time exists and some time remains.
            // Otherwise a saved research is treated as finished.
            bool bResearching = TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).UpgradeTime != 0;
            if (bResearching && TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodUpgradeTimeCD() != 0)
            {
                button_Develop.gameObject.SetActive(false);
                countDownTime = TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodUpgradeTimeCD();
                bCountDown = true;
                ModifyTimeShow(TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodUpgradeTimeCD());
            }
            else
            {
                if (!TMonoSingleton<UIShowControl>.S.GetFoodLabTest() && bResearching)
                {
                    TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel++;
                    text_Lv.text = "Lv:" + TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).FoodLevel.ToString();
                }
                button_Develop.gameObject.SetActive(true);
                bCountDown = false;
            }
        }

        void ModifyTimeShow(double time)
        {
            TSingleton<UpgradeInfoHelper>.S.GetInfoById(ItemInfo.Index).SaveFoodLabTime(time);
            // Splits whole seconds without zero padding, so 3725 becomes 1:2:5. The same value is
            // saved first, so the stored time matches the display.
            int hours = (int)time / 3600;
            int minutes = ((int)time - hours * 3600) / 60;
            int seconds = (int)time - hours * 3600 - minutes * 60;
            text_CountDownTime.text = string.Format("{0}:{1}:{2}", hours, minutes, seconds);
        }


        void Update()
        {
            if (bCountDown)
            {
                spanTime += Time.deltaTime;
                // A tick resets spanTime to 0 rather than subtracting 1, so any overshoot past a
                // second is dropped. Reaching 0 or below finishes the countdown through CleanAdCD.
                if (spanTime >= 1)
                {
                    spanTime = 0;
                    countDownTime--;
                    ModifyTimeShow(countDownTime);
                    if (countDownTime <= 0)
                    {
                        CleanAdCD(0, null);
                    }
                }
            }
        }
    }
}
