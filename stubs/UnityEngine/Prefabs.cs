// Stand-in for the Unity engine: the few facts of the missing scene and prefabs that the game's code can't run without.
using System.Collections.Generic;

namespace UnityEngine
{
    // Keys are "Type.field" (the type that declares the field); everything not named here is a blank placeholder.
    public static class Prefabs
    {
        // Lists holding another number of parts than Placeholders.ListCount: a map's twelve rooms, six desks, a room's ten
        // tables (its most seats); none: a room's shown tables until InitPlace, its areas to hide (found by path), a belt's
        // dishes (SendMeal fills the list at run time).
        public static readonly Dictionary<string, int> Lists = new Dictionary<string, int>
        {
            { "TotalMap.m_EachRestaurantList", 12 }, { "CashierController.m_CashierList", 6 }, { "PlaceController.m_Places", 10 },
            { "PlaceController.m_Per_place", 0 }, { "EachRestaurant.m_NeedHideArea", 0 }, { "DishesController.m_PerDishs", 0 }
        };
        // Holders whose GetComponentsInChildren finds another number of parts than Placeholders.ChildCount: a room's
        // in-use chef page shows its two slots.
        public static readonly Dictionary<string, int> Parts = new Dictionary<string, int> { { "CookInUsePage", 2 } };
        // Values set in the inspector on a part, by the type of the object above it: a room's in-use chef slots are marked so.
        public static readonly Dictionary<string, object> Values = new Dictionary<string, object> { { "CookInUsePage/CookItem.bInUse", true } };
        // Fields numbered in the inspector with the part's place in its list: a map's rooms.
        public static readonly string[] Numbered = { "EachRestaurant.m_Index" };
        // Parts kept inactive until the code shows them: the chef panel's dragged chef and its two offer pages; the
        // country panel, its back button and its confirm dialog.
        public static readonly string[] Hidden =
        {
            "CookManager.followItem", "CookManager.superChefPage", "CookManager.superMergePage",
            "GamingPanel.m_RebornPanel", "GamingPanel.m_RebornBackButton", "GamingPanel.m_RebornConfirmPanel"
        };
        // Fields left empty: BaseItem's message text (no item is ever given one).
        public static readonly string[] Unset = { "BaseItem`1.text_msg" };
        // Parts that lie inside another part: a room's tables in its floor (hidden while the room is locked), a chef slot's
        // stars in a row; the country list in the country panel's background, and the confirm dialog's flags, texts and
        // button in the dialog.
        public static readonly Dictionary<string, string> Inside = new Dictionary<string, string>
        {
            { "EachRestaurant.m_PlaceController", "GroundIn" }, { "CookItem.starList", "Stars" },
            { "GamingPanel.m_RebornCountryListView", "m_RebornPanel/m_RebornPanelBg" }, { "GamingPanel.m_RebornPanelBg", "m_RebornPanel" },
            { "GamingPanel.m_BeforeCountryIcon", "m_RebornConfirmPanel" }, { "GamingPanel.m_NextCountryIcon", "m_RebornConfirmPanel" },
            { "GamingPanel.RebornConfirmProfitCountText", "m_RebornConfirmPanel" }, { "GamingPanel.m_RebornConfirmButton", "m_RebornConfirmPanel" },
            { "GamingPanel.m_RebornConfirmGoldText", "m_RebornConfirmPanel" }
        };
    }
}
