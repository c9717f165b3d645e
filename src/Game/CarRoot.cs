using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The VIP car on the "Carparent" pool. Its pathMove drives the path and opens the VIP bonus
    /// panel when tapped.
    /// </summary>
    public class CarRoot : MonoBehaviour
    {
        [SerializeField]
        private pathMove m_PathMove;

        public void Init()
        {
            m_PathMove.Init();
        }

        /// <summary>
        /// Hides the car and its path before the pool takes it back; Init shows them again.
        /// </summary>
        public void Recycle()
        {
            m_PathMove.Leave();
            m_PathMove.beenClicked();
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle("Carparent", gameObject);
        }
    }
}
