/*
 * Eating state: on entry it stops the walking animation and passes itself to the man through
 * SetIn. BeginEat posts a one-shot timer whose callback ends the meal and fires EatOut.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EatState : FSMState
    {
        private Man man;
        private int m_eatTimerID = -1;
        public EatState(FSMSystem fsm, Man man) : base(fsm)
        {
            stateID = StateID.EatState;
            this.man = man;
        }

        public void BeginEat(float eatTime){
            // The -1 sentinel stops repeated BeginEat calls from posting a second timer while one
            // is pending, and the callback restores it.
            if(m_eatTimerID == -1)
                m_eatTimerID = Timer.S.Post2Scale((v) => {
                    m_eatTimerID = -1;
                    man.EatEnd();
                    fsm.PerformTransition(Transition.EatOut);
                }, eatTime, 1);
            
        }

        public override void Act()
        {
            
        }

        public override void Reason()
        {
        }

        public override void DoBeforeEntering()
        {
            man.SetIn(this);
            man.SetAnimation(false);
        }

        public override void DoBeforeLeaving(){
            man = null;
            m_eatTimerID = -1;
        }
    }
}
