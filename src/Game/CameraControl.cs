/*
 * Singleton camera holder with a list of move points; its initialization only defers to the base
 * singleton.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class CameraControl : TMonoSingleton<CameraControl>{

        public List<Vector3> m_MovePoint;

        private Camera m_Camera;
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }
    }
}
