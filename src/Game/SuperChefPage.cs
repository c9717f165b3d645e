/*
 * Popup that shows the chef a plain merge will create. Closing it sends OnChefMerge(true), which
 * lets CookManager write the pending star into the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SuperChefPage : AbstractPage
    {
        [SerializeField]
        Button button_Close;
        [SerializeField]
        RawImage image_Cook;
        [SerializeField]
        List<RawImage> starList;
        [SerializeField]
        Text text_Price;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_Close.onClick.AddListener(OnClose);

        }

        public void SetMsg(int star)
        {
            for (int i = 0; i < starList.Count; i++)
            {
                starList[i].gameObject.SetActive(false);
            }
            // Five stars per chef tier: star 7 gives tier 1 and 2 stars, shown as Cook2 with two
            // Star2 icons, while star 5 gives tier 0 and 5 stars. starList needs at least five
            // entries.
            int cookLevel = (star - 1) / 5;
            int starLevel = star - cookLevel * 5;
            for (int i = 0; i < starLevel; i++)
            {
                starList[i].texture = TSingleton<CookMergeFacade>.S.GetStarText(cookLevel);
                starList[i].gameObject.SetActive(true);
            }
            image_Cook.texture = TSingleton<CookMergeFacade>.S.GetCookText(cookLevel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            gameObject.SetActive(false);
            TSingleton<EventSystem>.S.Send((int)EventID.OnChefMerge, true);

        }
    }
}
