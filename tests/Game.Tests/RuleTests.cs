/*
 * Unit tests of the game's rules, run in this process against tables and a save that GameData
 * builds once for the "InProcess" collection, so that xUnit runs them one after another. Most of
 * these tests build objects such as UpgradeInfo or CashierInfo themselves and read their prices,
 * profits and timers, tracing the numbers through each level. Some tests change the shared
 * PlayerInfo and then restore the fields they touched in finally blocks, so that tests run later
 * still see the starting values. Only the last test starts the game itself, and it drives the game
 * through Player.Execute and Player.Wait.
 */
using System;
using System.IO;
using System.Linq;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    /// In-process tests share the engine's world and the game's singletons, so they run one at a time.
    [CollectionDefinition("InProcess")]
    public class InProcess : ICollectionFixture<GameData> { }

    /// The tables and a new save, made in this process as the program makes them: TableModule reads the data
    /// folder beside the test dll, then GameplayMgr.StartGame's handlers and PlayerInfoMgr, then StartGameAfter's
    /// RestoreTableData. The save lives in a temp folder (the working folder); pausing writes it, so the in-process
    /// start below continues from it rather than filling the table helpers a second time.
    public sealed class GameData
    {
        public GameData()
        {
            // A fresh temp folder becomes the working folder, so the save is written there.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("rules").FullName);
            new Tables().Load();
            TSingleton<UpgradeHandlerMgr>.S.InitAllHandler();
            // Constructed only for what its constructor sets up; the instance is not kept.
            new PlayerInfoMgr();
            foreach (UpgradeInfo info in TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList())
            {
                info.RestoreTableData();
            }
            // A pause and resume straight after start, so that a save exists before any test runs.
            Player.Execute("pause");
            Player.Execute("resume");
        }

        /// <summary>
        /// Gives the tables a public Load that runs OnComAwake outside a scene.
        /// </summary>
        private sealed class Tables : TableModule
        {
            public void Load()
            {
                OnComAwake();
            }
        }
    }

    [Collection("InProcess")]
    public class RuleTests
    {
        /// <summary>
        /// The one PlayerInfo that every test reads and changes; a change left behind is seen by
        /// later tests.
        /// </summary>
        private static PlayerInfo PlayerData
        {
            get
            {
                return DataClassHandler<PlayerInfo>.data;
            }
        }

        // A room made as UpgradeInfoHelper adds one, set to the level given and its table row.
        private static UpgradeInfo Room(int id, int level = 1)
        {
            // The id is set before Init and the level before RestoreTableData, so the table values
            // read are those of this room at the given level.
            UpgradeInfo info = new UpgradeInfo();
            info.SetItemID(id);
            info.Init(true);
            info.m_ItemLevel = level;
            info.RestoreTableData();
            return info;
        }

        /// <summary>
        /// finally restores the count even when the check throws, so a failed assertion does not
        /// change the multiplier seen by later tests.
        /// </summary>
        private static void WithRebornCount(int count, Action check)
        {
            int saved = PlayerData.m_ReBornCount;
            PlayerData.m_ReBornCount = count;
            try
            {
                check();
            }
            finally
            {
                PlayerData.m_ReBornCount = saved;
            }
        }

        [Fact]
        public void CashierPriceGoesByStagesAndRebirthRestartsIt()
        {
            CashierInfo cashier = new CashierInfo();
            cashier.SetMyID(0);
            // true starts a new cashier from the table's first price, 20.
            cashier.InitMyself(true);
            Assert.Equal("20", cashier.m_UpgradePrice);
            int[] levels = { 2, 10, 11, 12, 31, 61, 101, 102 };
            string[] prices = { "30", "290", "324", "362", "3030", "51856", "1115986", "1194105" };
            // Each target level is reached one ADDLevel at a time, so each price is the result of
            // every stage before it.
            for (int i = 0; i < levels.Length; i++)
            {
                while (cashier.m_level < levels[i])
                {
                    cashier.ADDLevel();
                }
                Assert.Equal(prices[i], cashier.m_UpgradePrice);
            }
            // Six people plus 0.5 for each level above 1: at Lv102, 6 + 0.5 × 101 = 56.5.
            Assert.Equal(6 + 0.5 * 101, cashier.m_PeoplePerS);
            // The load time is 60 divided by that rate: 60 / 56.5 ≈ 1.062 s, compared to 9
            // decimals.
            Assert.Equal(60 / 56.5, cashier.GetLoadTime(), 9);

            // A loaded save goes on from its saved price; a rebirth starts again from the table's.
            CashierInfo loaded = new CashierInfo { m_level = 10, m_UpgradePrice = "290", m_PeoplePerS = 6 };
            loaded.SetMyID(0);
            // false keeps the saved level and price, so the next level gives 324, the same as
            // stepping up from level 1.
            loaded.InitMyself(false);
            loaded.ADDLevel();
            Assert.Equal("324", loaded.m_UpgradePrice);
            // A rebirth returns level, price and rate to their level-1 values; one more level then
            // gives 30 again.
            cashier.RebornCashier();
            Assert.Equal(1, cashier.m_level);
            Assert.Equal("20", cashier.m_UpgradePrice);
            Assert.Equal(6, cashier.m_PeoplePerS);
            cashier.ADDLevel();
            Assert.Equal("30", cashier.m_UpgradePrice);
        }

        [Fact]
        public void RoomLevelReadsItsRowAndRebirthMultipliesByFiftyPerFourRooms()
        {
            UpgradeInfo room = Room(0, 2);
            Assert.Equal("29", room.GetPrice().ToString());
            Assert.Equal("6", room.m_FoodPrice);
            Assert.Equal(2, room.m_DiningTable);
            Assert.Equal(7.9, room.m_EatingTime, 5);
            Assert.Equal("92", room.GetProfitNext().ToString());
            // Adding 100 levels stops at 50, the top level.
            room.AddItemLevel(100);
            Assert.Equal(50, room.GetItemLevel());
            Assert.True(room.CheckIsMaxLevel());
            Assert.Equal("23558", room.GetPrice().ToString());
            Assert.Equal("80100", room.GetProfitNext().ToString());
            // At the top level, the next profit equals the shown profit because there is no next
            // row.
            Assert.Equal("80100", room.GetShowProfit().ToString());

            // The shown profits at rebirth count 1 or 2 are 3750, and 187500 is 3750 × 50.
            UpgradeInfo first = Room(0), fifth = Room(4), ninth = Room(8);
            WithRebornCount(1, () => Assert.Equal("3750", fifth.GetShowProfit().ToString()));
            WithRebornCount(2, () =>
            {
                Assert.Equal("3750", first.GetShowProfit().ToString());
                Assert.Equal("3750", fifth.GetShowProfit().ToString());
                Assert.Equal("187500", ninth.GetShowProfit().ToString());
            });
            WithRebornCount(3, () =>
            {
                Assert.Equal("187500", first.GetShowProfit().ToString());
                Assert.Equal("187500", fifth.GetShowProfit().ToString());
                Assert.Equal("187500", ninth.GetShowProfit().ToString());
                Assert.Equal("227500", first.GetProfitNext().ToString());
            });
            // Four more rebirths multiply by 50 four times: 187500 × 50^4 = 1171875000000.
            WithRebornCount(7, () => Assert.Equal("1171875000000", first.GetShowProfit().ToString()));
        }

        [Fact]
        public void GuestBillTakesBothChefsInHundredthsThenTheRebirthRate()
        {
            UpgradeInfo room = Room(0);
            // Each combination of a missing chef (0 or -1 in either seat) leaves the base bill of
            // 5.
            room.EquipChef(0, 0);                       // a star of 0 or -1 is no chef
            room.EquipChef(1, -1);
            Assert.Equal("5", room.GetAllPrice().ToString());
            room.EquipChef(0, -1);
            room.EquipChef(1, 0);
            Assert.Equal("5", room.GetAllPrice().ToString());
            room.EquipChef(0, 1);
            room.EquipChef(1, 2);
            // 25% and 50% add up to 75%, and 5 × 175 / 100 = 8 with the remainder dropped.
            Assert.Equal("8", room.GetAllPrice().ToString());
            Assert.Equal(25, room.GetChef1Percent());
            Assert.Equal(50, room.GetChef2Percent());
            // 20000 is 8 × 2500, that is 8 × 50 × 50, so the rebirth rate is applied to the
            // already rounded bill.
            WithRebornCount(3, () => Assert.Equal("20000", room.GetAllPrice().ToString()));
        }

        [Fact]
        public void FoodLabAddsTwoThenOnePercentAndItsCooldownGrowsAndCountsDown()
        {
            UpgradeInfo room = Room(0, 50);
            int[] levels = { 0, 200, 201, 250 };
            string[] adds = { "0", "400", "401", "450" };
            string[] prices = { "534", "2670", "2675", "2937" };
            for (int i = 0; i < levels.Length; i++)
            {
                // Up to level 200, each level adds 2% (200 gives 400); after that, each level adds
                // 1% (250 gives 400 + 50 = 450).
                room.FoodLevel = levels[i];
                Assert.Equal(adds[i], room.UpgradeFoodAdd().ToString());
                // The price is the base 534 times (100 + add) / 100: 534 × 5 = 2670, 534 × 5.01 =
                // 2675 after rounding down, and 534 × 5.5 = 2937.
                Assert.Equal(prices[i], room.GetFoodPrice().ToString());
            }

            // The cooldown grows by 15 s per level up to level 10 (150 s), then by ×1.02 per level
            // up to level 100 (level 11 is 153 s), then by ×1.05 per level.
            double at100 = 150 * Math.Pow(1.02, 90);
            int[] cdLevels = { 0, 1, 10, 11, 100, 101, 110 };
            double[] cds = { 0, 15, 150, 153, at100, at100 * 1.05, at100 * Math.Pow(1.05, 10) };
            for (int i = 0; i < cdLevels.Length; i++)
            {
                room.FoodLevel = cdLevels[i];
                Assert.Equal(cds[i], room.FoodUpgradeTimeCD(), 6);
            }

            // A saved cooldown counts down from when it was saved, and is cleared once past.
            room.SaveFoodLabTime(100);
            Assert.InRange(room.FoodUpgradeTimeCD(), 99, 100);
            // Moving the record 40 s back leaves about 60 s.
            room.recordTime = DateTime.Now.AddSeconds(-40);
            Assert.InRange(room.FoodUpgradeTimeCD(), 59, 60);
            // Once the saved cooldown has passed, it reads 0 and UpgradeTime is cleared.
            room.recordTime = DateTime.Now.AddSeconds(-101);
            Assert.Equal(0, room.FoodUpgradeTimeCD());
            Assert.Equal(0, room.UpgradeTime);
            room.FoodLevel = 10;
            // With no saved time, the cooldown comes from the level again: level 10 gives 150 s.
            Assert.Equal(150, room.FoodUpgradeTimeCD());
        }

        [Fact]
        public void LevelUpResetsExpSetsTheNextTargetAndPaysTheBonus()
        {
            PlayerInfo p = PlayerData;
            // Each field the test writes is kept here and restored in the finally block.
            int level = p.m_Level;
            double exp = p.m_Exp, target = p.denomiter;
            string gold = p.m_GoldCountStr;
            try
            {
                p.m_Level = 1;
                p.m_Exp = 70;
                p.m_GoldCountStr = "0";
                p.GetGoldCount();
                p.AddLevel(1, 1.5f);                    // as LevelUpPanel's collect: level 2's row, bonus 30 x 1.5
                Assert.Equal(2, p.m_Level);
                // The level-up clears exp and sets level 2's target of 150; the bonus is 30 × 1.5
                // = 45.
                Assert.Equal(0, p.GetExp());
                Assert.Equal(150, p.denomiter);
                Assert.Equal("45", p.GetGoldCount().ToString());
                p.AddGoldCount(75);                     // earned gold is exp too
                // 75 of the 150 target gives a progress of 0.5.
                Assert.Equal(0.5f, p.GetExpProgress());
                p.AddGoldCount(30, true, true);         // ad gold is not
                Assert.Equal(75, p.GetExp());
                p.AddGoldCount(-1000);
                // Spending more than the balance leaves gold at 0, not negative.
                Assert.Equal("0", p.GetGoldCount().ToString());

                // From level 20 the target and the bonus follow the income per minute.
                BigInteger profit = TSingleton<UpgradeInfoHelper>.S.GetEarnProfit();
                Assert.True(profit > 0);
                p.m_Level = 19;
                p.AddLevel(1);
                // Level 20's target is profit × 174 / 60, that is, 174 seconds of income per
                // minute.
                Assert.Equal(double.Parse((profit * 174 / 60).ToString()), p.denomiter);
                p.m_GoldCountStr = "0";
                p.GetGoldCount();
                p.AddLevel(1, 2);
                Assert.Equal(double.Parse((profit * 180 / 60).ToString()), p.denomiter);
                // Level 21's bonus with factor 2 is profit × 2.
                Assert.Equal((profit * 2).ToString(), p.GetGoldCount().ToString());
                p.m_Level = TDLevelTable.count;
                p.AddLevel(1);                          // past the table the last row serves
                Assert.Equal(TDLevelTable.count + 1, p.m_Level);
                // Past the table, the target uses the last row's seconds.
                Assert.Equal(double.Parse((profit * TDLevelTable.GetData(TDLevelTable.count - 1).sec / 60).ToString()), p.denomiter);
            }
            finally
            {
                p.m_Level = level;
                p.m_Exp = exp;
                p.denomiter = target;
                p.m_GoldCountStr = gold;
                // The gold string is restored, then GetGoldCount is called, as it is after each
                // write to the gold string in this test.
                p.GetGoldCount();
            }
        }

        [Fact]
        public void BoosterLevelsRaiseTheRatesUpToThreeAndSixHours()
        {
            PlayerInfo p = PlayerData;
            try
            {
                // ResetRate starts the test from level 0 whatever an earlier run left.
                p.ResetRate();
                p.AddRateTime(3600, true);              // as BoosterPanel's reward
                // Level 1 doubles the cashier rate; level 2 adds ×1.5 on food; level 3 doubles the
                // guest rate.
                Assert.Equal((1, 3600, 2.0, 1.0, 1.0), (p.m_RateLevel, p.m_RateTime, p.m_CashierRate, p.m_FoodRate, p.m_GuestRate));
                p.AddRateTime(3600, true);
                Assert.Equal((2, 7200, 2.0, 1.5, 1.0), (p.m_RateLevel, p.m_RateTime, p.m_CashierRate, p.m_FoodRate, p.m_GuestRate));
                p.AddRateTime(3600, true);
                p.AddRateTime(20000, true);
                // Four additions of 3600, 3600, 3600 and 20000 s sum to 30800 s, which is capped
                // at 21600 s (six hours), and the level stops at 3.
                Assert.Equal((3, 21600, 2.0, 1.5, 2.0), (p.m_RateLevel, p.m_RateTime, p.m_CashierRate, p.m_FoodRate, p.m_GuestRate));

                // Time away shortens the boost, or ends it when longer.
                p.m_OfflineTime = 600;
                p.CheckRateTime();
                // 600 s away takes 21600 down to 21000.
                Assert.Equal((3, 21000), (p.m_RateLevel, p.m_RateTime));
                p.m_OfflineTime = 21000;
                p.CheckRateTime();
                // 21000 s away uses up what is left, so every rate resets and the time becomes -1.
                Assert.Equal((0, -1, 1.0, 1.0, 1.0), (p.m_RateLevel, p.m_RateTime, p.m_CashierRate, p.m_FoodRate, p.m_GuestRate));
                p.AddRateTime(3600, true);
                // A new boost after the reset starts again at level 1.
                Assert.Equal((1, 3600), (p.m_RateLevel, p.m_RateTime));
            }
            finally
            {
                p.m_OfflineTime = 0;
                p.ResetRate();
                // Cancels the timer that AddRateTime started, so it does not fire during later
                // tests.
                TMonoSingleton<Timer>.S.Cancel(p.m_RateTimeIndex);
            }
        }

        // The one test that starts the game in this process (the world and the singletons are static).
        [Fact]
        public void TappedGuestSpeedsUpAndResumeMeasuresTheTimeAwayForTheCappedOfflineReward()
        {
            // Starts the whole game in this process; half a second lets the UI appear.
            new GameObject("GameMgr").AddComponent<GameMgr>();
            Player.Wait(0.5f);
            Assert.NotNull(GameObject.Find("UIRoot/GamingPanel"));

            // Before the guide's first step (3.5 s) blocks map taps: tap the guests until one, walking, speeds up.
            Transform guests = GameObject.Find("ManController/m_ManRoot").transform;
            bool faster = false;
            // Up to 40 rounds, each tapping every guest under m_ManRoot, until one has a top speed
            // above the level's starting speed.
            for (int frame = 0; frame < 40 && !faster; frame++)
            {
                for (int i = 0; i < guests.childCount; i++)
                {
                    Player.Execute("tap \"ManController/m_ManRoot/" + guests.GetChild(i).name + "\" Man");
                }
                faster = guests.GetComponentsInChildren<Man>().Any(m => m.maxSpeed > TMonoSingleton<LevelControl>.S.InitManSpeed);
            }
            Assert.True(faster);

            // A pause and resume with almost no time away must not open the offline panel.
            Player.Execute("pause");
            Player.Execute("resume");
            Player.Wait(0.6f);
            Assert.Null(GameObject.Find("UIRoot/OfflinePanel"));

            Player.Execute("pause");
            PlayerInfo p = PlayerData;
            // Moves the leave time 50000 s back while paused, so the resume measures it.
            p.m_LeaveTime = (long.Parse(p.m_LeaveTime) - 50000).ToString();
            Player.Execute("resume");
            // The upper bound allows up to 2 s of real time passing between the pause and the
            // check.
            Assert.InRange(p.m_OfflineTime, 50000, 50002);
            Player.Wait(0.6f);
            GameObject panel = GameObject.Find("UIRoot/OfflinePanel");
            Assert.NotNull(panel);
            string[] texts = panel.GetComponentsInChildren<Text>().Select(t => t.name + " " + t.text).ToArray();
            // 50000 s away is capped at 12 hours, which is 43200 s.
            Assert.Contains("m_LeavTimeText 12 h 0 min ", texts);
            Assert.Contains("m_CurrentRewardText $4.32K", texts);   // 43200 s x 30 a minute / 60 / 5
            // The triple reward is 3 × 4320 = 12960, shown as $12.9K.
            Assert.Contains("m_ThreeRewardText $12.9K", texts);
        }
    }
}
