/*
 * Loads the first restaurant and keeps a list of restaurants in the order they were added, so a
 * restaurant's ID is its list position.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class RestaurantMgr : TMonoSingleton<RestaurantMgr>
    {
        private ResLoader m_Resloader;

        private List<EachRestaurant> m_RestaurantList;
        /// <summary>
        /// The list must exist before InitRestaurant or ADDRestaurantList add to it.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            m_RestaurantList = new List<EachRestaurant>();
        }
        public void InitRestaurant()
        {
            // Restaurant0 is instantiated, initialised with id 0 and added first, so it sits at
            // position 0.
            m_Resloader = ResLoader.Allocate("Restaurant0", null);
            var GameObj = UnityEngine.Object.Instantiate(m_Resloader.LoadSync("Restaurant0")) as GameObject;
            GameObj.GetComponent<EachRestaurant>().InitRestaurant(0);
            m_RestaurantList.Add(GameObj.GetComponent<EachRestaurant>());
        }
        public void ADDRestaurantList(EachRestaurant restaurant)
        {
            m_RestaurantList.Add(restaurant);
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException for an ID outside the list.
        /// </summary>
        public EachRestaurant GetRestaurantByID(int ID)
        {
            return m_RestaurantList[ID];
        }
    }
}
