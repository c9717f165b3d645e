/*
 * Keeps the saved state of one upgradeable floor, identified by m_ItemID: level, unlock state, ad
 * unlock counter, chefs, food level and study timers. Init binds it to its item table row and to a
 * handler from UpgradeHandlerMgr, resetting fields for a new player, and must run before anything
 * uses the handler or data. RestoreTableData copies stats from the grass area row for the current
 * level, kept as decimal strings and turned into BigInteger on demand. Prices and profits are
 * scaled by a multiplier from PlayerInfo's reborn count, and Init reads PlayerInfo's
 * m_OfflineTime, so that record must be loaded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Ixberex;
/// <summary>
/// 楼层升级信息
/// </summary>
namespace SydaTia.Game
{
	public class UpgradeInfo : IDataClass 
	{
		#region 数值
		public int m_ItemID;
		public int m_ItemLevel = 1;
		public int m_MaxLevel;
		public int m_RebornTimes = 0;//重生次数
		public int m_MaxRebornTimes = 2;
		public int m_ADTimes;//占位的广告次数
		public int m_maxADTimes;
		public bool m_IsUnLock = false;
		public int m_Worker = 0;
		private BigInteger m_Price = new BigInteger(1);
		public string m_PriceStr;//单个售价
		public string m_ProfitPrice;//探索成果
		public double m_WorkingTime = 0;
		public double m_EatingTime = 0;
		public double m_circleSpeed = 0;//传送带效率
		public string m_FoodPrice;//食物售价
		public double m_EatingSpeed = 0;// 食用效率
		public int m_DiningTable = 0;//餐桌的分布
		public int m_MaxGuest = 0;//餐桌最大的客人数
		public int m_GuestNow = 0;//现存的客人数量
		public double m_FoodStudy = 0;
		public int m_FoodStudyTime = 0;
		public int m_FoodStudyTimeIndex;

		public List<bool> m_HaveFoodList;
		public List<int> m_TableIDlist;
		public string m_GrassareaTable;
		public int Chef1;
		public int Chef2;
		public int FoodLevel;
		public double UpgradeTime;

		public DateTime recordTime;
		#endregion

		/// <summary>
		/// Table row and handler bound in Init; both stay null if Init returned early or never ran.
		/// </summary>
		TDUpgradeItem m_Data;
		UpgradeHandler m_Handler;
		/// <summary>
		/// Scratch value reused by GetShowProfit.
		/// </summary>
		BigInteger m_ResProfitBig = new BigInteger ();

	

		public UpgradeInfo()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);

		}

		public void Init(bool newPlayer)
		{
			// A missing row is logged and Init stops, leaving the handler unbound.
			m_Data = TDUpgradeItemTable.GetData (m_ItemID);

			if(m_Data == null)
			{
				Log.e("Invalid UpgradeItem:" + m_ItemID);
				return;
			}

			//设置桌子的初始信息
			if (m_TableIDlist==null)
			{
				// Every floor starts with table 0.
				m_TableIDlist = new List<int>();
				m_TableIDlist.Add(0);
			}

			//初始化升级的Handler 并读取数据表传入
			m_Handler = UpgradeHandlerMgr.S.GetUpgradeHandlerByID (m_Data.id);
			// The handler receives both the table row and this record before any initialisation
			// call on it.
			m_Handler.SetInfo(m_Data,this);
			m_GrassareaTable =m_Data.upgradeTable;

			 // Only a new player gets these defaults; within them, the price strings and food list
			 // are filled only when empty.
			 if (newPlayer)
			{


				m_Handler.InitAsNewPlayer () ;
				m_RebornTimes = 0;
				m_ItemLevel = 1;
				m_MaxRebornTimes = 2;
				m_maxADTimes = 3;
				m_ADTimes = 3;
				m_WorkingTime = 5;
				m_DiningTable = 1;
				Chef1 = -1;
				Chef2 = -1;
				FoodLevel = 0;
				UpgradeTime = 0;
				recordTime = DateTime.Now;
				if(string.IsNullOrEmpty(m_PriceStr))
					m_PriceStr = "0";

				if(string.IsNullOrEmpty(m_FoodPrice))
					m_FoodPrice = "0";

				if(string.IsNullOrEmpty(m_ProfitPrice))
					m_ProfitPrice = "0";

				if(m_HaveFoodList==null)
					m_HaveFoodList = new List<bool>();

				m_IsUnLock = false;
				m_Worker = 0;
				DataAnalysisMgr.S.CustomEvent("LandLevelUp", string.Format ("{0}_{1}", m_ItemID, m_ItemLevel));
			} 
			// Item 0 is always unlocked, new player or not.
			if (m_ItemID == 0)
			{
				m_IsUnLock = true;
			}
			// The level cap equals the grass area table's row count.
			m_MaxLevel = TDGrassAreaTable.count;
			// Offline study time is settled before the handler computes its values.
			CheckOfflineTime();
			m_Handler.InitValue ();
		}

		//Get set
		public  UpgradeHandler GetHandler()
		{
			return m_Handler;
		}
		public TDUpgradeItem GetData()
		{
			return m_Data;
		}
		public int GetItemID()
		{
			return m_ItemID;
		}
		public void SetItemID(int id)
		{
			m_ItemID = id;
			SetDataDirty();
		}


        /// <summary>
        /// Adds levels, clamps to m_MaxLevel and reloads stats for the new level. The level is
        /// reported in two digits, e.g. level 5 as 05 under R1_Room3 for item 3 in the first run.
        /// </summary>
        public void AddItemLevel (int level)
		{
			m_ItemLevel += level;
			if (m_ItemLevel >= m_MaxLevel)
			{
				m_ItemLevel = m_MaxLevel;
				DataAnalysisMgr.S.CustomEvent("R"+ DataClassHandler<PlayerInfo>.data.m_ReBornCount + "_RoomMax", m_ItemID.ToString());
			}
			DataAnalysisMgr.S.CustomEvent("R" + DataClassHandler<PlayerInfo>.data.m_ReBornCount +"_Room" + m_ItemID, m_ItemLevel.ToString("00"));
			RestoreTableData();
			EventSystem.S.Send (EventID.OnRestaurantUpgrade);
			//升级也会影响总收益
            EventSystem.S.Send (EventID.OnUpgradeRefresh);
            SetDataDirty();
		}

		//检测是否为最大值 便于继续解锁
		public bool CheckIsMaxLevel()
        {
            if (m_ItemLevel >= m_MaxLevel)
				return true;

			return false;
		}

		//获取当前的数值
		public int GetItemLevel()
        {
			return m_ItemLevel;
		}

		//获取价格只从这里获取
		public BigInteger GetPrice()
		{
			m_Price = new BigInteger(m_PriceStr);
			return m_Price;
		}

		public void RefreshLevel()
		{
			m_ItemLevel = 1;
			SetDataDirty();
		}
		//重置

		public void AddReborn(int time)
		{
			// Capped at m_MaxRebornTimes, and the level returns to 1.
			m_RebornTimes += time;
			if (m_RebornTimes > m_MaxRebornTimes)
			{
				m_RebornTimes = m_MaxRebornTimes;
			}
			m_ItemLevel = 1;
			//升级重置的时候也会影响到广告收益条，所以需要刷新
			EventSystem.S.Send(EventID.OnUpgradeRefresh);
			SetDataDirty();
		}


		//是否重生满级
		public bool IsRebornMax()
		{
			if (m_RebornTimes >= m_MaxRebornTimes)
			{
				return true;
			}
			return false;
		}


		//楼层解锁
		public void UnlockLevel()
		{
			// Both ad counters are zeroed so they read as spent.
			m_IsUnLock = true;
			m_ADTimes = 0;
			m_maxADTimes = 0;
			EventSystem.S.Send(EventID.OnUpgradeRefresh);
			EventSystem.S.Send(EventID.OnPlayerLevelUp);
			// Extra analytics when item 2 unlocks within 35 played minutes.
			if(m_ItemID == 2 && DataClassHandler<PlayerInfo>.data.GetPlayerTotalMinutes()<=35)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PRO_R1_RoomUnlock02", null);
			}
			SetDataDirty();
		}
		//增加桌子
		public void ADDTableList(int id)
		{
			m_TableIDlist.Add(id);
			SetDataDirty();
		}

		/// <summary>
		/// 楼层的重置功能，用于重生的时候调用
		/// </summary>
		public void Reset()
		{
			// Used on rebirth: level back to 1, locked unless item 0, stats reloaded for level 1
			// and the table list back to only table 0.
			RefreshLevel();
			m_IsUnLock = false;
			if (m_ItemID == 0)
			{
				m_IsUnLock = true;
			}
			//自己解锁自己的升级时间
			RestoreTableData();

			//自己解锁自己的桌子
			m_TableIDlist.Clear();
			m_TableIDlist.Add(0);
		}

		public void RestoreTableData()
		{
			// Rows are zero-based by level, so level 1 reads row 0; this overwrites cost, food
			// price, seats, belt speed, eating speed and profit.
			TDGrassArea grassData = TDGrassAreaTable.GetFromWholeDataBy2Index(m_ItemID, m_ItemLevel-1);
			m_EatingTime = grassData.eatTime;
			m_PriceStr = grassData.cost;
			m_FoodPrice = grassData.price;
			//食物售价
			m_DiningTable = grassData.seatNum;
			m_circleSpeed = grassData.band;
			m_EatingSpeed = grassData.eatTimeSpeed;
			//食物加大在升级处理，这里是基础值
			m_ProfitPrice = grassData.profit;
			//刷新ui的显示
			EventSystem.S.Send(EventID.OnUpgradeRefresh);
			SetDataDirty();
		}

		public void CheckADTimes()
		{
			TDUpgradeItem itemData =TDUpgradeItemTable.GetData(m_ItemID);
			int unlockMianLevel = itemData.unlockLevel;
			// The gap between the item's unlock level and the player's level sets the ad cap: 5 or
			// more allows 3, 2 to 4 allows 2, 1 allows 1, and 0 or less keeps the current cap.
			// Example: unlock 12 at player level 9 is a gap of 3, so 2.
			if (unlockMianLevel - DataClassHandler<PlayerInfo>.data.m_Level >= 5)
			{
				//最多3次广告
				m_maxADTimes = 3;
			}
			else if (unlockMianLevel - DataClassHandler<PlayerInfo>.data.m_Level >= 2)
			{
				//最多2次广告
				m_maxADTimes = 2;
			}
			else if (unlockMianLevel - DataClassHandler<PlayerInfo>.data.m_Level > 0)
			{
				//最多1次广告
				m_maxADTimes = 1;
			}

			//解锁时如果剩余次数超过需要解锁的广告次数就改为需要的广告次数
			if(m_ADTimes > m_maxADTimes)
			{
				m_ADTimes = m_maxADTimes;
			}
			SetDataDirty();
		}

		public void AddADTimes(int count)
		{
			// count is added as given, so a negative count consumes ads; at zero or below the
			// floor unlocks, which also zeroes both counters.
			m_ADTimes += count;
			if (m_ADTimes <= 0)
			{
				UnlockLevel();
				DataAnalysisMgr.S.CustomEvent("Land" + m_ItemID + "_UnlockByAD", null);
			}
            EventSystem.S.Send(EventID.OnPlayerLevelUp);
            SetDataDirty();
		}

		public void AddWorkers()
		{
			m_Worker++;
			SetDataDirty();
		}

		//展示用计算收益方法
		public BigInteger GetShowProfit()
		{
			m_ResProfitBig = new BigInteger (m_ProfitPrice);
            m_ResProfitBig = m_ResProfitBig * GetRebornRate();
			return m_ResProfitBig;
		}

		/// <summary>
		/// Multiplier 50 to the power of (reborn count - 1 - item / 4), never below 1. Example:
		/// item 5 is group 1, so reborn count 3 gives 50; on count 1 Math.Pow gives 0.02, cast to
		/// 0, raised to 1.
		/// </summary>
		long GetRebornRate()
		{
			int room = m_ItemID / 4;
			long rate = (long)Math.Pow(50, DataClassHandler<PlayerInfo>.data.m_ReBornCount - 1 - room);
			if (rate < 1)
			{
				rate = 1;
			}

            return rate;
		}

		public BigInteger GetProfitNext()
		{
			TDGrassArea grassData;
			// Row m_ItemLevel is the next level's row because rows are level minus one; at the cap
			// the last row is used.
			if (m_ItemLevel < TDGrassAreaTable.count)
			{
				grassData = TDGrassAreaTable.GetFromWholeDataBy2Index(m_ItemID, m_ItemLevel);
			}
			else
			{
				grassData = TDGrassAreaTable.GetFromWholeDataBy2Index(m_ItemID, TDGrassAreaTable.count-1);
			}
			BigInteger tempprofit = new BigInteger(grassData.profit);
			tempprofit *=  GetRebornRate();

            return tempprofit;
		}


		//厨师的加成
		public void EquipChef(int Index,int Star )
		{
			// Index 0 or 1 picks the chef slot; other indexes change nothing. A Star of 0 or below
			// counts as no chef in the price methods.
			if(Index==0)
			{
				Chef1=Star;
			}
			if(Index==1)
			{
				Chef2=Star;
			}
			SetDataDirty();
		}

		//获取单个顾客需要花销
		public BigInteger GetEachGuestSpend()
		{
			BigInteger tempeachguest = new BigInteger(m_FoodPrice);
			// The multiplier starts at 1 and each chef adds its bonus from row Star - 1, truncated
			// to whole percent: bonus 0.25 gives 125, so a food price of 400 becomes 500, then
			// times the reborn multiplier.
			float temp = 1;
			if(Chef1>0)
			{
				temp += TDChefTable.GetData(Chef1-1).additional;
			}
			if(Chef2>0)
			{
				temp+=TDChefTable.GetData(Chef2-1).additional;
			}
		
			tempeachguest = tempeachguest * (int)(temp*100) / 100;
			tempeachguest *= GetRebornRate();
			return tempeachguest;
		}
		//获取该层花销
		public BigInteger GetAllPrice()
		{
			BigInteger tempAll = new BigInteger(0);
			// Food price with its upgrade bonus plus the chef share, both from the same base, then
			// times the reborn multiplier.
			tempAll = GetFoodPrice()+GetMorePrice();
			tempAll *= GetRebornRate();
			return tempAll;
		}
		//获取升级从食物属性
		public BigInteger GetFoodPrice()
		{
			BigInteger tempeachguest = new BigInteger(m_FoodPrice);
			// Adds UpgradeFoodAdd percent of the base: price 1000 at FoodLevel 150 gets 300
			// percent, giving 4000.
			tempeachguest +=  tempeachguest * UpgradeFoodAdd()  / 100;
			return tempeachguest;
		}
		//获取厨师的花销
		public BigInteger GetMorePrice()
		{
			BigInteger tempeachguest = new BigInteger(m_FoodPrice);
			float temp = 0;
			if(Chef1>0)
			{
				temp += TDChefTable.GetData(Chef1-1).additional;
			}
			if(Chef2>0)
			{
				temp+=TDChefTable.GetData(Chef2-1).additional;
			}
			// Only the chef share: bonus 0.25 on price 400 gives 400 * 25 / 100 = 100.
			tempeachguest = tempeachguest * (int)(temp*100) / 100;
			return tempeachguest;

		}
		//增加食物价格，返回需要追加的价格
		public BigInteger UpgradeFoodAdd()
		{
			// Percent bonus: 2 per food level up to 200, then 1 per level beyond, e.g. level 150
			// gives 300 and level 250 gives 400 + 50 = 450.
			int needadd = 0;
			if(FoodLevel<=200)
			{
				needadd = FoodLevel*2;
			}
			else if(FoodLevel>200)
			{
				needadd = 400;
				needadd += FoodLevel-200;
			}
			return new BigInteger(needadd);
		}
		//获取厨师1加成百分比
		public int GetChef1Percent()
		{
			float temp1 = 0;
			if(Chef1>0)
			{
				temp1 += TDChefTable.GetData(Chef1-1).additional;
			}
			// Bonus as a truncated whole percent, e.g. 0.25 gives 25, or 0 with no chef.
			return (int)(temp1 *100);
		}
		//获取厨师2加成百分比
		public int GetChef2Percent()
		{
			float temp2=0;
			if(Chef2>0)
			{
				temp2+=TDChefTable.GetData(Chef2-1).additional;
			}
			return (int)(temp2*100);
		}

		public void StartStudyTime(int time)
		{
			m_FoodStudyTime = time;
			
			EventSystem.S.Send(EventID.OnFoodStudyRefresh);

			// Counts down one per tick until the time reaches zero, then cancels itself through
			// the stored handle.
			m_FoodStudyTimeIndex= TMonoSingleton<Timer>.S.Post2Really (x=>{
				m_FoodStudyTime-=1;
			
				EventSystem.S.Send(EventID.OnFoodStudyRefresh);
				if(m_FoodStudyTime<=0)
				{
					TMonoSingleton<Timer>.S.Cancel(m_FoodStudyTimeIndex);
				}
				SetDataDirty();
			},1,-1);

		}

		void CheckOfflineTime()
		{
			// Runs from Init: remaining study time loses the offline span; if some is left the
			// countdown restarts, e.g. 300 left after 120 offline restarts at 180, otherwise
			// m_FoodStudy rises by 0.1.
			if (m_FoodStudyTime <= 0)
				return;
			m_FoodStudyTime = m_FoodStudyTime - DataClassHandler<PlayerInfo>.data.m_OfflineTime;
			if (m_FoodStudyTime > 0)
			{
				StartStudyTime(m_FoodStudyTime);
			}
			else
			{
				m_FoodStudy += 0.1f;
			}
		}

		public void SaveFoodLabTime(double time)
		{
			// The start time and duration saved here are what FoodUpgradeTimeCD measures against.
			recordTime = System.DateTime.Now;
			UpgradeTime = time;
			SetDataDirty();
		}

		public double FoodUpgradeTimeCD()
		{
			// While a saved duration exists it returns the seconds left, clearing it to 0 once
			// elapsed.
			if (UpgradeTime != 0)
			{
				TimeSpan pastTime = Ixberex.TimeHelper.GetPastTime(recordTime);

				if (pastTime.TotalSeconds >= UpgradeTime)
				{
					UpgradeTime = 0;
					return 0;
				}
				return UpgradeTime - pastTime.TotalSeconds;
			}

			// With no saved duration it returns the base time for the current FoodLevel: 15 per
			// level up to 10 (level 4 gives 60), then 150 grown 2% per level up to 100 (level 12
			// gives about 156.06), then 5% per level beyond.
			if (FoodLevel <= 10)
			{
				return FoodLevel * 15;
			}
			else if (FoodLevel > 10 && FoodLevel <= 100)
			{
				double totaltime = 150;
				for (int i = 10; i < FoodLevel; i++)
				{
					totaltime *= 1.02;
				}
				return totaltime;
			}
			else if (FoodLevel > 100)
			{
				double totaltime = 150;

				for (int i = 10; i < 100; i++)
				{
					totaltime *= 1.02;
				}
				for (int i = 100; i < FoodLevel; i++)
				{
					totaltime *= 1.05;
				}
				return totaltime;
			}
			return 0;
		}
	}
}
