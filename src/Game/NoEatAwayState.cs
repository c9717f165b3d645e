/*
 * Exit route for a man who leaves without eating. He walks first to the step-one exit point, then
 * to a random out-way point, and is recycled once that second target is actually reached.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class NoEatAwayState : FSMState
    {
        private Man man;
        private bool m_isStep2;
        private bool m_NeedCheckArrive;
        public NoEatAwayState(FSMSystem fsm,Man man) : base(fsm) {
            stateID = StateID.NoEatAwayState;
            this.man = man;
            m_isStep2 = false;
            m_NeedCheckArrive = false;
        }

        public override void Act() {
        }

        public override void Reason() {
            // m_NeedCheckArrive stays false until DoBeforeEntering has set the first target, so
            // Reason does nothing before entry. Both arrival checks must hold before either step
            // advances.
            if(m_NeedCheckArrive && man.GetIsArrive() && man.GetIsActuallyReached()){
                if(!m_isStep2){
                    m_isStep2 = true;
                    man.SetNewTargetPosition(LevelControl.S.GetRandomOutWayPosition());
                }else{
                    if(man.GetIsActuallyReached()){
                        man.RecycleMan();
                        man = null;
                        m_isStep2 = false;
                    }
                    
                }
            }
        }

        public override void DoBeforeEntering() {
            man.SetNewTargetPosition(LevelControl.S.GetOutStep1Position());
            m_NeedCheckArrive = true;
            man.SetAnimation(true);
        }
    }
}
