/*
 * Once the man has arrived, checks his current restaurant for an empty place. It fires NotFullMen
 * if one exists and FullMen otherwise.
 */
using SydaTia.Game;
using Ixberex;
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    public class SeeIsSeatFullState : FSMState
    {
        int m_ChooseCount;
        Man man;
        public SeeIsSeatFullState(FSMSystem fsm,Man man) : base(fsm) {
            m_ChooseCount = 0;
            this.man = man;
            stateID = StateID.SeeIsSeatFullState;
        }

        public override void Act() {
        }

        public override void Reason() {
            if(man.GetIsArrive()){
                if(!LevelControl.S.GetRestaurantByIndex(man.currentRestaurantIndex).GetPlaceController().IsHaveEmptyPlace()){
                    fsm.PerformTransition(Transition.FullMen);
                }else{
                    fsm.PerformTransition(Transition.NotFullMen);
                }
            }
        }

        public override void DoBeforeEntering() {
            // Nothing in this class resets m_ChooseCount, so the count carries across entries. The
            // first entry (count 1) proceeds normally, and every entry from the second on (count 2
            // or more) fires NoEatAway at once.
            m_ChooseCount += 1;
            if(m_ChooseCount >= 2){
                fsm.PerformTransition(Transition.NoEatAway);
                return;
            }
        }
        public override void DoBeforeLeaving() {
            
        }
    }
}
