/*
 * Runs one restaurant in the scene. It sends dishes onto a looping conveyor path, speeds the
 * conveyor up when the screen is touched and then eases it back, swaps chef models to match
 * upgrade data, and keeps the level-up, profit and unlock UI in step with the player's gold.
 * InitRestaurant binds the component to an index, loads its UpgradeInfo and starts the dish
 * coroutine. OnEnable registers handlers so that money and upgrade events refresh the chefs, the
 * UI and the belt speed. Update forwards each frame to the dish and place controllers.
 * m_upgradeinfo is shared state, read by the chef, speed, touch and UI methods and reloaded on
 * every UI refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace SydaTia.Game
{
    public class EachRestaurant : MonoBehaviour
    {
        #region InitNeed
        [SerializeField] private int m_Index;
        /// <summary>
        /// Chef levels currently shown in the two chef slots. They start at 0, so the first
        /// OnChefChange spawns a model for any nonzero level in the upgrade data.
        /// </summary>
        private int[] m_ChefNumber = new int[2];
        [SerializeField]
        private DishesController m_DishesController;
        [SerializeField] 
        private PlaceController m_PlaceController;

        #endregion
        [SerializeField]
        private UnityEngine.UI.Text m_GuestNumber;
        [SerializeField]
        private Transform SendMealTrs;
        [SerializeField]
        private DG.Tweening.DOTweenPath m_Dopath;
        [SerializeField] 
        private Material m_BandMaterial;
        [SerializeField] 
        private Renderer m_BandRender;
        [SerializeField]
        private Transform[] m_ChefsTrs;
        /// <summary>
        /// Seconds between automatic dishes in SendDishLoop.
        /// </summary>
        private float m_SendDishTime = 2.5f;
        [SerializeField]
        private Transform[] m_NeedHideArea;
        [SerializeField] 
        private Transform m_FoodPos;
        /// <summary>
        /// Base conveyor speed, copied from the upgrade's circle speed by OnLevelUp. The touch
        /// slowdown always ramps back toward this value.
        /// </summary>
        private float m_BandSpeed = 1f;
        [SerializeField]
        private Transform m_Effect;
        /// <summary>
        /// True from StartTouchChanging until the last step of the slowdown in StopTouchChanging.
        /// While it is set, non-forced speed changes are ignored and new dishes start at speed 3.
        /// </summary>
        private bool m_IsTouchChanging;
        private bool m_isSendDish = true;
        /// <summary>
        /// Timer ids for the pending auto-stop and for the slowdown ramp, -1 before any timer is
        /// posted.
        /// </summary>
        private int m_TouchTime = -1;
        private int m_EndingTimeId = -1;



        [SerializeField]
        private UnityEngine.UI.Button m_LevelUpBtn;
        [SerializeField]
        private UnityEngine.UI.Text m_profitText;
        [SerializeField]
        private UnityEngine.UI.Text m_LevelupText;
        [SerializeField]
        private UnityEngine.UI.Text m_UnlockBtnMoneyText;
        [SerializeField]
        private UnityEngine.UI.Button m_UnlockBtn;
        [SerializeField]
        private UnityEngine.UI.Image m_upImage;
        [SerializeField]
        private UnityEngine.UI.Image m_LockImg;
        public Transform m_EnterPosition;
        public float m_Pos1;
        public float m_Pos2;
        private int m_Level;




        private bool IsInit;

        private int m_MaxGuest;
        private int m_GuestNow;
        private int m_DiningTableCount;
        private UpgradeInfo m_upgradeinfo;
        private List<Vector3> m_WayPoint;
        private Ixberex.BigInteger m_FoodPrice;
        private Ixberex.BigInteger m_unlockPrice;
        private Vector3[] m_PathWayPoints;
        private DG.Tweening.Tweener m_UpBtnTween;
        /// <summary>
        /// Hides the level-up, profit and unlock widgets first, then UpdateMyUI(0) chooses which of
        /// them to show for the current lock and gold state.
        /// </summary>
        void Start()
        {
            InitNeedHideArea();
            InitChefTrs();
            m_LevelUpBtn.gameObject.SetActive(false);
            m_profitText.gameObject.SetActive(false);
            m_UnlockBtn.gameObject.SetActive(false);
            UpdateMyUI(0);
        }


        private void InitChefTrs()
        {
            // Chef anchors assigned in the Inspector are kept. Only an empty array is filled by
            // path lookup, so both child paths must exist.
            if (m_ChefsTrs.Length > 0)
            {
                return;
            }
            m_ChefsTrs = new Transform[2];
            m_ChefsTrs[0] = transform.Find("Center/Chef1");
            m_ChefsTrs[1] = transform.Find("Center/Chef2");
        }

       /// <summary>
       /// Sets m_Index before the place and dish controllers are initialised for it. m_upgradeinfo
       /// is loaded first because OnChefChange, OnLevelUp and the UI refresh all read it.
       /// OnChefChange(0) spawns the chef models and OnLevelUp(0) copies the belt speed.
       /// </summary>
       public void InitRestaurant(int index)
        {
            m_Index = index;
            m_upgradeinfo = Ixberex.TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[m_Index];

            m_PlaceController.InitPlace(m_Index);
            m_DishesController.InitDishes(m_Index);
            InitNeedHideArea();
            InitChefTrs();
            OnChefChange(0);
            StartSendDishes();
            UpdateMyUI(0);
            OnLevelUp(0);
            IsInit = true;
        }
        private void OnEnable()
        {
            // The unlock price is read from the table for whatever m_Index holds when the
            // component is enabled.
            m_unlockPrice = new Ixberex.BigInteger(TDUpgradeItemTable.GetData(m_Index).unlockMoney);
            // Each Register here is paired with an UnRegister in OnDisable. OnUpgradeRefresh
            // drives both the UI refresh and the belt speed.
            Ixberex.TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnChefRefresh, OnChefChange);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnUpgradeRefresh, UpdateMyUI);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnUpgradeRefresh, OnLevelUp);
            // OnDisable removes every click listener, so re-enabling the component adds each
            // handler once again instead of stacking duplicates.
            m_LevelUpBtn = transform.Find("Canvas (1)/Levelup").GetComponent<UnityEngine.UI.Button>();
            m_UnlockBtn = transform.Find("Canvas (1)/Unlock").GetComponent<UnityEngine.UI.Button>();
            m_LevelUpBtn.onClick.AddListener(OnLevelUpBtnClick);
            m_UnlockBtn.onClick.AddListener(OnUnlockBtnClick);
        }
        private void OnDisable()
        {
            Ixberex.TSingleton<Ixberex.EventSystem>.S.UnRegister(EventID.OnChefRefresh, OnChefChange);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, UpdateMyUI);
            Ixberex.TSingleton<Ixberex.EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, OnLevelUp);
            m_LevelUpBtn.onClick.RemoveAllListeners();
            m_UnlockBtn.onClick.RemoveAllListeners();
        }
        private void InitNeedHideArea()
        {
            // The lookups below run only when no hide areas were assigned in the Inspector. The
            // same pass also fills the food anchor, the UI widgets and the speed effect.
            if (m_NeedHideArea.Length > 0)
            {
                return;
            }
            m_NeedHideArea = new Transform[5];
            m_NeedHideArea[0] = transform.Find("RestaurantTableMesh");
            m_NeedHideArea[1] = transform.Find("TableOutBottom");
            m_NeedHideArea[2] = transform.Find("GroundIn");
            m_NeedHideArea[3] = transform.Find("Center/TableInBottom");
            m_NeedHideArea[4] = transform.Find("Center/TableInTop");
            m_FoodPos = transform.Find("Center/Food");
            m_LevelUpBtn = transform.Find("Canvas (1)/Levelup").GetComponent<UnityEngine.UI.Button>();
            m_profitText = transform.Find("Canvas (1)/Profit").GetComponent<UnityEngine.UI.Text>();
            m_LevelupText = transform.Find("Canvas (1)/LevelText").GetComponent<UnityEngine.UI.Text>();
            m_UnlockBtnMoneyText = transform.Find("Canvas (1)/Unlock/UnlockMoney").GetComponent<UnityEngine.UI.Text>();
            m_UnlockBtn = transform.Find("Canvas (1)/Unlock").GetComponent<UnityEngine.UI.Button>();
            m_upImage = transform.Find("Canvas (1)/Levelup/Image").GetComponent<UnityEngine.UI.Image>();
            m_LockImg = transform.Find("Canvas (1)/LockBG").GetComponent<UnityEngine.UI.Image>();
            m_Effect = transform.Find("SpeedEffect");
        }

        public int GetMyId()
        {
            return m_Index;
        }
        public DishesController GetDishesController()
        {
            return m_DishesController;
        }
        public PlaceController GetPlaceController()
        {
            return m_PlaceController;
        }

        /// <summary>
        /// Dish and seat logic runs off this component's frame tick.
        /// </summary>
        void Update()
        {
            m_DishesController.OnMyUpdate();
            m_PlaceController.OnMyUpdate();
        }

        public void SendMeal()
        {
            // Caps the dishes tracked by this restaurant at 20. Any send beyond that, automatic or
            // from a touch, is dropped.
            if (m_DishesController.GetPerDishs().Count >= 20)
            {
                return;
            }
            // A pooled dish is placed at the send point, bound to this restaurant's path and
            // registered with the dish controller before any tween starts.
            GameObject dish = Ixberex.TMonoSingleton<Ixberex.GameObjectPoolMgr>.S.Allocate("Dish");
            dish.transform.position = SendMealTrs.position;
            dish.transform.SetParent(m_DishesController.transform);
            var perDish = dish.GetComponent<PerDish>();
            perDish.InitPerDish(m_Dopath, this);
            perDish.ChangeFoodColor(m_Index);
            m_DishesController.ADDNewDish(perDish);
            // A pooled dish may still carry tweens from its last use. Its transform tweens are
            // killed and its path tween is reset before the half-second move to the path start.
            dish.transform.DOKill();
            perDish.Reset();
            // The dish starts its looping path only when it reaches the path start. Its speed is
            // read at that moment, so a touch that begins during the half-second move still gives
            // it speed 3.
            dish.transform.DOMove(m_Dopath.transform.position, 0.5f).OnComplete(() =>
            {
                perDish.StartMove();
                if (m_IsTouchChanging)
                {
                    perDish.ChangeSpeed(3);
                }
                else
                {
                    perDish.ChangeSpeed(m_BandSpeed);
                }
            });
        }


        private void StartSendDishes()
        {
            StartCoroutine("SendDishLoop");
        }
        private void StopSendDishes()
        {
            StopCoroutine("SendDishLoop");
        }
        /// <summary>
        /// Sends one dish every m_SendDishTime seconds, with the first dish after one full wait.
        /// The loop runs until m_isSendDish turns false or StopSendDishes stops the coroutine by
        /// name.
        /// </summary>
        private IEnumerator SendDishLoop()
        {
            while (m_isSendDish)
            {
                yield return new WaitForSeconds(m_SendDishTime);
                SendMeal();
            }
        }
        /// <summary>
        /// 改变服务员上菜转速
        /// </summary>
        /// <param name="speed">给定速度</param>
        /// <param name="NeedForceChange">是否强制改变速度，反之</param>
        public void ChangeDish_BandSpeed(float speed, bool NeedForceChange = false)
        {
            // Forced changes skip the touch guard. The touch boost and its ramp use this path.
            if (NeedForceChange)
            {
                m_DishesController.ChangeAllSpeed(speed);
                // The band texture scroll follows belt speed multiplied by -59, so speed 1 gives
                // -59 and speed 3 gives -177.
                m_BandRender.material.SetFloat("_ScrollXSpeed", -59 * speed);
                return;
            }
            // While the boost or its ramp is running, a non-forced change such as a level-up is
            // ignored. The final ramp step applies m_BandSpeed anyway.
            if (m_IsTouchChanging)
            {
                return;
            }
            m_DishesController.ChangeAllSpeed(speed);
            m_BandRender.material.SetFloat("_ScrollXSpeed", -59 * speed);
        }

        /// <summary>
        /// 以特殊速度开始老师转盘
        /// </summary>
        public void StartTouchChanging()
        {
            // Each touch cancels the previous auto-stop and any running slowdown, then posts
            // StopTouchChanging with a delay of 1. Repeated touches therefore keep the belt at
            // speed 3.
            Ixberex.TMonoSingleton<Ixberex.Timer>.S.Cancel(m_TouchTime);
            Ixberex.TMonoSingleton<Ixberex.Timer>.S.Cancel(m_EndingTimeId);
            m_TouchTime = Ixberex.TMonoSingleton<Ixberex.Timer>.S.Post2Really((x) =>
            {
                StopTouchChanging();
            }, 1f);
            m_IsTouchChanging = true;
            ChangeDish_BandSpeed(3, true);
            SendMeal();
            // The speed effect is shown only for an unlocked restaurant.
            if (m_upgradeinfo.m_IsUnLock)
            {
                m_Effect.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 松开屏幕，减速恢复速度
        /// </summary>
        public void StopTouchChanging()
        {
            // Cancels the pending auto-stop, because this call can come from a release before the
            // auto-stop fires.
            Ixberex.TMonoSingleton<Ixberex.Timer>.S.Cancel(m_TouchTime);
            float time = 0f;
            // The ramp callback is posted with interval 0.1 and count 10. Each call adds 1 to time
            // and lowers the speed linearly from 3 toward m_BandSpeed. With m_BandSpeed at 1, step
            // 1 gives 3 - 1*(2/10) = 2.8 and step 9 gives 1.2. Step 10 clears m_IsTouchChanging
            // and applies speed 1 through the non-forced path.
            m_EndingTimeId = Ixberex.TMonoSingleton<Ixberex.Timer>.S.Post2Really((x) =>
            {
                time += 1f;
                if (time >= 10)
                {
                    m_IsTouchChanging = false;
                    ChangeDish_BandSpeed(m_BandSpeed);
                }
                else
                {
                    ChangeDish_BandSpeed(3 - time * ((3 - m_BandSpeed) / 10f), true);
                }
            }, 0.1f, 10);
            m_Effect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds a chef slot only when its stored level differs from the upgrade data, so
        /// refreshes with unchanged chefs do no pooling work. Returns at once until m_upgradeinfo
        /// has been loaded.
        /// </summary>
        public void OnChefChange(int key, params object[] param)
        {
            if (m_upgradeinfo == null)
            {
                return;
            }
            if (m_ChefNumber[0] != m_upgradeinfo.Chef1)
            {
                if (m_ChefsTrs[0].childCount > 0)
                {
                    int cnt = m_ChefsTrs[0].childCount;
                    // Children are recycled from the last index to the first, so the remaining
                    // indices stay valid if recycling detaches a child.
                    for (int i = cnt - 1; i >= 0; i--)
                    {
                        Ixberex.TMonoSingleton<Ixberex.GameObjectPoolMgr>.S.Recycle(m_ChefsTrs[0].GetChild(i).gameObject);
                    }
                }
                m_ChefNumber[0] = m_upgradeinfo.Chef1;
                // Level 0 leaves the slot empty.
                if (m_ChefNumber[0] > 0)
                {
                    // Every five chef levels share one model: levels 1 to 5 use Cooker1 and 6 to
                    // 10 use Cooker2. For example, level 7 gives (7-1)/5 = 1, so Cooker2.
                    int modelIndex = (m_ChefNumber[0] - 1) / 5;
                    GameObject cooker = Ixberex.TMonoSingleton<Ixberex.GameObjectPoolMgr>.S.Allocate("Cooker" + (modelIndex + 1));
                    cooker.transform.SetParent(m_ChefsTrs[0]);
                    cooker.transform.localPosition = Vector3.zero;
                    cooker.transform.localEulerAngles = new Vector3(0, 90, 0);
                }
            }
            // The second slot repeats the same steps using Chef2.
            if (m_ChefNumber[1] != m_upgradeinfo.Chef2)
            {
                if (m_ChefsTrs[1].childCount > 0)
                {
                    Debug.Log("子物体数量为" + m_ChefsTrs[1].childCount);
                    int cnt = m_ChefsTrs[1].childCount;
                    for (int i = cnt - 1; i >= 0; i--)
                    {
                        Ixberex.TMonoSingleton<Ixberex.GameObjectPoolMgr>.S.Recycle(m_ChefsTrs[1].GetChild(i).gameObject);
                    }
                }
                m_ChefNumber[1] = m_upgradeinfo.Chef2;
                if (m_ChefNumber[1] > 0)
                {
                    int modelIndex = (m_ChefNumber[1] - 1) / 5;
                    GameObject cooker = Ixberex.TMonoSingleton<Ixberex.GameObjectPoolMgr>.S.Allocate("Cooker" + (modelIndex + 1));
                    cooker.transform.SetParent(m_ChefsTrs[1]);
                    cooker.transform.localPosition = Vector3.zero;
                    cooker.transform.localEulerAngles = new Vector3(0, 90, 0);
                }
            }
        }
        /// <summary>
        /// Copies the upgrade's circle speed into the base speed. During a touch boost the belt
        /// itself keeps its current speed and the ramp ends on the new value.
        /// </summary>
        private void OnLevelUp(int key, params object[] param)
        {
            m_BandSpeed = (float)m_upgradeinfo.m_circleSpeed;
            ChangeDish_BandSpeed(m_BandSpeed);
        }



        /// <summary>
        /// 获取餐厅信息
        /// </summary>
        public UpgradeInfo GetMyResraurantInfo()
        {
            return m_upgradeinfo;
        }

        private void OnUnlockBtnClick()
        {
            // Gold is compared and subtracted as BigInteger values. If the player has too little
            // gold, nothing happens.
            if (Ixberex.DataClassHandler<PlayerInfo>.data.GetGoldCount() >= m_unlockPrice)
            {
                Ixberex.DataClassHandler<PlayerInfo>.data.AddGoldCount(-m_unlockPrice);
                Ixberex.DataClassHandler<PlayerInfo>.data.ADDMianLevel();
            }
        }

        private void OnLevelUpBtnClick()
        {
            Ixberex.TMonoSingleton<UIShowControl>.S.OpenUpgradeFloatPanel(m_Index);
        }

        /// <summary>
        /// Handles money and upgrade events and is also called directly with key 0. Reloads
        /// m_upgradeinfo by id every time, then builds either the unlocked view (level, profit,
        /// level-up button) or the locked view.
        /// </summary>
        private void UpdateMyUI(int key, params object[] param)
        {
            m_upgradeinfo = Ixberex.TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index);
            if (m_upgradeinfo.m_IsUnLock)
            {
                m_LevelUpBtn.gameObject.SetActive(true);
                m_profitText.gameObject.SetActive(true);
                m_UnlockBtn.gameObject.SetActive(false);
                m_LevelupText.gameObject.SetActive(true);
                m_LockImg.gameObject.SetActive(false);

                // The level-up button shows and bobs only when gold covers the next upgrade price.
                // The bob tween is created once, then paused or played again rather than rebuilt.
                if (Ixberex.DataClassHandler<PlayerInfo>.data.GetGoldCount() >= m_upgradeinfo.GetPrice())
                {
                    m_LevelUpBtn.gameObject.SetActive(true);

                    if (m_UpBtnTween == null)
                    {
                        // Moves up one unit over 0.8 seconds and back again, looping without end.
                        m_UpBtnTween = m_LevelUpBtn.transform.DOBlendableMoveBy(Vector3.up, 0.8f).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                    }
                    else
                    {
                        m_UpBtnTween.Play();
                    }
                }
                else
                {
                    m_LevelUpBtn.gameObject.SetActive(false);
                    //上下浮动动画

                    m_UpBtnTween.Pause();
                }
                // {1} takes the one-based restaurant number and {0} the level, so index 2 at level
                // 5 shows "No.3  Lv.5".
                m_LevelupText.text = string.Format("No.{1}  Lv.{0}", m_upgradeinfo.m_ItemLevel, m_Index + 1);
                // At max level the text switches to Lv.MAX and the level-up button is hidden,
                // overriding the gold check above.
                if (m_upgradeinfo.m_ItemLevel >= m_upgradeinfo.m_MaxLevel)
                {
                    m_LevelupText.text = string.Format("No.{0} Lv.MAX", m_Index + 1);
                    m_LevelUpBtn.gameObject.SetActive(false);
                }
                m_profitText.text = string.Format("{0}/min", StringHelper.FormatBigMoney(m_upgradeinfo.GetShowProfit()));
            }
            else
            {
                // In the locked view everything is hidden and the lock image is shown. If the
                // previous restaurant is unlocked, the unlock button replaces the lock image.
                // Restaurant 0 never gets an unlock button here.
                m_LevelUpBtn.gameObject.SetActive(false);
                m_profitText.gameObject.SetActive(false);
                m_UnlockBtn.gameObject.SetActive(false);
                m_LevelupText.gameObject.SetActive(false);
                m_LockImg.gameObject.SetActive(true);
                if (m_Index > 0 && Ixberex.TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index - 1).m_IsUnLock)
                {
                    m_UnlockBtn.gameObject.SetActive(true);
                    m_LockImg.gameObject.SetActive(false);
                    // When gold is short, the button is drawn half transparent and its Button
                    // component is disabled, so clicks do nothing.
                    if (Ixberex.DataClassHandler<PlayerInfo>.data.GetGoldCount() >= m_unlockPrice)
                    {
                        m_UnlockBtn.image.color = Color.white;
                        m_UnlockBtn.enabled = true;
                    }
                    else
                    {
                        m_UnlockBtn.image.color = new Color(1, 1, 1, 0.5f);
                        m_UnlockBtn.enabled = false;
                    }
                    m_UnlockBtnMoneyText.text = StringHelper.FormatBigMoney(m_unlockPrice);
                }
            }
        }
        /// <summary>
        /// Clears seats and dishes, sets the belt back to speed 1 and stops the send loop. Only
        /// InitRestaurant starts the loop again. The money event then reruns the UI refresh of
        /// every enabled restaurant.
        /// </summary>
        public void ResetRestaurant()
        {
            m_PlaceController.ResetPlace();
            m_DishesController.ResetAllDishes();
            m_BandSpeed = 1f;
            ChangeDish_BandSpeed(m_BandSpeed);
            StopSendDishes();
            Ixberex.TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnMoneyRefresh);
        }

        public void HideExtraObjects()
        {
            // The hide list is filled first, so this also works before Start has run.
            InitNeedHideArea();
            for (int i = 0; i < m_NeedHideArea.Length; i++)
            {
                m_NeedHideArea[i].gameObject.SetActive(false);
            }
            m_FoodPos.gameObject.SetActive(false);
            m_Effect.gameObject.SetActive(false);
        }

        public void ShowNormalState()
        {
            // Restores the hidden parts and the food anchor, but not the speed effect, which stays
            // off until the next touch.
            for (int i = 0; i < m_NeedHideArea.Length; i++)
            {
                m_NeedHideArea[i].gameObject.SetActive(true);
            }
            m_FoodPos.gameObject.SetActive(true);
        }
    }
}
