/*
 * MonoBehaviour singleton exposing an Init method with an empty body.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class FoodController : TMonoSingleton<FoodController>
    {
        public void Init()
        {

        }
    }
}
