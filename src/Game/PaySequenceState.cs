/*
 * Queue step before paying. It asks CashierController for a cashier that can take a queue, routes
 * the man to Run if that queue is full, and otherwise joins him to it. Reason fires Arrive only
 * when he has arrived and m_IsPaying is true.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class PaySequenceState:FSMState
    {
        private Cashier m_cashier;
        private Man man;
        private bool m_IsPaying;
        public PaySequenceState(FSMSystem fsm, Man man):base(fsm){
            stateID = StateID.PaySequenceState;
            m_cashier = null;
            m_IsPaying = false;
            this.man = man;
        }

        public override void Act()
        {
        }

        public override void Reason()
        {
            if(man.GetIsArrive() && m_IsPaying){
                fsm.PerformTransition(Transition.Arrive);
            }
        }

        public override void DoBeforeEntering()
        {            
            m_cashier = CashierController.S.GetCanSequenceCashier();
            man.SetAnimation(true);
            if(m_cashier.GetIsSequenceFull()){
                fsm.PerformTransition(Transition.Run);
            }else{
                man.SetCashier(m_cashier);
                // If someone is already paying, NewMenSequence returns the queue slot to walk to,
                // and m_IsPaying stays false until SetIsPaying is called. Otherwise the man is
                // still queued but walks straight to the paying position.
                if(m_cashier.GetIsManPaying()){
                    m_IsPaying = false;
                    man.SetPaySequenceState(this);
                    man.SetNewTargetPosition(m_cashier.NewMenSequence(man));
                }else{
                    m_IsPaying = true;
                    man.SetPaySequenceState(this);
                    m_cashier.NewMenSequence(man);
                    man.SetNewTargetPosition(m_cashier.GetPayingPosition());
                }
            }
        }

        public override void DoBeforeLeaving() {
            man = null;
        }

        public void SetIsPaying(){
            m_IsPaying = true;
        }
    }
}
