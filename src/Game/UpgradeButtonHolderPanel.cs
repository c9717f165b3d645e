/*
 * Base panel for panels that hold UpgradeButtons; CashierPanel derives from it and passes itself
 * to each button. PlayParticle moves the shared effect to a world position and restarts it.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class UpgradeButtonHolderPanel : AbstractPanel
	{
		[SerializeField]
		private ParticleSystem m_ParticleSystem;

		/// <summary>
		/// Sets the world position, then forces local z to -30 while keeping local x and y. It then
		/// clears and replays every ParticleSystem in the hierarchy, including the root and
		/// inactive children, so each play starts fresh.
		/// </summary>
		public void PlayParticle(Vector3 pos)
		{
            m_ParticleSystem.transform.position = pos;
            Vector3 curPos = m_ParticleSystem.transform.localPosition;
            m_ParticleSystem.transform.localPosition = new Vector3(curPos.x, curPos.y, -30f);
            foreach (ParticleSystem p in m_ParticleSystem.GetComponentsInChildren<ParticleSystem>(true))
			{
				p.Clear();
				p.Play();
			}
        }

		public void Update()
		{
        }

	}
}
