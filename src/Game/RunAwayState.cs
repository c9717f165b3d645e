/*
 * Sends the man to a random out-way point and recycles him once both GetIsArrive and
 * GetIsActuallyReached hold. m_NeedCheckArrive keeps Reason idle until DoBeforeEntering has set
 * the target.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class RunAwayState: FSMState 
    {
        private Man man;
        bool m_NeedCheckArrive;
        public RunAwayState(FSMSystem fsm, Man man) : base(fsm)
        {
            stateID = StateID.RunAwayState;
            this.man = man;
            m_NeedCheckArrive = false;
        }

        public override void Act()
        {
        }

        public override void Reason()
        {
            if(m_NeedCheckArrive && man.GetIsArrive() && man.GetIsActuallyReached()){
                man.RecycleMan();
                man = null;
            }
        }

        public override void DoBeforeEntering()
        {
            man.SetNewTargetPosition(LevelControl.S.GetRandomOutWayPosition());
            m_NeedCheckArrive = true;
            man.SetAnimation(true);
        }
    }
}
