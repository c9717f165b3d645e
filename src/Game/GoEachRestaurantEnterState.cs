/*
 * Sends a man to the entry of a restaurant picked from the unlocked main levels, avoiding the one
 * he last visited when more than one is unlocked. It fires Arrive once he gets there. The chosen
 * index is stored on the man so later states can look up that restaurant.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoEachRestaurantEnterState: FSMState
    {
        Man man;
        int index ;
        int count;
        Place place;
        public GoEachRestaurantEnterState(FSMSystem fsm,Man man) : base(fsm) {
            stateID = StateID.GoEachRestaurantEnterState;
            this.man = man;
            index = -1;
            count =  0;
            place = null;
        }

        public override void Act() {
        }

        public override void Reason() {
            if(man.GetIsArrive()){
                fsm.PerformTransition(Transition.Arrive);
            }
        }

        public override void DoBeforeEntering() {
            // With one unlocked level the only choice is index 0. Otherwise the loop keeps
            // redrawing, discarding any draw equal to man.currentRestaurantIndex.
            if(DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() == 1){
                index = 0;
            }else{
                do{
                    index = RandomHelper.Range(0,DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel());
                }while(index == man.currentRestaurantIndex);
            }
            man.currentRestaurantIndex = index;
            
            man.SetNewTargetPosition(LevelControl.S.GetRestaurantByIndex(index).m_EnterPosition.position);
            man.SetAnimation(true);
        }

        public override void DoBeforeLeaving() {
             count = 0;
             place = null;
        }
    }
                   
}
