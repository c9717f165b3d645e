/*
 * Drives the chef grid's drag and drop. Choosing a slot shows a drag image that follows the
 * pointer. Releasing it raycasts through the UI camera to swap two chefs, merge two with equal
 * stars, or clear a chef dropped on the garbage target. A merge goes through CookMerge, which may
 * open SuperMergePage for a bonus-level offer, or through FormalMerge, which may open
 * SuperChefPage for a new highest chef. Each path ends in an OnChefMerge event that writes the
 * result, using targetCookItem and targetLevel set earlier. The other public members pass save,
 * reset and price requests to the chef pages.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

namespace SydaTia.Game
{
    public class CookManager : MonoBehaviour, ICookManager
    {
        [SerializeField]
        CookScrollPage cookScrollPage;
        [SerializeField]
        CookInUsePage cookInUsePage;
        [SerializeField]
        SuperChefPage superChefPage;
        [SerializeField]
        SuperMergePage superMergePage;

        /// <summary>
        /// Slot picked up by the last OnChoiceCook. A swap or a completed merge moves the selection
        /// to the slot the chef was dropped on.
        /// </summary>
        CookItem currentCookItem;
        /// <summary>
        /// Slot under the pointer at the last drop. OnChefMerge writes the merged star into it, so
        /// a drop must come before any merge event.
        /// </summary>
        CookItem targetCookItem;
        /// <summary>
        /// Info of the picked-up slot, captured at pick-up. Its Star is compared with the drop
        /// target's, and the garbage branch edits it in place.
        /// </summary>
        BaseItemInfo<CookInfo> currentCookInfo;
        [SerializeField]
        GameObject followItem;
        [SerializeField]
        GameObject Go_Garbage;

        /// <summary>
        /// True from pick-up until release. Update moves the drag image and watches the mouse
        /// button only while it is set.
        /// </summary>
        bool bDrag;
        public static int roomIndex = 0;
        /// <summary>
        /// Super merge gate. Update arms it after 60 seconds while it is false, and CookMerge
        /// disarms it only when a bonus roll succeeds, so each arming yields at most one offer.
        /// </summary>
        bool bSuperMerge;
        /// <summary>
        /// Star that a pending merge should produce. FormalMerge and a successful bonus roll set
        /// it, and OnChefMerge reads it when its flag is true.
        /// </summary>
        int targetLevel;
        float mergeTime = 60;

        void Awake()
        {
            TSingleton<EventSystem>.S.Register((int)EventID.OnChefMerge, OnChefMerge);
        }

        void OnChefMerge(int key,params object[] param)
        {
            bool bSetTargetLevel = false;
            // A null or false first argument means a plain merge that adds one star. True applies
            // targetLevel; for example, a bonus roll from star 7 with added_level 3 sets 10.
            if (param[0] != null)
                bSetTargetLevel = (bool)param[0];
            if (bSetTargetLevel)
                targetCookItem.ItemInfo.Data.Star = targetLevel;
            else
                targetCookItem.ItemInfo.Data.Star++;
            // Raises the recorded maximum star when the merge beats it. Reaching exactly 5 stars
            // this way within the first 20 played minutes also logs an analytics event.
            if(targetCookItem.ItemInfo.Data.Star > DataClassHandler<PlayerInfo>.data.m_ChefInfo.Max)
            {
                if(DataClassHandler<PlayerInfo>.data.GetPlayerTotalMinutes() <= 20)
                {
                    if (targetCookItem.ItemInfo.Data.Star == 5)
                        TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PRO_ChefLevel_04");
                }
                DataClassHandler<PlayerInfo>.data.m_ChefInfo.Max = targetCookItem.ItemInfo.Data.Star;
            }
            targetCookItem.SetItemInfo(targetCookItem.ItemInfo);
            // The source slot is emptied with a fresh info whose Star is -1, the value this code
            // writes to clear a slot. The selection highlight then moves to the merged chef.
            BaseItemInfo<CookInfo> newInfo = new BaseItemInfo<CookInfo>();
            newInfo.Data = new CookInfo();
            newInfo.Data.Star = -1;
            currentCookItem.SetItemInfo(newInfo);
            currentCookItem.ShowChoiceImage(false);
            currentCookItem = targetCookItem;
            currentCookItem.ShowChoiceImage(true);
        }

        /// <summary>
        /// 变量描述：餐厅索引
        /// </summary>
        public int RoomIndex
        { 
            get { return roomIndex; }
            // Writes the static value shared by all instances and keeps the in-use page's
            // pageIndex in step with it.
            set { CookManager.roomIndex = value; cookInUsePage.pageIndex = value; }
        }

        /// <summary>
        /// 函数描述：选择厨师
        /// </summary>
        public void OnChoiceCook(CookItem cookItem,int index)
        {
            if (currentCookItem != null)
            {
                currentCookItem.ShowChoiceImage(false);
            }
            currentCookItem = cookItem;
            currentCookInfo = cookItem.ItemInfo;
            followItem.SetActive(true);
            followItem.GetComponent<RawImage>().texture = TSingleton<CookMergeFacade>.S.GetCookText(index);
            bDrag = true;
        }

        /// <summary>
        /// 函数描述：结束厨师选择
        /// </summary>
        public void OnEndChoiceCook()
        {
            followItem.SetActive(false);
            bDrag = false;

            // The pointer position is cast from the UI camera. Only objects with colliders can be
            // hit, so slots and the garbage target need colliders to receive drops.
            Ray ray = FindObjectOfType<UIRoot>().uiCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider != null)
            {
                if(hit.transform.GetComponent<CookItem>() != null)
                {
                    //判断是否为同一个，并判断等级是否相同，相同则升级
                    targetCookItem = hit.transform.GetComponent<CookItem>();
                    BaseItemInfo<CookInfo> info = hit.transform.GetComponent<CookItem>().ItemInfo;
                    // Dropping a chef back on its own slot only calls ShowMsg.
                    if (hit.transform.GetComponent<CookItem>().Index != currentCookItem.Index)
                    {
                        // Equal stars merge into the slot dropped on, which is already stored in
                        // targetCookItem. Pairs at 25 stars or more are refused with ShowMsg.
                        if (info.Data != null && info.Data.Star == currentCookInfo.Data.Star)
                        {
                            int star = info.Data.Star;
                            if (star < 25)
                            {
                                TMonoSingleton<AnimationManager>.S.PlayAnim(AnimType.BuildCook, 0, "yw_gx", hit.transform.position);
                                TSingleton<EventSystem>.S.Send((int)EventID.OnChefGuideStart,1);
                                Debug.Log("开始合成!!!!!!!!!!");
                                CookMerge(star);
                            }
                            else
                                currentCookItem.ShowMsg();
                        }
                        else
                        {
                            // Different stars swap. Each slot gets a fresh info carrying the
                            // other's Star: dragging a 3-star onto a 5-star leaves 5 in the source
                            // slot and 3 in the target. The highlight follows the dragged chef to
                            // its new slot.
                            BaseItemInfo<CookInfo> targetNewInfo = new BaseItemInfo<CookInfo>();
                            targetNewInfo.Data = new CookInfo();
                            targetNewInfo.Data.Star = currentCookInfo.Data.Star;
                            hit.transform.GetComponent<CookItem>().SetItemInfo(targetNewInfo);

                            BaseItemInfo<CookInfo> currentNewInfo = new BaseItemInfo<CookInfo>();
                            currentNewInfo.Data = new CookInfo();
                            currentNewInfo.Data.Star = info.Data.Star;

                            currentCookItem.SetItemInfo(currentNewInfo);
                            currentCookItem.ShowChoiceImage(false);
                            currentCookItem = hit.transform.GetComponent<CookItem>();
                            currentCookItem.ShowChoiceImage(true);
                        }
                    }
                    else
                    {
                        currentCookItem.ShowMsg();
                    }

                }
                else if(hit.collider.gameObject.name == "Go_Garbage")
                {
                    // Garbage drop: the target pulses to double size and back over 0.6 seconds.
                    // The dragged chef is cleared by setting its Star to -1 and re-applying the
                    // same info.
                    Go_Garbage.transform.DOScale(new Vector3(2, 2, 2), 0.3f).OnComplete(() =>
                    {
                        Go_Garbage.transform.DOScale(Vector3.one, 0.3f);
                    });
                    //卖厨师
                    currentCookInfo.Data.Star = -1;
                    currentCookItem.SetItemInfo(currentCookInfo);

                }
                else
                {
                    // A collider that is neither a slot nor the garbage target, like a drop that
                    // hits nothing, only triggers ShowMsg on the dragged slot.
                    currentCookItem.ShowMsg();
                }
            }
            else
            {
                currentCookItem.ShowMsg();
            }
        }

        void Update()
        {
            if (bDrag)
            {
                followItem.transform.position = TMonoSingleton<UIMgr>.S.uiRoot.uiCamera.ScreenToWorldPoint(Input.mousePosition);
                // Resets local z to 0 so the drag image stays on its parent's plane, whatever
                // depth ScreenToWorldPoint returned.
                followItem.transform.localPosition = new Vector3(followItem.transform.localPosition.x, followItem.transform.localPosition.y, 0);
                // Release is polled here, so OnEndChoiceCook runs on the frame the left button
                // goes up.
                if (Input.GetMouseButtonUp(0))
                {
                    OnEndChoiceCook();
                }
            }
            // Counts down 60 seconds of frame time while the gate is closed. Once armed, the timer
            // holds at 60 until the next successful bonus roll disarms it.
            if(!bSuperMerge)
            {
                mergeTime -= Time.deltaTime;
                if(mergeTime <= 0)
                {
                    bSuperMerge = true;
                    mergeTime = 60;
                }
            }
        }

        /// <summary>
        /// 函数描述：发送厨师拉面信息
        /// </summary>
        public int[] GetCookInUseMsg()
        {
            return cookInUsePage.GetCookInUseMsg();
        }

        public void SendCookInUseMsg()
        {
            cookInUsePage.SendCookInUseMsg();
        }

        /// <summary>
        /// 函数描述：保存厨师信息
        /// </summary>
        public void SaveCookInfo()
        {
            cookScrollPage.SaveCookInfo();
        }

        /// <summary>
        /// 函数描述：ResetMsg
        /// </summary>
        public void ResetMsg()
        {
            // Rebuilds the grid page from the saved chef list, then refreshes the in-use page.
            cookScrollPage.SetMsg();
            cookInUsePage.SetCookMsg();
        }

        public void SetFoodPrice()
        {
            cookInUsePage.SetFoodPrice();
        }

        /// <summary>
        /// 函数描述：厨师合成
        /// </summary>
        /// <param name="star"></param>
        void CookMerge(int star)
        {
            // Gap between GetHighestLevel() and the pair's star: with highest level 10 and star 7
            // the gap is 3. A gap of 0 always merges normally.
            int levelDis = DataClassHandler<PlayerInfo>.data.m_ChefInfo.GetHighestLevel() - star;
            if(levelDis == 0)
            {
                FormalMerge(star);
                return;
            }
            if (bSuperMerge)
            {
                // Only while armed, the first table row whose minus_level equals the gap decides.
                // A roll from 1 to 100 at or under its rate (rate 30 means rolls 1 to 30) opens
                // SuperMergePage offering star + added_level; otherwise the merge is plain. A gap
                // with no matching row also merges plainly.
                for (int i = 0; i < TDChefSuperUgradeTable.dataList.Count; i++)
                {
                    if (levelDis == TDChefSuperUgradeTable.dataList[i].minus_level)
                    {
                        int ranValue = UnityEngine.Random.Range(1, 101);
                        if (ranValue <= TDChefSuperUgradeTable.dataList[i].rate)
                        {
                            bSuperMerge = false;
                            superMergePage.gameObject.SetActive(true);
                            superMergePage.SetMsg(star, TDChefSuperUgradeTable.dataList[i].added_level);
                            targetLevel = star + TDChefSuperUgradeTable.dataList[i].added_level;
                        }
                        else
                        {
                            FormalMerge(star);
                        }
                        return;
                    }
                }

            }
            FormalMerge(star);
        }

        void FormalMerge(int star)
        {
            // Plain merge: the pair becomes one chef with one more star, so two 4-star chefs give
            // 5. A result above 2 that exceeds GetHighestLevel() first shows SuperChefPage.
            // Closing that page sends the same OnChefMerge(true) that is otherwise sent directly.
            star += 1;
            targetLevel = star;
            if (star > 2 && star > DataClassHandler<PlayerInfo>.data.m_ChefInfo.GetHighestLevel())
            {
                superChefPage.gameObject.SetActive(true);
                superChefPage.SetMsg(star);
            }
            else
            {
                TSingleton<EventSystem>.S.Send((int)EventID.OnChefMerge, true);
            }
            
        }
    }
}
