/*
 * Drives one pooled customer that walks with the A* AIPath mover and is steered by a finite state
 * machine. Init builds the state table, moves the destination transform under a shared root and
 * starts in GoRoadEnterState. Update then advances the mover and the machine each frame. The
 * states call back into this class to move the target, take a table, eat and pay at a cashier. The
 * price is stored in StartEat and handed over in Paying. RecycleMan tears this down and returns
 * the object to its pool, so Init must run again on each reuse.
 */
using Pathfinding;
using Ixberex;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class Man : AIPath
    {
        private FSMState state;

        private FSMSystem fsm;

        private Transform m_TargetTransformPosition;

        private string poolName;

        private bool m_isArrive;

        private Place place;

        private EatState eatState;

        private PayingState payingState;

        private PaySequenceState paySequenceState;

        private Cashier cashier;

        /// <summary>
        /// Price owed for the meal. StartEat sets it from the restaurant's upgrade info, and Paying
        /// passes it to the cashier.
        /// </summary>
        private BigInteger m_PayPrice = 0;
        private DOTweenAnimation dotweenAnimtion;

        /// <summary>
        /// Id of the pending timer that restores normal speed after a click boost; -1 means none is
        /// pending.
        /// </summary>
        private int m_AccelerateTimerId = -1;
        private Tweener m_AccelerateTweener;

        /// <summary>
        /// Index of the restaurant being visited, which StartEat uses to look up eating time and
        /// price. Init and RecycleMan set it to -1.
        /// </summary>
        public int currentRestaurantIndex;

        public void Init()
        {
            // Transitions run from the road entrance to each restaurant entrance and then to the
            // seat check. A full check loops back to the next entrance. A free seat leads to
            // eating, the pay queue, paying and leaving, and the queue can also end in
            // RunAwayState. NoEatAwayState, PayAwayState and RunAwayState get no outgoing
            // transitions here.
            fsm = new FSMSystem();

            state = new GoRoadEnterState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.GoEachRestaurantEnterState);
            fsm.AddState(state);

            state = new GoEachRestaurantEnterState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.SeeIsSeatFullState);
            state.AddTransition(Transition.NoEatAway, StateID.NoEatAwayState);
            fsm.AddState(state);

            state = new SeeIsSeatFullState(fsm, this);
            state.AddTransition(Transition.FullMen, StateID.GoEachRestaurantEnterState);
            state.AddTransition(Transition.NotFullMen, StateID.GoSeatState);
            state.AddTransition(Transition.NoEatAway, StateID.NoEatAwayState);
            fsm.AddState(state);

            state = new NoEatAwayState(fsm, this);
            fsm.AddState(state);

            state = new GoSeatState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.EatState);
            fsm.AddState(state);

            state = new EatState(fsm, this);
            state.AddTransition(Transition.EatOut, StateID.EatAwayState);
            fsm.AddState(state);

            state = new EatAwayState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.PaySequenceState);
            fsm.AddState(state);

            state = new PaySequenceState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.PayingState);
            state.AddTransition(Transition.Run, StateID.RunAwayState);
            fsm.AddState(state);

            state = new PayingState(fsm, this);
            state.AddTransition(Transition.Arrive, StateID.PayAwayState);
            fsm.AddState(state);

            state = new PayAwayState(fsm, this);
            fsm.AddState(state);

            state = new RunAwayState(fsm, this);
            fsm.AddState(state);

            // The destination transform is moved under the shared target root so it stays where it
            // is set while this man walks. RecycleMan puts it back under the man so it travels
            // with the pooled object.
            m_TargetTransformPosition = GetComponent<AIDestinationSetter>().target;
            dotweenAnimtion = GetComponentInChildren<DOTweenAnimation>();
            m_TargetTransformPosition.SetParent(TMonoSingleton<ManController>.S.GetManTarget());

            fsm.Start(StateID.GoRoadEnterState);

            m_PayPrice = 0;

            currentRestaurantIndex = -1;
            cashier = null;
            canMove = true;

            // A boost left from a previous use is cancelled, so its restore callback and tween
            // can't change this man's speed after reuse.
            if (m_AccelerateTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_AccelerateTimerId);
            }
            if(m_AccelerateTweener != null)
            {
                m_AccelerateTweener.Kill();
            }
            // Speed and animation duration go back to the same level defaults that Accelerate
            // restores after a boost.
            maxSpeed = TMonoSingleton<LevelControl>.S.InitManSpeed;
            dotweenAnimtion.duration = 0.5f;
        }

        protected override void Update()
        {
            base.Update();

            // fsm is null after RecycleMan, so an object that still updates skips the state
            // machine.
            if (fsm != null)
            {
                fsm.Update();
            }
        }

        public void RecycleMan()
        {
            fsm = null;
            state = null;
            currentRestaurantIndex = -1;
            m_isArrive = false;
            eatState = null;
            cashier = null;
            m_TargetTransformPosition.SetParent(this.transform);
            place = null;
            m_PayPrice = 0;
            if (m_AccelerateTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_AccelerateTimerId);
                m_AccelerateTimerId = -1;
            }
            if (m_AccelerateTweener != null)
            {
                m_AccelerateTweener.Kill();
            }
            dotweenAnimtion.duration = 0.5f;

            // A man with a pool name is stopped and returned to that pool. One never given a name
            // through SetPoolName is destroyed instead.
            if (poolName != null)
            {
                canMove = false;
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(poolName, this.gameObject);
                poolName = null;
            }
            else
            {
                GameObject.Destroy(this.gameObject);
            }
        }

        public void SetPoolName(string poolName)
        {
            this.poolName = poolName;
        }

        /// <summary>
        /// Clearing the arrive flag keeps GetIsArrive false until the mover reports reaching this
        /// new target.
        /// </summary>
        public void SetNewTargetPosition(Vector3 position)
        {
            m_TargetTransformPosition.position = position;
            m_isArrive = false;
        }

        /// <summary>
        /// Requires SetPlace first. Keeps the eat state so StartEat can start its timer, then marks
        /// the place occupied.
        /// </summary>
        public void SetIn(EatState eatstate)
        {
            this.eatState = eatstate;
            place.PersonIn(this);
        }

        public void SetPlace(Place place)
        {
            this.place = place;
        }

        /// <summary>
        /// Requires SetIn and a valid currentRestaurantIndex. That restaurant's eating time starts
        /// the eat timer, and its total price is stored for Paying.
        /// </summary>
        public void StartEat()
        {
            eatState.BeginEat((float)TSingleton<UpgradeInfoHelper>.S.GetInfoById(currentRestaurantIndex).m_EatingTime);
            m_PayPrice = TSingleton<UpgradeInfoHelper>.S.GetInfoById(currentRestaurantIndex).GetAllPrice();
        }

        /// <summary>
        /// Does nothing when no place was set; otherwise frees the table.
        /// </summary>
        public void EatEnd()
        {
            if(place == null)
            {
                return;
            }

            place.PersonLeave();
        }

        public void SetCashier(Cashier cashier)
        {
            this.cashier = cashier;
        }

        /// <summary>
        /// Requires SetCashier first. Hands the cashier this state and the price stored by
        /// StartEat.
        /// </summary>
        public void Paying(PayingState payingState)
        {
            this.payingState = payingState;
            cashier.ManGoPaying(payingState, m_PayPrice);
        }

        public void SetPaySequenceState(PaySequenceState paySequenceState)
        {
            this.paySequenceState = paySequenceState;
        }

        /// <summary>
        /// Requires SetCashier and SetPaySequenceState. Walks to the cashier's paying spot and
        /// tells the queue state that paying has begun.
        /// </summary>
        public void GoPaying()
        {
            SetNewTargetPosition(cashier.GetPayingPosition());
            paySequenceState.SetIsPaying();
        }

        public void FinishPaying()
        {
            payingState.PayOut();
        }

        /// <summary>
        /// True only when the mover has fired OnTargetReached since the last target change and the
        /// man is within 4 units. For example, at distance 3 with the flag still false after
        /// SetNewTargetPosition, it returns false.
        /// </summary>
        public bool GetIsArrive()
        {
            return GetIsActuallyReached() ? m_isArrive : false;
        }

        public bool GetIsActuallyReached()
        {
            if (Vector3.Distance(transform.position, m_TargetTransformPosition.position) <= 4f)
            {
                return true;
            }
            return false;
        }

        public override void OnTargetReached()
        {
            m_isArrive = true;
        }

        /// <summary>
        /// A click speeds the man up in walking states. SeeIsSeatFullState, EatState and
        /// PayingState ignore it.
        /// </summary>
        public void OnManBeClicked()
        {
            switch (fsm.CurrentState.State)
            {
                case StateID.GoRoadEnterState:
                    Accelerate();
                    break;
                case StateID.GoEachRestaurantEnterState:
                    Accelerate();
                    break;
                case StateID.SeeIsSeatFullState:
                    break;
                case StateID.GoSeatState:
                    Accelerate();
                    break;
                case StateID.EatState:
                    break;
                case StateID.EatAwayState:
                    Accelerate();
                    break;
                case StateID.NoEatAwayState:
                    Accelerate();
                    break;
                case StateID.PaySequenceState:
                    Accelerate();
                    break;
                case StateID.PayingState:
                    break;
                case StateID.PayAwayState:
                    Accelerate();
                    break;
                case StateID.RunAwayState:
                    Accelerate();
                    break;
                default:
                    break;
            }
        }

        public void SetAnimation(bool isPlay)
        {
            if (isPlay)
            {
                dotweenAnimtion.DOPlay();
            }
            else
            {
                dotweenAnimtion.DOPause();
            }
        }

        /// <summary>
        /// Restarts the boost. Any earlier restore timer and tween are dropped, maxSpeed tweens to
        /// 15 over 0.5 and the walk animation runs with duration 0.1. A timer posted with 4 and 1
        /// then tweens maxSpeed back to InitManSpeed over 1, resets the animation to 0.5 and clears
        /// the id. Each new click starts the whole sequence again.
        /// </summary>
        private void Accelerate()
        {
            if (m_AccelerateTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_AccelerateTimerId);
                m_AccelerateTimerId = -1;
            }
            if (m_AccelerateTweener != null)
            {
                m_AccelerateTweener.Kill();
            }

            m_AccelerateTweener = DOTween.To(() => maxSpeed, (x) => maxSpeed = x, 15, 0.5f);
            dotweenAnimtion.duration = 0.1f;
            m_AccelerateTimerId = TMonoSingleton<Timer>.S.Post2Scale((V) =>
            {
                if (m_AccelerateTweener != null)
                {
                    m_AccelerateTweener.Kill();
                }
                m_AccelerateTweener = DOTween.To(() => maxSpeed, (x) => maxSpeed = x, TMonoSingleton<LevelControl>.S.InitManSpeed, 1f);
                dotweenAnimtion.duration = 0.5f;
                m_AccelerateTimerId = -1;
            }, 4, 1);
        }
    }


}
