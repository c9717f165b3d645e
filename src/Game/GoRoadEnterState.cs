/*
 * Walks a man toward a randomly chosen road entry point with the walking animation on. It raises
 * the Arrive transition as soon as the man reports that he has arrived.
 */
using SydaTia.Game;
using Ixberex;
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoRoadEnterState : FSMState
    {
        Man man;
        public GoRoadEnterState(FSMSystem fsm,Man man) : base(fsm) {
            stateID = StateID.GoRoadEnterState;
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
            man.SetNewTargetPosition(LevelControl.S.GetRandomEnterRoadPosition());
            man.SetAnimation(true);
        }
    }
}
