/*
 * Holds one cashier's saved state and raises its price and service rate on each level-up.
 * InitMyself loads the table row for m_ID, sets defaults for a new player, turns the saved price
 * string into a BigInteger and parses the stage thresholds. It must run before ADDLevel, which
 * needs m_Cashier, m_levelStage and m_UpgradeBigPrice. ADDLevel uses CheckRate to pick a price
 * rule for the new level, and UpUpgradePrice then applies it and writes the result back to the
 * string field. RebornCashier puts level, prices and rate back to table values.
 */
using Ixberex;
using UnityEngine;


namespace SydaTia.Game
{
    public class CashierInfo : IDataClass
    {
        #region SaveData
        public int m_MaxLevel = 100;    //最大等级100

        public int m_ID;    //ID
        public int m_level; //当前等级

        //升级价格这里存String是因为存储的bigInt类用的是自己定义的数据类型
        public string m_UpgradePrice;
        public string m_UnlockPrice;
        public bool m_isUnlock;

        public double m_PeoplePerS;  //每分钟服务几人
        /// <summary>
        /// Level thresholds parsed from the table's stage text. CheckRate maps the first threshold
        /// at or above the current level to a pricing rule.
        /// </summary>
        public int[] m_levelStage;
        public double m_UpLevelRate;
        public bool m_isArithmetic;

        public int m_levelLimit;
        #endregion

        private BigInteger m_StartPrice;  //基础升级价格
        private TDCashier m_Cashier;

        /// <summary>
        /// Working copy of m_UpgradePrice. UpUpgradePrice changes it and writes the string back, so
        /// the saved field stays in step.
        /// </summary>
        private BigInteger m_UpgradeBigPrice;

        /// <summary>
        /// Multiplier on the service rate used only by GetLoadTime. A value of 2 halves the time
        /// per customer.
        /// </summary>
        public double m_BuyRate = 1f;

        public CashierInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// For a loaded save (isNewPlayer false), only the table row, the parsed price and the
        /// stages are refreshed. The saved level, prices and flags are kept.
        /// </summary>
        public void InitMyself(bool isNewPlayer)
        {
            m_Cashier = TDCashierTable.GetData(m_ID);
            if(isNewPlayer)
            {
                if (string.IsNullOrEmpty(m_UpgradePrice))
                {
                    m_UpgradePrice = "0";
                }
                m_StartPrice = new BigInteger(m_Cashier.calcA);
                m_level = 1;
                m_isUnlock = false;
                m_isArithmetic = true;

                m_UnlockPrice = m_Cashier.unlockCost;
                m_UpgradePrice = m_Cashier.upgrade;
                m_levelLimit = m_Cashier.levelLimit;
                m_PeoplePerS = m_Cashier.check;
            }

            

            //第一个收银台为解锁状态
            if (m_ID == 0)
            {
                m_isUnlock = true;
            }

            m_UpgradeBigPrice = new BigInteger(m_UpgradePrice);  //数据类型转换

            StageMyLevel();
        }

        /// <summary>
        /// Resets level, prices and service rate from the table but leaves m_isUnlock as it is. It
        /// does not re-parse stages, so InitMyself must have run earlier.
        /// </summary>
        public void RebornCashier()
        {
            m_Cashier = TDCashierTable.GetData(m_ID);
            m_level = 1;
            m_isArithmetic = true;

            m_UnlockPrice = m_Cashier.unlockCost;
            m_UpgradePrice = m_Cashier.upgrade;
            m_UpgradeBigPrice = new BigInteger(m_UpgradePrice);
            m_levelLimit = m_Cashier.levelLimit;
            m_PeoplePerS = m_Cashier.check;
        }

        public void SetMyID(int index)
        {
            m_ID = index;
        }

        /// <summary>
        /// 解锁该收银台
        /// </summary>
        public void Unlock()
        {
            m_isUnlock = true;
            //发送收银机解锁情况
            DataAnalysisMgr.S.CustomEvent("R" + DataClassHandler<PlayerInfo>.data.m_ReBornCount + "_Cashier", "Unlock_" + m_ID);
            // The extra event fires only for cashier 1, on rebirth count 1, within the first 30
            // minutes of play.
            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 1 && DataClassHandler<PlayerInfo>.data.GetPlayerTotalMinutes() <= 30 && m_ID == 1)
            {
                DataAnalysisMgr.S.CustomEvent("PRO_R1_Cashier_Unlock_1");
            }
            SetDataDirty();
        }

        /// <summary>
        /// 每次等级加1
        /// </summary>
        public void ADDLevel()
        {
            // The level is raised first, so CheckRate and the arithmetic step in UpUpgradePrice
            // both see the new level.
            m_level += 1;
            CheckRate();
            UpUpgradePrice();
            m_PeoplePerS = m_PeoplePerS + m_Cashier.checkAdd;
            // Logs a milestone at levels 50, 100, 150 and so on.
            if (m_level % 50 == 0)
            {
                DataAnalysisMgr.S.CustomEvent("R" + DataClassHandler<PlayerInfo>.data.m_ReBornCount + "_Cashier", m_ID + "_" + m_level.ToString());
            }
            SetDataDirty();
        }

        private void StageMyLevel()
        {
            // The stage text is '#'-separated integers: "10#50" gives [10, 50]. int.Parse throws
            // on an empty or non-numeric piece.
            string stage = m_Cashier.stage;
            string[] stageArr = stage.Split('#');
            m_levelStage = new int[stageArr.Length];
            for (int i = 0; i < stageArr.Length; i++)
            {
                m_levelStage[i] = int.Parse(stageArr[i]);
            }
        }

        /// <summary>
        /// 检测购买倍率
        /// </summary>
        private void CheckRate()
        {
            // Stops at the first threshold not below the level. With stages [10, 50, 100, 200],
            // level 5 uses arithmetic pricing from calcA, level 60 uses calcC, and level 250 falls
            // through to calcE. A match at index 4 or later leaves m_UpLevelRate unchanged with
            // arithmetic off. Case 0 also reloads m_StartPrice, which InitMyself sets only for new
            // players.
            m_isArithmetic = false;
            for (int i = 0; i < m_levelStage.Length; i++)
            {
                if (m_level <= m_levelStage[i])
                {
                    switch (i)
                    {
                        case 0:
                            m_StartPrice = new BigInteger(m_Cashier.calcA);
                            m_isArithmetic = true;
                            break;
                        case 1:
                            m_UpLevelRate = m_Cashier.calcB;
                            break;
                        case 2:
                            m_UpLevelRate = m_Cashier.calcC;
                            break;
                        case 3:
                            m_UpLevelRate = m_Cashier.calcD;
                            break;
                        default:
                            break;
                    }
                    return;
                }
            }

            m_UpLevelRate = m_Cashier.calcE;
        }

        private void UpUpgradePrice()
        {
            if (m_isArithmetic)
            {
                // Adds the new level times the start price. With start price 10 and price 100,
                // reaching level 3 gives 100 + 3×10 = 130.
                m_UpgradeBigPrice += (BigInteger)m_level * m_StartPrice;
            }
            else
            {
                // The rate is rounded to hundredths before multiplying, e.g. rate 1.15 and price
                // 1000 give 1000*115/100 = 1150.
                m_UpgradeBigPrice = (m_UpgradeBigPrice * (BigInteger)((int)System.Math.Round(m_UpLevelRate * 100))) / (BigInteger)100;
            }
            m_UpgradePrice = m_UpgradeBigPrice.ToString();
            SetDataDirty();
        }

        public double GetLoadTime()
        {
            // Gives seconds per customer from a per-minute rate: 12 per minute at m_BuyRate 1
            // gives 5. A zero product gives infinity under double division.
            return 60 / (m_PeoplePerS * m_BuyRate);
        }
    }
}
