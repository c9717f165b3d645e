/*
 * Caches every ISimulateControl on this object and its children at the first StartSimulate call,
 * then starts each one; children added later are never collected.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class SimulationMgr : TMonoSingleton<SimulationMgr> 
	{
		#region 成员属性
		
		private ISimulateControl[] m_SimulateControlList;
		#endregion

		public void StartSimulate()
		{
			if (m_SimulateControlList == null)
			{
				m_SimulateControlList = GetComponentsInChildren<ISimulateControl>();
			}
			for (int i = 0; i < m_SimulateControlList.Length; i++)
			{
				m_SimulateControlList[i].StartSimulate();
			}
		}
		
	}
}
