/*
 * Holds the player's saved progress: gold, diamonds, experience and level, unlocked areas, guest
 * and park levels, and a timed boost that multiplies cashier, food and guest output. Gold lives in
 * a BigInteger that is mirrored into m_GoldCountStr, and GetGoldCount rebuilds it from that
 * string. InitWithEmptyData fills defaults for a fresh save, and OnDataLoadFinish runs after
 * loading to measure offline time, rebuild gold and start a recurring leave-time stamp. Mutators
 * call SetDataDirty so the recorder shared through PlayerInfoMgr picks up the change, and events
 * announce each change to listeners.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// 玩家数据
	/// </summary>
	public class PlayerInfo : IDataClass 
	{
		#region 数值

		public int m_GuestLevel = 1;
		public int m_maxLevel = 100;
		/// <summary>
		/// Time left on the boost, compared against m_OfflineTime; ResetRate sets it to -1, which
		/// AddRateTime reads as a fresh start.
		/// </summary>
		public int m_RateTime;
		/// <summary>
		/// Handle of the running boost countdown, cancelled before AddRateTime posts a new one.
		/// </summary>
		public int m_RateTimeIndex;
		/// <summary>
		/// Boost tier from 0 to 3, chosen in AddRateTime.
		/// </summary>
		public int m_RateLevel;
		public int m_GuestRateTime;
		public int m_GuestRateTimeIndex;
		public double m_CashierRate = 1;
		public double m_FoodRate = 1;
		public double m_GuestRate = 1;
		public double m_ChefBuyRate = 1;
		public int m_PlayerTotalMinutes;
		public bool m_IsLongClickGuide;

		public bool m_IsRemovedAd;
		public bool m_IsReborn;							//是否重置
		public int m_ReBornCount;							//重生次数
		public int m_OpenTimes;
		public string m_GoldCountStr;							//金币的数量
		public string m_LeaveTime;			//离开游戏的时间
		public int m_OfflineTime;							//离线时间
		public int m_ADCount;
		public EInt m_DiamondCount;							//钻石的数量
		public double m_Exp;								//经验
		/// <summary>
		/// Experience needed for the current level; GetExpProgress divides m_Exp by it and AddLevel
		/// recomputes it.
		/// </summary>
		public double denomiter;							//分母
		public int m_Level;								//等级
		public int m_UnLockMainLevel;						//解锁到的大关卡
		public int m_unlockMapLevel;						//解锁的地图等级
		public BigInteger m_TruckTempCount;							//卡车的临时数量
		public int m_ParkLevel;							//停车场的等级
		public int m_RebornRate;
		public int m_ChefCount;

		public bool m_IsNewPlayer = true;						//是新手

		public List<UpgradeInfo> m_UpgradeInfoList = null;		//楼层升级情况的编号的总表
		public List<CashierInfo> m_CashierInfoList = null;		//收银员升级情况的编号总表（位置，数量，等级即可）

		public ChefInfo m_ChefInfo = null;											//厨子界面的信息
		public GuideInfo m_GuideInfo = null;

		/// <summary>
		/// Working gold value; m_GoldCountStr is its persisted decimal copy and must be updated
		/// whenever this changes.
		/// </summary>
		private BigInteger m_GoldCount;
		#endregion

		#region PlayerInfo 初始化和接口

		public PlayerInfo()
		{
			// Registers with the shared recorder so SetDataDirty calls are recorded in
			// PlayerInfoMgr's recorder.
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}
		public override void InitWithEmptyData ()
		{
			// The helper tables are built first because the upgrade and cashier lists below are
			// taken from them.
			UpgradeInfoHelper.S.InitAsTable();
			CashierInfoHelper.S.InitAsTable();

			//新手指引信息
			if (m_GuideInfo == null)
			{
				m_GuideInfo = new GuideInfo();
			}

			//升级信息
			if (m_UpgradeInfoList == null)
			{
				m_UpgradeInfoList = new List<UpgradeInfo>();
				m_UpgradeInfoList = UpgradeInfoHelper.S.GetUpgradeInfoList();
			}

			//收银员信息
			if (m_CashierInfoList == null)
			{
				m_CashierInfoList = CashierInfoHelper.S.GetCashierInfoList();
			}
			if (m_ChefInfo == null)
			{
				m_ChefInfo = new ChefInfo();
				m_ChefInfo.InitMyInfo();
			}
			// These defaults overwrite any existing values, while the lists, guide and chef
			// objects above are only created when missing.
			m_DiamondCount = 0;
			m_Exp = 0;
			m_UnLockMainLevel = 1;
			m_ParkLevel = 1;
			m_maxLevel = 100;
			m_ReBornCount = 1;
			m_Level = 1;
			m_OfflineTime = 0;
			m_GuideInfo.Init();
			m_RebornRate = 1;
			m_ChefCount = 0;
			m_RateTime = 0;
			m_CashierRate = 1;
			m_FoodRate = 1;
			m_GuestRate = 1;
			m_GuestLevel = 1;
			m_IsLongClickGuide = false;
			m_ChefBuyRate = 1;

			//没有时间则获取当前时间戳
			if(string.IsNullOrEmpty(m_LeaveTime))
				m_LeaveTime = Ixberex.Helper.GetCurrentTimeSecond().ToString();
			
			//没有金钱数量则赋予初始值
			if(string.IsNullOrEmpty(m_GoldCountStr))
				m_GoldCountStr = "30";

			// Level 1 uses the first level row's exp as its requirement, matching the m_Level - 1
			// row indexing in AddLevel.
			denomiter = double.Parse(TDLevelTable.GetData(0).exp);
		} 
		public override void OnDataLoadFinish ()
		{
			// Runs first so that m_OfflineTime holds the span since the saved leave stamp, and the
			// stamp is renewed, before anything else in this method.
			CheckLeaveTime();
			UpgradeInfoHelper.S.CheckNewAreaUpdate();
			CashierInfoHelper.S.CheckNewAreaUpdate();
			m_maxLevel = 100;
			Debug.Log("加载完毕");
			TDGrassAreaTable.LoadAllGrassData();
			// m_ChefInfo must already exist here; InitWithEmptyData creates it.
			m_ChefInfo.OnMyDataLoadFinish();
			
			//和表格有关的还原
			if(m_GuideInfo == null)
			{
				m_GuideInfo = new GuideInfo();
				m_GuideInfo.Init();
			}
			m_GuideInfo.OnLoadFinish();

			// Repeats without end (count -1) at an interval of 60, so the saved leave stamp never
			// lags the current time by much more than one interval.
			TMonoSingleton<Timer>.S.Post2Really(x => 
				{ResetLeaveTime();},60f, -1);//离开时间重置计时器

			//原生的金钱类型不吃大数据类型，所以用一个string代替它
			m_GoldCount = new BigInteger(m_GoldCountStr);
			// Counts how many times saved data has finished loading.
			m_OpenTimes++;
		}

		#endregion

		#region set和get方法
		public List<UpgradeInfo> GetUpgradeInfos()
		{
			return m_UpgradeInfoList;
		}
		public List<CashierInfo> GetCashierInfos()
		{
			return m_CashierInfoList;
		}
		public GuideInfo guideinfo { get { return m_GuideInfo; } }
		//长按是否引导给玩家
		public void SetLongClickGuideEnd()
		{
			m_IsLongClickGuide = true;
			SetDataDirty();
		}

		//去广告后就不再弹出广告界面
		public void RemoveAD()
		{
			m_IsRemovedAd = true;
			SetDataDirty();
		}

		//关于用户是否是新玩家
		public bool GetIsNewPlayer()
		{
			return m_IsNewPlayer;
		}
		public void SetPlayerState()
		{
			m_IsNewPlayer = false;
			SetDataDirty();
		}

		/// <summary>
		/// Adds levels, recomputes the exp requirement, pays a gold reward and clears exp. Below
		/// level 20 the requirement is the exp of row m_Level - 1; from 20 on it is current earn
		/// profit times that row's sec over 60, using the last row past the table end. Example:
		/// earn profit 600 and sec 30 give 600 * 30 / 60 = 300.
		/// </summary>
		public void AddLevel(int level, float power = 1)
		{
			m_Level += level;

			//计算经验继续计算的的分母值
			if (m_Level < 20)
			{
				denomiter = double.Parse(TDLevelTable.GetData(m_Level - 1).exp);
			}
			else if (m_Level < TDLevelTable.count)
			{
				denomiter = double.Parse((UpgradeInfoHelper.S.GetEarnProfit() * (BigInteger)TDLevelTable.GetData(m_Level - 1).sec / 60).ToString());
			}
			else
			{
				denomiter = double.Parse((UpgradeInfoHelper.S.GetEarnProfit() * (BigInteger)TDLevelTable.GetData(TDLevelTable.count - 1).sec / 60).ToString());
			}

			DataAnalysisMgr.S.CustomEvent("MainLevel", m_Level.ToString());
			// Rows are zero-based, so level n reads row n - 1; levels past the table reuse the
			// last row.
			TDLevel level_data;
			if (m_Level < TDLevelTable.count)
			{
				level_data = TDLevelTable.GetData(m_Level - 1);
			}
			else
			{
				level_data = TDLevelTable.GetData(TDLevelTable.count - 1);
			}

			// Exp is cleared so the new level starts at zero progress.
			m_Exp = 0;

			if (m_Level < 20)
			{
				// power becomes a whole percent: 1.5 gives 150, so a levelBonus of 200 pays 200 *
				// 150 / 100 = 300. Passing IsADEarn true keeps this reward from counting as exp.
				AddGoldCount(new BigInteger(level_data.levelBonus) *new BigInteger((int)(power*100)) / 100,true,true);
			}
			else
			{
				AddGoldCount(UpgradeInfoHelper.S.GetEarnProfit() * new BigInteger((int)(power * 100)) / 100,true,true);
			}
			Debug.Log("增加金钱倍率为"+power+"增加金钱的钱为"+ StringHelper.FormatBigMoney(UpgradeInfoHelper.S.GetEarnProfit()));
			EventSystem.S.Send(EventID.OnPlayerLevelUp);
			EventSystem.S.Send(EventID.OnUpgradeRefresh);
			EventSystem.S.Send(EventID.OnExpAddrefresh, GetExpProgress());
			SetDataDirty();
		}

		/// <summary>
		/// Adds count (a negative count spends), floors the total at zero and refreshes the
		/// persisted string. Only positive, non-ad gains also become exp, converted to a double
		/// through the decimal string.
		/// </summary>
		public void AddGoldCount(BigInteger count, bool IsRefreshAnime = false, bool IsADEarn = false)
		{
			m_GoldCount += count;

			if (m_GoldCount < 0)
			{
				m_GoldCount = 0;
			}

			m_GoldCountStr = m_GoldCount.ToString();

			if (IsRefreshAnime)
			{
				// The animation flag travels with the event and a coin sound plays.
				EventSystem.S.Send(EventID.OnMoneyRefresh, IsRefreshAnime);
				SoundControl.S.PlayGoldAddSound();
			}
			else
			{
				EventSystem.S.Send(EventID.OnMoneyRefresh);
			}

			EventSystem.S.Send(EventID.OnRefreshCashierLevelUpButton);
			EventSystem.S.Send(EventID.OnRefreshBandPanelSpawnManLevel);
			EventSystem.S.Send(EventID.OnRefreshBandLevelUpButton);

			//非广告收入的金钱同时计入经验
			if (!IsADEarn && count > 0)
			{
				AddExp(double.Parse(count.ToString()));
			}
			SetDataDirty();
		}

		public BigInteger GetGoldCount()
		{
			// Rebuilds from the string on every call, so the string is the value that counts.
			m_GoldCount = new BigInteger(m_GoldCountStr);
			return m_GoldCount;
		}

		/// <summary>
		/// Restarts a run: gold, exp, guest level and unlocked area reset. Cashiers 0 to 5 are
		/// reborn and only index 0 stays unlocked, so the list must hold at least six entries.
		/// Every floor is reset, then AddLevel(0) recomputes the exp requirement for the unchanged
		/// level, sends the level events and pays that level's reward before the reborn counter
		/// rises.
		/// </summary>
		public void Reborn()
		{
			m_UnLockMainLevel = 1;
			m_GoldCountStr = "0";
			m_GoldCount = 0;
			m_GuestLevel = 1;
			m_Exp = 0;
			EventSystem.S.Send(EventID.OnExpAddrefresh, GetExpProgress());
			for (int i = 0; i < 6; i ++)
			{
				if (i != 0)
				{
					m_CashierInfoList[i].m_isUnlock = false;
				}
				m_CashierInfoList[i].RebornCashier();
			}
			for (int i = 0; i < UpgradeInfoHelper.S.GetUpgradeInfoList().Count; i++)
			{//重置所有楼层
				UpgradeInfoHelper.S.GetUpgradeInfoList()[i].Reset();
			}
			AddLevel(0);
			m_ReBornCount++;
		}

		//卡车

		public BigInteger GetTruckCount()
		{
			return m_TruckTempCount;
		}
		#endregion

		#region 钻石
		/// <summary>
		/// EInt is added to and compared as a number here; the result is floored at zero.
		/// </summary>
		public void AddDiamondCount(int Diamond)
		{
			m_DiamondCount = m_DiamondCount + Diamond;

			if (m_DiamondCount <= 0)
			{
				m_DiamondCount = 0;
			}
			SetDataDirty();
		}

		public int GetDiamondCount()
		{
			return m_DiamondCount;
		}

		#endregion

		#region 经验值
		/// <summary>
		/// Only accumulates exp and reports progress; m_Level is not changed here.
		/// </summary>
		public void AddExp(double exp)
		{
			m_Exp += exp;
			EventSystem.S.Send(EventID.OnExpAddrefresh, GetExpProgress());
			SetDataDirty();
		}

		public double GetExp()
		{
			return m_Exp;
		}
		public int GetPlayerTotalMinutes()
		{
			return m_PlayerTotalMinutes;
		}

		/// <summary>
		/// Fraction of the current requirement, e.g. 150 exp of 300 gives 0.5.
		/// </summary>
		public float GetExpProgress()
		{
			return (float)(m_Exp / denomiter);
		}

		#endregion

		#region 关卡解锁

		//获取大关卡id并更新自身数据
		public void ADDMianLevel()
		{
			// Advances the unlocked area and unlocks the list entry at the new count minus one, so
			// moving from 1 to 2 unlocks entry 1. Past the item table's count it clamps and
			// returns with no unlock, event or dirty mark.
			m_UnLockMainLevel += 1;

			if (m_UnLockMainLevel > TDUpgradeItemTable.count)
			{
				m_UnLockMainLevel = TDUpgradeItemTable.count;
				return;
			}

			m_UpgradeInfoList[m_UnLockMainLevel - 1].UnlockLevel();

            EventSystem.S.Send(EventID.OnLevelUp);
            LevelControl.S.UnlockNewRestaurant();

			SetDataDirty();
		}

		//获取当前的钻石的等级再解锁
		public void UnlcokLevelById(int index)
		{
			// Unlocks the entry at index and advances the counter, but unlike ADDMianLevel sends
			// no events and does not compare against the table count.
			m_UpgradeInfoList[index].UnlockLevel();
			m_UnLockMainLevel += 1;

			SetDataDirty();
		}
		//读取大关卡id
		public int GetUnlockMainLevel()
		{
			return m_UnLockMainLevel;
		}
		#endregion

		#region 打理店铺时间处理
		/// <summary>
		/// Offline time is now minus the saved stamp, e.g. 1600 - 1000 = 600, cast to int;
		/// m_LeaveTime must parse as a long. The stamp is then reset to now so the same span is not
		/// counted twice.
		/// </summary>
		public long CheckLeaveTime()
		{
			long now = Ixberex.Helper.GetCurrentTimeSecond();
			long time = now - long.Parse(m_LeaveTime);
			m_OfflineTime = (int)time;
			SetDataDirty();
			ResetLeaveTime();
			return time;
		}

		public void ResetLeaveTime()
		{
			m_LeaveTime = Ixberex.Helper.GetCurrentTimeSecond().ToString();
			SetDataDirty();
		}
		#endregion

		#region 停车场
		public void AddParkLevel(int level)
		{
			m_ParkLevel += level;
			SetDataDirty();
		}
		#endregion

		#region 客人
		public void AddGuestLevel(int level)
		{
			m_GuestLevel += level;
			// Reports every hundredth guest level tagged with the reborn count, e.g. R2_300.
			if(m_GuestLevel%100==0)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Guest", "R"+DataClassHandler<PlayerInfo>.data.m_ReBornCount+"_"+m_GuestLevel.ToString());
			}
			// Fires when the guest level is exactly 80 in the first run within 90 played minutes.
			if(m_PlayerTotalMinutes<=90&&m_GuestLevel==80&&m_ReBornCount==1)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PRO_Guest_R1_80", null);
			}
			SetDataDirty();
		}
		#endregion

		#region 倍率

		/// <summary>
		/// 当前会有三种倍率  1、收银员生产金币   2、菜生产金币   3、顾客数量
		/// </summary>
		/// <param name="rate"></param>
		public void ChangeCashierRate(float rate = 1)
		{
			// The float rate is stored as a double; calling with no argument restores 1.
			m_CashierRate = rate;
			SetDataDirty();
		}

		public void ChangeGuestRate(float rate = 1)
		{
			m_GuestRate = rate;
			SetDataDirty();
		}

		public void ChangeFoodRate(float rate = 1)
		{
			m_FoodRate = rate;
			SetDataDirty();
		}



		/// <summary>
		/// 关闭闪电
		/// </summary>
		public void ResetRate()
		{
			ChangeCashierRate();
			ChangeFoodRate();
			ChangeGuestRate();
			// m_RateTime -1 marks the boost as off; AddRateTime treats any negative value as a
			// fresh start and clears the tier.
			m_RateLevel = 0;
			m_RateTime = -1;
			EventSystem.S.Send(EventID.OnRateStateRefresh);
			SetDataDirty();
		}

		/// <summary>
		/// 检查倍率的时间是否满足离线计算
		/// </summary>
		public void CheckRateTime()
		{
			// Used after an offline span: if the absence covered the remaining boost it ends,
			// otherwise the absence is subtracted, e.g. 500 left and 200 offline leave 300 and
			// restart the countdown.
			if (m_OfflineTime >= m_RateTime)
			{
				ResetRate();
			}
			else
			{
				AddRateTime(-m_OfflineTime);
			}
		}


		public void AddRateTime(int time, bool IsAddLevel = false)
		{
			//重开游戏或者重生，要刷新数值
			if (m_RateTime < 0)
			{
				m_RateTime = 0;
				m_RateLevel = 0;
			}

			// The tier rises only when IsAddLevel is set; time is added either way and may be
			// negative, as CheckRateTime passes.
			if (IsAddLevel)
			{
				m_RateLevel++;
			}
			m_RateTime += time;
			// Time caps at 21600 and the tier at 3.
			if (m_RateTime > 21600)
			{
				m_RateTime = 21600;
			}
			if (m_RateLevel > 3)
			{
				m_RateLevel = 3;
			}

			// Tier 1 doubles cashier output, tier 2 also raises food to 1.5, tier 3 also doubles
			// guests and restarts spawning; tier 0 leaves the rates as they are.
			switch (m_RateLevel)
			{
				case 1:
					ChangeCashierRate(2);
					ChangeFoodRate(1); 
					ChangeGuestRate(1);
					break;
				case 2:
					ChangeCashierRate(2);
					ChangeFoodRate(1.5f); 
					ChangeGuestRate(1);
					break;
				case 3:
					ChangeCashierRate(2);
					ChangeFoodRate(1.5f); 
					ChangeGuestRate(2);
					TMonoSingleton<ManController>.S.RunSpawnMan();
					break;
				default:
					break;
			}
			EventSystem.S.Send(EventID.OnRateTimeRefresh);
			EventSystem.S.Send(EventID.OnRateStateRefresh);
			// Only one countdown runs: the previous timer is cancelled before a new one is posted
			// and its handle stored.
			if (m_RateTimeIndex != -1)
			{
				TMonoSingleton<Timer>.S.Cancel(m_RateTimeIndex);
			}
			// Ticks at an interval of 1 until cancelled; each tick removes one unit and marks
			// dirty, and at zero the boost resets to rate 1 and spawning restarts.
			m_RateTimeIndex = TMonoSingleton<Timer>.S.Post2Really(x =>
			{
				m_RateTime--;
				EventSystem.S.Send(EventID.OnRateTimeRefresh);
				SetDataDirty();
				if (m_RateTime <= 0)
				{
					TMonoSingleton<Timer>.S.Cancel(m_RateTimeIndex);
					ResetRate();
					TMonoSingleton<ManController>.S.RunSpawnMan();
					SetDataDirty();
					EventSystem.S.Send(EventID.OnRateTimeRefresh);
					EventSystem.S.Send(EventID.OnRateStateRefresh);
				}
			}, 1, -1);
			SetDataDirty();
		}
		#endregion
	}
}
