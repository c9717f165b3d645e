/*
 * Saves the chef seats and the highest chef level reached. Each seat holds a star value, and -1
 * marks it empty. InitMyInfo creates twelve empty seats if there are none, then seats two 1-star
 * chefs. AddChefInfo always fills the first free seat. Setting Max logs an analytics event and
 * marks the data dirty. GetHighestLevel derives Max from the seats only while Max is still at its
 * starting value of 1.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 需要存档数据
    /// ---------副厨星级
    /// ----------max 当前最高解锁厨师          转生时不重置（根据当前最高厨师星级解锁一定数量的厨师）
    /// 
    /// </summary>
    public class ChefInfo : IDataClass
    {
        private List<int> m_ChefList = null;

        public List<int> ChefList
        {
            get { return m_ChefList; }
            set { m_ChefList = value; }
        }

        private int max = 1;

        /// <summary>
        /// 当前最高解锁厨师，用于厨师雇佣表厨师生成
        /// </summary>
        public int Max
        {
            get { return max; }
            set 
            {
                max = value;
                DataAnalysisMgr.S.CustomEvent("ChefLevel", value.ToString("00"));
                SetDataDirty();
            }
        }

        public ChefInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void InitMyInfo()
        {
            if (m_ChefList == null)
            {
                // Twelve seats, all empty.
                m_ChefList = new List<int>();
                for (int i = 0; i < 12; i++)
                {
                    m_ChefList.Add(-1);
                }
            }
            // Each call fills two more free seats with star 1. This happens even when the list
            // already existed.
            AddChefInfo(1);
            AddChefInfo(1);
        }

        public void SetChefInfo(List<int> list)
        {
            ChefList = list;
            SetDataDirty();
        }

        public void AddChefInfo(int star)
        {
            // Only the first empty seat is filled. With no -1 left, the star is not stored.
            for (int i = 0; i < ChefList.Count; i++)
            {
                if (ChefList[i] == -1)
                {
                    ChefList[i] = star;
                    break;
                }
            }
        }

        /// <summary>
        /// 获得当前最高厨师解锁等级
        /// </summary>
        /// <returns></returns>
        public int GetHighestLevel()
        {
            if(ChefList == null)
                return 0;

            // Seats [1, 3, -1, ...] raise Max to 3 through the setter, and later calls return 3
            // without scanning. With every seat empty, the highest found is -1 and Max stays 1.
            if (Max == 1)
            {
                int highestStar = -1;
                for (int i = 0; i < ChefList.Count; i++)
                {
                    if (ChefList[i] > highestStar)
                    {
                        highestStar = ChefList[i];
                    }
                }
                if (Max < highestStar)
                {
                    Max = highestStar;
                }
            }
            return Max;
        }

        public bool BEmptySeat()
        {
            // Returns true if at least one seat is still -1.
            for (int i = 0; i < ChefList.Count; i++)
            {
                if (ChefList[i] == -1)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnMyDataLoadFinish()
        {

        }
    }
}
