/*
 * End-to-end tests that drive the game by passing text commands (wait, click, show, tap, drag,
 * key) to GameRun.Play and searching the text output it returns. A GameRun keeps one folder with
 * its save, so when a test calls Play twice on the same GameRun, the second call is expected to
 * start from the state the first one saved. Between Plays, EditSave rewrites that save file to set
 * up states that are slow to reach by play. Texts pulls the quoted values a named text took, in
 * order, and Money turns the HUD's shortened gold back into a number, so the tests can compare
 * amounts rather than strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace SydaTia.Game.Tests
{
    /// One short test a job, typed as a player would (see README's commands).
    public class JobTests
    {
        /// <summary>
        /// Room i is addressed by appending [i] to this list path, as Room and several tests do.
        /// </summary>
        const string Rooms = "LevelControl/m_levelRoot/MapContainer(Clone)/m_EachRestaurantList";
        const string Upgrade = "UIRoot/UpgradeFloatPanel/";
        const string Cashiers = "UIRoot/CashierPanel/m_CashierListView/";
        const string Chefs = "UIRoot/CookManagePanel/";
        /// <summary>
        /// Grid[n] selects the n-th slot of the chef panel's grid in drag and show commands.
        /// </summary>
        const string Grid = Chefs + "cookScrollPage/CookItem";
        const string Lab = "UIRoot/LabFoodPanel/";

        // Guide steps 0 and 1 (they block map taps and the offline check); the upgrade leaves gold at 5.
        static readonly string[] GuideSteps =
        {
            "wait 5", "click UIRoot/GamingPanel/m_GuideBtn", "wait 2", "click " + Upgrade + "m_UpgradeBtn", "wait 1",
            "click " + Upgrade + "m_CloseBtn", "wait 1",
        };

        /// <summary>
        /// Quotes the whole path, as the commands here do for paths holding spaces or parentheses;
        /// for example, Room(1, "/Unlock") gives "LevelControl/.../m_EachRestaurantList[1]/Canvas
        /// (1)/Unlock" inside double quotes.
        /// </summary>
        static string Room(int i, string part = "")
        {
            return $"\"{Rooms}[{i}]/Canvas (1){part}\"";
        }

        /// <summary>
        /// Flattens plain commands and command arrays into one list: Cmds("wait 1", new[] { "a",
        /// "b" }) gives wait 1, a, b; any element that is neither a string nor a string[] throws
        /// InvalidCastException at the cast.
        /// </summary>
        static string[] Cmds(params object[] parts)
        {
            return parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();
        }

        /// <summary>
        /// Repeats the whole group in order, so Repeat(2, "a", "b") gives a, b, a, b rather than a,
        /// a, b, b.
        /// </summary>
        static string[] Repeat(int times, params string[] commands)
        {
            return Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();
        }

        // The values a shown text took, in order.
        static string[] Texts(string output, string name)
        {
            // Matches the name, one space, then a quoted value that cannot contain a double quote;
            // Regex.Escape makes brackets and dots in the name literal. The match is not anchored
            // at the front, so the name also matches texts that end with it, such as a room's
            // LevelText inside m_LevelText.
            return Regex.Matches(output, Regex.Escape(name) + " \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        // Gold as the HUD shortens it (999, 1.23K, ...).
        static double Money(string text)
        {
            // IndexOf returns -1 for a plain digit, so unit is 0 and the factor is 1000^0 = 1; for
            // "1.23K" unit is 1, giving 1.23 × 1000 = 1230. Only K, M, B and T are read as
            // suffixes; any other trailing letter reaches double.Parse and throws, and an empty
            // text throws at the index.
            int unit = "KMBT".IndexOf(text[text.Length - 1]) + 1;
            // InvariantCulture keeps "1.23" parsing with a dot whatever the machine's culture is.
            return double.Parse(unit > 0 ? text.Substring(0, text.Length - 1) : text,
                System.Globalization.CultureInfo.InvariantCulture) * Math.Pow(1000, unit);
        }

        static string SavePath(GameRun game)
        {
            return Path.Combine(game.Folder, "PlayerInfo.save.json");
        }

        /// <summary>
        /// Reads, edits and writes back the whole save as compact JSON, so it only works after a
        /// Play has written the file, and its changes take effect at the next Play.
        /// </summary>
        static void EditSave(GameRun game, Action<JsonNode> edit)
        {
            JsonNode save = JsonNode.Parse(File.ReadAllText(SavePath(game)));
            edit(save);
            File.WriteAllText(SavePath(game), save.ToJsonString());
        }

        [Fact]
        public void StartShowsTheHudOfANewGame()
        {
            // Ten seconds lets the start finish before the HUD is read.
            string output = new GameRun().Play("wait 10", "show UIRoot/TopTitlePanel");
            Assert.Contains("m_MoneyText \"30\"", output);
            Assert.Contains("m_LevelText \"1\"", output);
        }

        [Fact]
        public void SaveAndReloadKeepRoomGoldCashierAndChefs()
        {
            var game = new GameRun();
            // The room goes to Lv.5 (one gold level, then three from the ad); F1 raises gold so
            // that the cashier can be paid, and dragging grid slot 0 onto slot 1 merges two chefs.
            game.Play("wait 3", "click " + Room(0, "/Levelup"), "click " + Upgrade + "m_UpgradeBtn",
                "click " + Upgrade + "m_AdUpgradeBtn", "click " + Upgrade + "m_CloseBtn", "key F1",
                "click CashierController/m_CashierLevelUpButton", "click " + Cashiers + "Cell0/m_UpgradeButton",
                "click UIRoot/CashierPanel/m_BackButton", "click UIRoot/GamingPanel/m_ChefBtn", "wait 1",
                $"drag {Grid}[0] {Grid}[1]", "click " + Chefs + "button_Back", "wait 1");

            // The second Play on the same GameRun reads back each change made by the first.
            string again = game.Play("wait 1", "show " + Room(0, "/LevelText"), "show UIRoot/TopTitlePanel/m_MoneyText",
                "click CashierController/m_CashierLevelUpButton", "show " + Cashiers + "Cell0/m_LevelText",
                "click UIRoot/CashierPanel/m_BackButton", "click UIRoot/GamingPanel/m_ChefBtn", "wait 1",
                $"show {Grid}[1]/text_Additional", $"show {Grid}[0]/text_Additional");
            Assert.Contains("LevelText \"No.1  Lv.5\"", again);
            // The gold left after the F1 boost and the cashier upgrade is the same after the
            // reload.
            Assert.Contains("m_MoneyText \"999af\"", again);
            Assert.Contains("m_LevelText \"Lv2\"", again);
            // The merged chef sits in slot 1 with +50%, and slot 0, emptied by the drag, shows no
            // bonus.
            Assert.Equal(new[] { "+50%", "" }, Texts(again, "text_Additional"));
        }

        [Fact]
        public void GuestsAreServedAndPay()
        {
            // Two minutes of play with no input, then both gold texts and the level bar are shown.
            string output = new GameRun().Play("wait 120", "show UIRoot/TopTitlePanel", "show UIRoot/GamingPanel/m_MoneyText");
            string[] money = Texts(output, "m_MoneyText");
            // The new game starts with 30 gold, so any served guest must push it above that; the
            // output is passed as the failure message.
            Assert.True(Money(money[0]) > 30, output);
            Assert.Equal(money[0], money[1]);   // the gaming panel's gold follows too
            // The pattern requires a first decimal digit of 1 to 9, meaning the bar has filled to
            // at least 0.1 but is not full.
            Assert.Matches("m_LevelFillIamge fill 0\\.[1-9]", output);
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void RoomUpgradesWithGoldThenThreeLevelsWithTheAd()
        {
            string output = new GameRun().Play("wait 3", "click " + Room(0, "/Levelup"), "show " + Upgrade + "m_UpGradePriceText",
                "click " + Upgrade + "m_UpgradeBtn", "show " + Upgrade + "m_RestaurantLevelText",
                "show UIRoot/TopTitlePanel/m_MoneyText", "show " + Upgrade + "m_UpgradeBtn",
                "click " + Upgrade + "m_AdUpgradeBtn", "show " + Upgrade + "m_RestaurantLevelText",
                "click " + Upgrade + "m_CloseBtn", "wait 1", "show " + Room(0));
            // With 30 gold, the 25 price is payable, leaving the 5 checked below.
            Assert.Contains("m_UpGradePriceText \"25\"", output);
            // The gold upgrade takes the room to Level2, and the ad then adds three levels,
            // reaching Level5.
            Assert.Equal(new[] { "Level2", "Level5" }, Texts(output, "m_RestaurantLevelText"));
            Assert.Contains("m_MoneyText \"5\"", output);
            Assert.Contains("m_UpgradeBtn [button off]", output);   // 5 gold does not pay the next 29
            // The label on the map follows the upgrade panel's level.
            Assert.Contains("LevelText \"No.1  Lv.5\"", output);
            Assert.Contains("Ad watched: BounsReward LevelUp_", output);

            // Arrows from room 1 at the top level to room 2 (Lv.20) and room 3 (Lv.1): the ad button and the seat hint
            // follow the room shown. Eight taps on the upgrade button show the hold hint; a ninth shows it from page one.
            var game = new GameRun();
            // The first Play writes the save that EditSave changes.
            game.Play("wait 1");
            EditSave(game, s =>
            {
                // Level 50 is the top room level (RuleTests shows AddItemLevel clamping there), so
                // the ad button should follow that.
                s["m_UpgradeInfoList"][0]["m_ItemLevel"] = 50;
                s["m_UpgradeInfoList"][1]["m_ItemLevel"] = 20;
                s["m_UpgradeInfoList"][1]["m_IsUnLock"] = true;
                s["m_UpgradeInfoList"][2]["m_IsUnLock"] = true;
                // Room 3 stays at its first level because only its lock flag is set.
                s["m_UnLockMainLevel"] = 3;
            });
            string tip = "show UIRoot/TipsPanel/m_GuideTips";
            // Room(1) opens room 2; Left goes to room 1, Right back to room 2, whose ad raises it
            // from 20 to 23, and the second Right shows room 3 with its seat hint.
            output = game.Play(Cmds("wait 2", "key F1", "click " + Room(1, "/Levelup"), "click " + Upgrade + "m_LeftBtn",
                "click " + Upgrade + "m_RightBtn", "click " + Upgrade + "m_AdUpgradeBtn", "show " + Upgrade + "m_RestaurantLevelText",
                "click " + Upgrade + "m_RightBtn", "show " + Upgrade + "m_NextSeatRequireLevelText",
                Repeat(8, "click " + Upgrade + "m_UpgradeBtn"), tip, "click UIRoot/TipsPanel/m_NextPageBtn", tip,
                "click " + Upgrade + "m_UpgradeBtn", tip));
            Assert.Contains("m_RestaurantLevelText \"Level23\"", output);
            Assert.Contains("m_NextSeatRequireLevelText \"+1 seat at Lv.6\"", output);
            string[] tips = Texts(output, "m_GuideTips");
            // Exactly three tips are shown: page one, page two after the next-page button, then
            // page one again after the ninth tap.
            Assert.Equal(new[] { tips[0], tips[1], tips[0] }, tips);
        }

        [Fact]
        public void UnlockingARoomNeedsItsPriceAndShowsTheNextOne()
        {
            // The first Unlock is tapped with only the starting 30 gold, and the second after F1
            // has raised the gold.
            string output = new GameRun().Play("wait 1", "click " + Room(1, "/Unlock"), "wait 1", "show " + Room(1),
                "key F1", "click " + Room(1, "/Unlock"), "wait 1", "show " + Room(1), "show " + Room(2));
            // The whitespace in the pattern spans the line break between the greyed button and its
            // price in the shown tree.
            Assert.Matches("Unlock \\[button off\\]\\s+UnlockMoney \"780\"", output);
            Assert.Contains("LevelText \"No.2  Lv.1\"", output);
            // Once room 2 is open, room 3 shows its own price.
            Assert.Contains("UnlockMoney \"2.10K\"", output);
        }

        [Fact]
        public void CashiersUpgradeUnlockAndUpgradeAll()
        {
            // One show of Cell0, then the whole list after upgrading Cell0 and unlocking Cell1,
            // then the list again after Upgrade All.
            string output = new GameRun().Play("wait 3", "click " + Room(0, "/Levelup"), "click " + Upgrade + "m_UpgradeBtn",
                "click " + Upgrade + "m_AdUpgradeBtn", "click " + Upgrade + "m_CloseBtn", "key F1",
                "click CashierController/m_CashierLevelUpButton", "show " + Cashiers + "Cell0",
                "click " + Cashiers + "Cell0/m_UpgradeButton", "click " + Cashiers + "Cell1/m_UpgradeButton",
                "show " + Cashiers.TrimEnd('/'), "click UIRoot/CashierPanel/m_BackButton",
                "click CashierController/m_CashierLevelUpButton", "click UIRoot/CashierPanel/m_UpgradeAllButton",
                "show " + Cashiers.TrimEnd('/'));
            // The values are in show order: Cell0 at Lv1, then Lv2/Lv1/empty for the three cells,
            // and after Upgrade All, Lv3/Lv2/empty, because the third cell is still locked.
            Assert.Equal(new[] { "Lv1", "Lv2", "Lv1", "", "Lv3", "Lv2", "" }, Texts(output, "m_LevelText"));
            // Cell0's 20 at Lv1 and 30 at Lv2 match the cashier table prices checked in RuleTests;
            // the third cell keeps showing its 5.00K unlock price.
            Assert.Equal(new[] { "20", "30", "100", "5.00K", "45", "150", "5.00K" }, Texts(output, "m_GoldText"));
            // Unlocking Cell1 sends this analytics event.
            Assert.Contains("Analytics: R1_Cashier Unlock_1", output);
        }

        [Fact]
        public void GuestLevelRisesWithGoldAndThreeLevelsWithTheAd()
        {
            const string Band = "UIRoot/BandPanel";
            // The panel is shown with 30 gold, then after F1 and a gold upgrade, then after the
            // free three-level ad.
            string output = new GameRun().Play("wait 1", "click UIRoot/GamingPanel/m_GuideBtn2", "show " + Band,
                "key F1", "click " + Band + "/m_GoldUpgradeButton", "show " + Band,
                "click " + Band + "/m_FreeUpgradeThreeLevelButton", "show " + Band);
            Assert.Contains("m_GoldUpgradeButton [button off]", output);   // 30 gold, the level costs 40
            // The level goes from 1 to 2 with gold, then from 2 to 5 with the ad's three levels.
            Assert.Equal(new[] { "LEVEL 1", "LEVEL 2", "LEVEL 5" }, Texts(output, "m_LevelText"));
            Assert.Equal(new[] { "6/min", "6.25/min", "7/min" }, Texts(output, "m_PrefTex"));
            Assert.Equal(new[] { "40", "42", "50" }, Texts(output, "m_CostTex"));
        }

        [Fact]
        public void LevelUpRewardPaysOnceOrFiveTimesWithTheAd()
        {
            const string Box = "click UIRoot/TopTitlePanel/m_TeasureBoxBtn";
            // Six minutes are enough to reach the first level-up; the box opens the panel whose
            // rewards are then collected.
            string output = new GameRun().Play("wait 360", Box, "show UIRoot/LevelUpPanel", "show UIRoot/TopTitlePanel",
                "click UIRoot/LevelUpPanel/m_NormalCollectBtn", "show UIRoot/TopTitlePanel", "wait 450", Box,
                "show UIRoot/LevelUpPanel", "show UIRoot/TopTitlePanel", "click UIRoot/LevelUpPanel/m_AdCollectBtn",
                "show UIRoot/TopTitlePanel");
            // The ad reward is five times the normal one at each level: 30 × 5 = 150 and 45 × 5 =
            // 225.
            Assert.Equal(new[] { "30", "45" }, Texts(output, "m_NormalMoneyText"));
            Assert.Equal(new[] { "150", "225" }, Texts(output, "m_ADMoneyText"));
            // These are the four TopTitlePanel shows: 1 and 2 around the first collect, then 2 and
            // 3 around the second.
            Assert.Equal(new[] { "1", "2", "2", "3" }, Texts(output, "m_LevelText"));
            double[] gold = Texts(output, "m_MoneyText").Select(Money).ToArray();
            // The upper bound leaves room for up to 9 gold from guests paying within the same
            // frames as the reward.
            Assert.InRange(gold[1] - gold[0], 30, 39);   // a guest may pay in the same frames
            Assert.InRange(gold[3] - gold[2], 225, 234);
        }

        [Fact]
        public void ChefsAreHiredMergedAssignedDiscardedAndTheKitchenFills()
        {
            var game = new GameRun();
            // After hiring by tapping the cook, the grid is worked in turn: drop slot 0 outside
            // the grid, merge slot 0 into slot 1, assign slot 1 to the kitchen, discard slot 2;
            // then three F4s and a minute of play fill the grid again.
            string output = game.Play("wait 5", "click \"ManController/m_CookerRoot/CookerWalker1(Clone)\"",
                "click UIRoot/GamingPanel/m_ChefBtn", "wait 1", $"show {Grid}[2]/text_Additional",
                $"drag {Grid}[0] UIRoot", $"show {Grid}[0]/image_Cook", $"drag {Grid}[0] {Grid}[1]", $"show {Grid}[1]",
                $"drag {Grid}[1] {Chefs}cookInUsePage/CookItem[0]", $"show {Chefs}cookInUsePage/text_FoodPrice",
                $"drag {Grid}[2] {Chefs}Go_Garbage", $"show {Grid}[2]", "click " + Chefs + "button_Back",
                "key F4", "key F4", "key F4", "wait 60", "click \"ManController/m_CookerRoot/CookerWalker1(Clone)\"",
                "show UIRoot/ChefFullPanel");
            // In show order: slot 2 before the discard, merged slot 1, and slot 2 after the
            // discard, now empty.
            Assert.Equal(new[] { "+25%", "+50%", "" }, Texts(output, "text_Additional"));
            Assert.Contains("starList[1]", output);   // two stars after the merge
            Assert.DoesNotContain("no active object at " + Grid + "[0]/image_Cook", output);   // dropped off the slots, it is back
            // The kitchen price line shows the assigned chef's extra.
            Assert.Contains("(<color=#FFD03DFF>+2</color>)", output);
            // With the grid full, tapping the cook opens the full-kitchen panel with its button
            // active.
            Assert.Contains("m_ChefFullButton [button]", output);
            JsonNode save = JsonNode.Parse(File.ReadAllText(SavePath(game)));
            // Room 1's first chef seat now holds the two-star chef that was assigned.
            Assert.Equal(2, (int)save["m_UpgradeInfoList"][0]["Chef1"]);
            // The grid was empty after the merge, assignment and discard; three F4s fill its 12 slots.
            Assert.Equal("[1,6,11,16,21,1,6,11,16,21,1,6]", save["m_ChefInfo"]["ChefList"].ToJsonString());
            // No engine error is logged in the whole run.
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void SuperMergeOfTwoLowChefsGivesAChefTwoLevelsUp()
        {
            // 30% a merge once armed (60 s with the panel open): up to five tries a Play, up to six Plays.
            var game = new GameRun();
            // Writes the first save so the loop's EditSave has a file to change.
            game.Play("wait 1");
            string output = "";
            // Stops at the first Play that shows the super-merge ad, or after six Plays.
            for (int i = 0; i < 6 && !output.Contains("BounsReward SuperMergePage"); i++)
            {
                // Slot 0 holds a three-star chef and slots 1 to 11 hold one-star chefs, so the
                // drags below can merge the pairs (1,2), (3,4) … (9,10).
                EditSave(game, s => s["m_ChefInfo"]["ChefList"] = new JsonArray(3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1));
                // Waiting 61 s with the panel open arms the super merge; then k = 0 to 4 drags
                // slot 2k+1 onto 2k+2 and taps the super-merge button.
                output = game.Play(Cmds("wait 1", "click UIRoot/GamingPanel/m_ChefBtn", "wait 61",
                    Enumerable.Range(0, 5).SelectMany(k => new[]
                    {
                        $"drag {Grid}[{2 * k + 1}] {Grid}[{2 * k + 2}]", $"click {Chefs}superMergePage/button_SuperMerge",
                    }).ToArray(), "click " + Chefs + "button_Back", "wait 1"));
            }
            Assert.Contains("Ad watched: BounsReward SuperMergePage", output);
            JsonNode save = JsonNode.Parse(File.ReadAllText(SavePath(game)));
            // Skip(1) leaves out the three-star chef placed in slot 0, so a 3 elsewhere can only
            // come from two one-star chefs merged two levels up.
            Assert.Contains(3, save["m_ChefInfo"]["ChefList"].AsArray().Skip(1).Select(n => (int)n));
        }

        [Fact]
        public void FoodLabResearchesAndTheAdClearsTheCountdown()
        {
            // F1 pays for room 2, whose lab item is checked by name.
            string output = new GameRun().Play("wait 1", "key F1", "click " + Room(1, "/Unlock"),
                "click UIRoot/GamingPanel/m_RestaurantBtn", "show " + Lab + "FoodLabItem[1]/text_Name",
                "show " + Lab + "FoodLabItem[0]", "click " + Lab + "FoodLabItem[0]/button_Develop", "wait 3.5",
                "show " + Lab + "FoodLabItem[0]", "click " + Lab + "button_ClearAdCD", "show " + Lab + "FoodLabItem[0]",
                "click " + Lab + "button_Back", "show UIRoot/LabFoodPanel");
            Assert.Contains("text_Name \"Ramen\"", output);
            // Lv:0 before research, Lv:1 once it starts, and still Lv:1 after the ad clears the
            // countdown.
            Assert.Equal(new[] { "Lv:0", "Lv:1", "Lv:1" }, Texts(output, "text_Lv"));
            Assert.Contains("(<color=#FF7252FF>+2%</color>)", output);
            // Level 1's cooldown is 15 s in RuleTests; part of it has passed during the 3.5 s
            // wait.
            Assert.Contains("text_CountDownTime \"0:0:12\"", output);
            // The develop button is shown before research and again after the ad, but not in the
            // middle show.
            Assert.Equal(2, Regex.Matches(output, "button_Develop \\[button\\]").Count);   // hidden while it counts
            Assert.Contains("Ad watched: BounsReward FoodLabAD", output);
            // The trailing newline keeps this from matching a longer path under the closed panel.
            Assert.Contains("no active object at UIRoot/LabFoodPanel\n", output);

            // Sushi researched to Lv:50 (+100%) and a one-star chef (+1): each guest of room 1 pays 10 + 1.
            var game = new GameRun();
            game.Play("wait 1");
            EditSave(game, s =>
            {
                // Food level 50 at 2% per level gives +100% on the base price.
                s["m_UpgradeInfoList"][0]["FoodLevel"] = 50;
                s["m_UpgradeInfoList"][0]["Chef1"] = 1;
            });
            // Twelve gold readings, taken 5 s apart, after the lab has confirmed the price.
            string paid = game.Play(Cmds("wait 1", "click UIRoot/GamingPanel/m_RestaurantBtn", "show " + Lab + "FoodLabItem[0]/text_Price",
                "click " + Lab + "button_Back", Repeat(12, "wait 5", "show UIRoot/TopTitlePanel/m_MoneyText")));
            // 10 at +100% is the food part of the bill; the chef's +1 is added on top of it.
            Assert.Contains("text_Price \"Price:10(<color=#FF7252FF>+100%</color>)\"", paid);
            double[] gold = Texts(paid, "m_MoneyText").Select(Money).ToArray();
            Assert.True(gold.Last() > gold[0], paid);
            // Zip pairs each reading with the next one; a step of 0, when no guest paid, also
            // passes.
            Assert.All(gold.Zip(gold.Skip(1), (a, b) => b - a), step => Assert.Equal(0, step % 11));
        }

        [Fact]
        public void BoosterRunsForAnHour()
        {
            var game = new GameRun();
            // The boost is started from the panel, then two seconds pass before the timers are
            // read.
            string output = game.Play("wait 1", "click UIRoot/GamingPanel/m_BoosterBtn",
                "click UIRoot/BoosterPanel/m_BoostButton", "wait 2", "show UIRoot/BoosterPanel/m_LeftTimerText",
                "show UIRoot/GamingPanel/m_IsActiveBoosterText");
            // One hour less the two seconds waited.
            Assert.Contains("m_LeftTimerText \"00:59:58\"", output);
            JsonNode save = JsonNode.Parse(File.ReadAllText(SavePath(game)));
            Assert.Equal((1, 2.0), ((int)save["m_RateLevel"], (double)save["m_CashierRate"]));   // the desks work twice as fast
            // The output is appended, so Texts below sees the first Play's value before the second
            // one.
            output += game.Play("wait 3600", "show UIRoot/GamingPanel/m_IsActiveBoosterText");
            Assert.Equal(new[] { "00:59:58", "inactive" }, Texts(output, "m_IsActiveBoosterText"));
            save = JsonNode.Parse(File.ReadAllText(SavePath(game)));
            // After the hour, the rate level and the cashier rate are back to their defaults.
            Assert.Equal((0, 1.0), ((int)save["m_RateLevel"], (double)save["m_CashierRate"]));
        }

        [Fact]
        public void TimedBonusesPayGoldTheVipCarAndSpeedUp()
        {
            // Guide steps 2 and 3 done too: a guide step blocks taps on the VIP car.
            string output = new GameRun().Play(Cmds(GuideSteps, "wait 180", "click UIRoot/GamingPanel/m_GuideBtn2", "wait 2",
                "click UIRoot/BandPanel/m_GoldUpgradeButton", "wait 1", "click UIRoot/BandPanel/m_BackButton",
                Repeat(240, "wait 5", "show UIRoot/TopTitlePanel/m_MoneyText", "click UIRoot/GamingPanel/m_GoldBonusButton",
                    "show UIRoot/TopTitlePanel/m_MoneyText", "click UIRoot/GamingPanel/m_FireBonusButton",
                    "tap LevelControl/m_carRoot/Carparent(Clone)/m_PathMove", "click UIRoot/VipBonusPanel/m_ADCollectButton",
                    "show UIRoot/TopTitlePanel/m_MoneyText", "show UIRoot/GamingPanel/m_FireF")));
            Assert.Contains("Ad watched: BounsReward FireBonus", output);
            // The speed-up bar is full when it starts, and later readings with a first decimal
            // digit of 1 to 9 show it has gone down.
            Assert.Contains("m_FireF fill 1.00", output);
            Assert.Matches("m_FireF fill 0\\.[1-9]", output);   // the speed-up runs out
            Assert.DoesNotContain("Error:", output);
            // The gold offer and the VIP car each pay 15 minutes of profit (36/min here).
            foreach (string bonus in new[] { "GoldBonus", "VipBonus" })
            {
                // parts[0] holds everything before the first reward of this kind, and parts[1]
                // runs up to the next one.
                string[] parts = output.Split("Ad watched: BounsReward " + bonus);
                Assert.True(parts.Length > 1, output);
                // The gold before is the last reading ahead of the ad, and the gold after is the
                // first reading following it.
                double before = Money(Texts(parts[0], "m_MoneyText").Last()), after = Money(Texts(parts[1], "m_MoneyText")[0]);
                // Fifteen minutes at 36 a minute is 540; the 20-gold margin either side allows for
                // guests paying and for timing.
                Assert.InRange(after - before, 520, 560);
            }
        }

        [Fact]
        public void BusBonusBringsABusOfGuests()
        {
            // Two rooms, room 1 far up and a faster desk: cashiers outpace guests, so the bus is offered.
            string output = new GameRun().Play(Cmds(GuideSteps, "key F1", "click " + Room(1, "/Unlock"),
                "click " + Room(0, "/Levelup"), Repeat(50, "click " + Upgrade + "m_UpgradeBtn"), "click " + Upgrade + "m_CloseBtn",
                "wait 1", "click CashierController/m_CashierLevelUpButton", "click " + Cashiers + "Cell0/m_UpgradeButton",
                "click " + Cashiers + "Cell0/m_UpgradeButton", "click UIRoot/CashierPanel/m_BackButton",
                Repeat(12, "wait 5", "click UIRoot/GamingPanel/m_BusBonusButton"), "show UIRoot/BusBonusPanel",
                "show ManController/m_ManRoot", "click UIRoot/BusBonusPanel/m_ADCollectButton", "wait 1",
                "show LevelControl/m_busRoot", "wait 5", "show ManController/m_ManRoot"));
            // The bus offer names how many guests it brings.
            Assert.Contains("m_BusBonusText \"+ 11 EXTRA CUSTOMERS\"", output);
            Assert.Contains("Ad watched: BounsReward BusBonus", output);
            // The bus is spawned under m_busRoot after the ad.
            Assert.Contains("BusPrefab(Clone)", output);
            // The bus lets its guests off, one every half second.
            int[] guests = output.Split("\nm_ManRoot\n").Skip(1).Select(part => Regex.Matches(part, "(?m)^  Man\\d+\\(Clone\\)$").Count).ToArray();
            // guests[0] is before the ad and guests[1] is about six seconds after it, so at least
            // five more guests have got off.
            Assert.True(guests[1] >= guests[0] + 5, output);
        }

        [Fact]
        public void ColdStartPaysForTheTimeAway()
        {
            var game = new GameRun();
            // The first Play leaves a save with a leave time that the next line moves.
            game.Play(GuideSteps);
            // The leave time is stored as a string of seconds, so subtracting 600 makes the
            // absence ten minutes.
            EditSave(game, s => s["m_LeaveTime"] = (long.Parse((string)s["m_LeaveTime"]) - 600).ToString());
            string output = game.Play("wait 10", "show UIRoot/OfflinePanel", "show UIRoot/TopTitlePanel/m_MoneyText",
                "click UIRoot/OfflinePanel/m_CloseButton", "show UIRoot/TopTitlePanel/m_MoneyText");
            Assert.Contains("m_LeavTimeText \"10 min ", output);
            Assert.Contains("m_CurrentRewardText \"$72\"", output);   // 36/min for 10 min at the offline rate
            double[] gold = Texts(output, "m_MoneyText").Select(Money).ToArray();
            // The gold rises by the 72 reward, plus up to 9 from guests paying in the same frames.
            Assert.InRange(gold[1] - gold[0], 72, 81);
        }

        [Fact]
        public void RebirthMovesToTheNextCountryAndStartsAfresh()
        {
            const string Cell0 = Cashiers + "Cell0/";
            const string Countries = "UIRoot/GamingPanel/m_RebornPanel/m_RebornPanelBg/m_RebornCountryListView/";
            const string Confirm = "UIRoot/GamingPanel/m_RebornConfirmPanel";
            var game = new GameRun();
            // The run tries to rebirth without the list, with an unmet price, and then with the
            // price met after ad levels and F1; it then plays on in the new country and checks the
            // cashiers.
            string output = game.Play("wait 3", "show " + Countries + "Cell1", "click " + Confirm + "/m_RebornConfirmButton",
                "click UIRoot/GamingPanel/m_RebornButton", "show " + Countries + "Cell1/m_AfterUnlockButton",
                "click " + Countries + "Cell1/m_AfterUnlockButton", "show " + Confirm, "click UIRoot/GamingPanel/m_RebornButton",
                "show UIRoot/GamingPanel/m_RebornPanel", "click " + Room(0, "/Levelup"), "click " + Upgrade + "m_AdUpgradeBtn",
                "click " + Upgrade + "m_AdUpgradeBtn", "click " + Upgrade + "m_CloseBtn", "key F1",
                "click CashierController/m_CashierLevelUpButton", "click " + Cell0 + "m_UpgradeButton",
                "show " + Cell0 + "m_LevelText", "click UIRoot/CashierPanel/m_BackButton",
                "click UIRoot/GamingPanel/m_RebornButton", "click " + Countries + "Cell1/m_AfterUnlockButton", "show " + Confirm,
                "click " + Confirm + "/m_RebornConfirmButton", "wait 1",
                "show " + Countries + "Cell1", "show " + Room(0, "/LevelText"), "key F1",
                "click " + Room(0, "/Levelup"), "click " + Upgrade + "m_UpgradeBtn", "click " + Upgrade + "m_UpgradeBtn",
                "click " + Upgrade + "m_CloseBtn", "wait 200", "show ManController/m_CookerRoot",
                "click CashierController/m_CashierLevelUpButton", "show " + Cell0.TrimEnd('/'),
                "click " + Cell0 + "m_UpgradeButton", "show " + Cell0 + "m_GoldText");
            // No list and no confirm until the flag is clicked; a country whose price is not met can't be picked.
            Assert.Contains("no active object at " + Countries + "Cell1\n", output);
            Assert.Contains("no active object at " + Confirm + "/m_RebornConfirmButton\n", output);
            Assert.Contains("m_AfterUnlockButton [button off]", output);
            Assert.Contains("no active object at " + Confirm + "\n", output);
            Assert.Contains("no active object at UIRoot/GamingPanel/m_RebornPanel\n", output);
            // The confirm panel shows the ×50 profit that RuleTests traces for each rebirth.
            Assert.Contains("RebornConfirmProfitCountText \"Profit <color=#FF7149FF>× 50</color>\"", output);
            Assert.Contains("m_RebornConfirmGoldText \"1.00B\"", output);
            // After the rebirth, Cell1 is marked as the current country.
            Assert.Matches("Cell1\\s+m_Now\\s+CountryText \"USA\"", output);
            // The room starts again at Lv.1 in the new country.
            Assert.Contains("LevelText \"No.1  Lv.1\"", output);
            Assert.Contains("Analytics: R2_Room0 03", output);
            // Searches only from the last cook show onward, so the cook must exist after the
            // rebirth and the 200 s wait.
            Assert.Contains("CookerWalker", output.Substring(output.LastIndexOf("m_CookerRoot")));
            // Texts also catches the room's LevelText, whose "No.1  Lv.1" starts with "No", so
            // StartsWith("Lv") keeps only the cashier's Lv2 before the rebirth and Lv1 after it.
            Assert.Equal(new[] { "Lv2", "Lv1" }, Texts(output, "m_LevelText").Where(t => t.StartsWith("Lv")));
            // After the rebirth, the cashier's price starts again from 20 and then goes to 30
            // after one upgrade.
            Assert.Equal(new[] { "20", "30" }, Texts(output, "m_GoldText"));
            Assert.Contains("\"m_ReBornCount\":2", File.ReadAllText(SavePath(game)));
        }

        [Fact]
        public void GuideLeadsThroughItsStepsAndEnds()
        {
            var game = new GameRun();
            // The first map tap is made while the guide is running; the rest of the run follows
            // the guide's steps to the chef merge.
            string output = game.Play("wait 5", "show UIRoot/GuideTipsPanel", "tap \"" + Rooms + "[0]/Center/TableInTop\" Restaurant",
                "show " + Upgrade + "m_Title", "click UIRoot/GamingPanel/m_GuideBtn", "wait 3", "show UIRoot/GuideTipsPanel",
                "click " + Upgrade + "m_UpgradeBtn", "wait 1", "click " + Upgrade + "m_CloseBtn", "wait 180",
                "click UIRoot/GamingPanel/m_GuideBtn2", "wait 2", "click UIRoot/BandPanel/m_GoldUpgradeButton", "wait 1",
                "click UIRoot/BandPanel/m_BackButton", "wait 2", "click UIRoot/GamingPanel/m_ChefBtn", "wait 3",
                "show UIRoot/GuideTipsPanel", $"drag {Grid}[0] {Grid}[1]", "wait 2", "click " + Chefs + "button_Back", "wait 2");
            Assert.Contains("no active object at " + Upgrade + "m_Title", output);   // the guide blocks map taps
            Assert.Equal(new[]
            {
                "You have enough gold! Tap the restaurant to upgrade it.", "Tap Upgrade: a better room earns more.",
                "Drag a chef onto an equal chef to merge them into a better one.",
            }, Texts(output, "m_GuideTips"));
            // Each of the guide's five steps, 0 to 4, logs that it is done.
            for (int step = 0; step <= 4; step++)
            {
                Assert.Contains("Guide step done: " + step, output);
            }
            // A new Play on the same save starts no guide step.
            string again = game.Play("wait 10");
            Assert.Contains("Guide: no step left", again);
            Assert.DoesNotContain("Guide step starts", again);
        }

        [Fact]
        public void DebugKeysAndTheBackKey()
        {
            var game = new GameRun();
            const string Countdown = "show " + Lab + "FoodLabItem[0]/text_CountDownTime";
            // F1 gives gold, F3 and F4 follow, room 2 is unlocked for the lab, then F2 is pressed
            // between two countdown readings, and Escape is pressed twice.
            string output = game.Play("wait 1", "key F1", "show UIRoot/TopTitlePanel/m_MoneyText", "key F3", "key F4",
                "click " + Room(1, "/Unlock"), "click UIRoot/GamingPanel/m_RestaurantBtn",
                "click " + Lab + "FoodLabItem[0]/button_Develop", "wait 4", Countdown, "key F2", "wait 4", Countdown,
                "click " + Lab + "button_Back", "wait 1", "key Escape", "wait 1", "key Escape",
                "show UIRoot/TopTitlePanel/m_LevelText");
            // The gold after F1.
            Assert.Contains("m_MoneyText \"1.00ag\"", output);
            Assert.Contains("[Message] AD is not available", output);
            Assert.Equal(new[] { "0:0:11", "0:0:1" }, Texts(output, "text_CountDownTime"));   // 4 s at 2.5x: 10 s
            // The first back press only warns.
            Assert.Contains("[Message] Press again to quit", output);
            Assert.DoesNotContain("m_LevelText", output);   // the second back press quit
            // The save's chef grid after F4, with -1 marking slots that have no chef.
            Assert.Contains("\"ChefList\":[1,1,1,6,11,16,21,-1,", File.ReadAllText(SavePath(game)));
        }

        [Fact]
        public void TapsOnTheMapBoostTheBeltAndOpenARoom()
        {
            // Quoted so the path stays one argument ahead of the Band and Restaurant words.
            string table = "\"" + Rooms + "[0]/Center/TableInTop\"";
            string output = new GameRun().Play(Cmds(GuideSteps, "show " + Rooms + "[0]/m_DishesController",
                Repeat(3, "tap " + table + " Band"), "show " + Rooms + "[0]/m_DishesController", "show " + Rooms + "[0]/SpeedEffect",
                "wait 2", "tap " + table + " Restaurant", "wait 1", "show " + Upgrade + "m_Title"));
            // Part 1 follows the first dishes show and part 2 follows the show after the three
            // Band taps.
            string[] dishes = output.Split("m_DishesController\n");   // each band tap sends one more dish
            Assert.True(Regex.Matches(dishes[2], "Dish\\(Clone\\)").Count > Regex.Matches(dishes[1], "Dish\\(Clone\\)").Count);
            // (?m) lets ^ and $ match at each line, so the speed effect must be shown as a line of
            // its own.
            Assert.Matches("(?m)^SpeedEffect$", output);
            // After the guide steps, a Restaurant tap opens room 1's upgrade panel.
            Assert.Contains("m_Title \"Room No.1\"", output);
            Assert.DoesNotContain("Error:", output);
        }
    }
}
