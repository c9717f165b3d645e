/*
 * Marker component that GameplayMgr finds in the scene or instantiates from a prefab.
 */
using SydaTia;
using Ixberex;
using UnityEngine;
using UnityEngine.Events;

namespace SydaTia
{
    namespace Game
    {
        public class GameplayRoot : MonoBehaviour
        {
            private bool m_IsGame = false;
        }
    }
}
