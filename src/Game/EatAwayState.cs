/*
 * State for a man who has finished eating. On entry it turns the walking animation on and sets a
 * random cashier entry point as his target. It fires Arrive once the man reports arrival.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EatAwayState: FSMState 
    {
        private Man man;
        public EatAwayState(FSMSystem fsm,Man man) : base(fsm) {
            stateID = StateID.EatAwayState;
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
            man.SetAnimation(true);
            man.SetNewTargetPosition(LevelControl.S.GetRandomCashierEnterPosition());
        }
    }
}
