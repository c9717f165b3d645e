/*
 * Picks a random empty place in the restaurant the man is assigned to, binds him to it and walks
 * him to its chair. It fires Arrive on arrival.
 */
using SydaTia.Game;
using Ixberex;
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoSeatState : FSMState
    {
        private Place place;
        private Man man;
        public GoSeatState(FSMSystem fsm,Man man) : base(fsm) {
            stateID = StateID.GoSeatState;
            place = null;
            this.man = man;
        }

        public override void Act() {

        }

        public override void Reason() {
            if(man.GetIsArrive()){
                fsm.PerformTransition(Transition.Arrive);
            }
        }

        public override void DoBeforeEntering() {
           // The restaurant comes from man.currentRestaurantIndex, which
           // GoEachRestaurantEnterState sets. The returned place is used directly, so this step
           // expects an empty place to be available.
           place = LevelControl.S.GetRestaurantByIndex(man.currentRestaurantIndex).GetPlaceController().GetRandomEmptyPlace();
           man.SetPlace(place);
           man.SetNewTargetPosition(place.GetChairTrs().position);
           man.SetAnimation(true);
        }

        public override void DoBeforeLeaving() {
            place = null;
            man = null;
        }
    }
}
