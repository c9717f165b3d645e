using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Singleton whose Init does no work and which holds no state.
    /// </summary>
    public class ParkingLotController : TMonoSingleton<ParkingLotController>
    {
        public void Init()
        {

        }


    }
}
