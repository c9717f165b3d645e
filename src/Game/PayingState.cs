/*
 * Paying state: on entry it stops the walking animation and hands itself to man.Paying. Reason
 * never transitions, so the state is left only when PayOut fires Arrive.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class PayingState : FSMState
    {
        private Man man;
        public PayingState(FSMSystem fsm, Man man) : base(fsm)
        {
            stateID = StateID.PayingState;
            this.man = man;
        }

        public override void Act()
        {
        }

        public override void Reason()
        {
        }

        public override void DoBeforeEntering()
        {
            man.SetAnimation(false);
            man.Paying(this);
        }

        public void PayOut()
        {
            fsm.PerformTransition(Transition.Arrive);
        }

    }
}
