/*
 * Represents one dish on a restaurant's conveyor. InitPerDish copies the waypoints of the
 * restaurant's DOTweenPath, and StartMove builds a looping path tween over them. OnMoveUpdate,
 * called from outside each frame, hands the dish to the first nearby seat that needs food and
 * stops the path. The seat then drives UpdateFood with its eating progress. Disappear removes the
 * dish from the restaurant's list and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class PerDish : MonoBehaviour
    {
        [SerializeField] 
        private Renderer m_FoodRender;
        private DG.Tweening.DOTweenPath m_Dopath;
        public List<Vector3> m_WayPoint;
        public Vector3[] m_PathWayPoints;
        private bool IsInit;
        private DG.Tweening.Core.TweenerCore<Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> _TC_Path;
        private float MoveSpeed;
        private EachRestaurant m_eachRestaurant;
        private bool m_IsNeedCloseType = true;

        public void InitPerDish(DG.Tweening.DOTweenPath dopath, EachRestaurant restaurant)
        {
            m_Dopath = dopath;
            m_WayPoint = new List<Vector3>();
            // The list is replaced by the path's own wps list. The array copy below gives DOPath a
            // separate Vector3[] of those points.
            m_WayPoint = m_Dopath.wps;

            m_PathWayPoints = new Vector3[m_WayPoint.Count];
            m_eachRestaurant = restaurant;
            for (int i = 0; i < m_PathWayPoints.Length; i++)
            {
                m_PathWayPoints[i] = m_WayPoint[i];
            }
        }

        public void OnMoveUpdate()
        {
            if (_TC_Path==null)
            {
                return;
            }
            // Active seats are scanned in order, and the first one within 0.5 units whose
            // isNeedDish is true takes the dish. The break stops one dish from serving two seats.
            // IsEating is set before StartEat, so the seat stops reporting need at once.
            for ( int i= 0; i< m_eachRestaurant.GetPlaceController().GetActivePlace().Count;i++)
            {
                var _Place = m_eachRestaurant.GetPlaceController().GetActivePlace()[i];
                if (Vector3.Distance(this.transform.position, _Place.transform.position) <= 0.5f && _Place.isNeedDish())
                {
                    Debug.Log("找到空闲客户");
                    _Place.IsEating = true;
                    _Place.StartEat(this);
                    StopMove();
                    break;
                }
            }
        }

        public void StartMove()
        {

            // Any earlier path tween is killed first, so a reused dish never runs two path tweens
            // at once.
            if(_TC_Path!=null)
            {
                _TC_Path.Kill();
                _TC_Path = null;
            }
            // Loops endlessly over the copied points using the path's duration, type and mode, at
            // resolution 10. The closed flag comes from SetClosePath, which must be called before
            // this to take effect. The dish faces a little ahead along the path.
            _TC_Path = transform.DOPath(m_PathWayPoints, m_Dopath.duration, m_Dopath.pathType, m_Dopath.pathMode, 10).SetLoops(-1).SetEase(DG.Tweening.Ease.OutQuad);
            _TC_Path.plugOptions.isClosedPath = m_IsNeedCloseType;
            _TC_Path.plugOptions.orientType = DG.Tweening.Plugins.Options.OrientType.LookAtPosition;
            _TC_Path.plugOptions.lookAhead = 0.1f;
        }

        public void SetClosePath(bool isclose)
        {
            m_IsNeedCloseType = isclose;
        }

        public void StopMove()
        {
            _TC_Path.Kill();
            _TC_Path = null;
        }

        public void Disappear()
        {
            PlayDisappearEffect();
            // The dish is moved far away and its scale and dissolve are reset, so a reused dish
            // starts whole at scale 1.
            this.transform.position = Vector3.one * 1000;
            this.transform.localScale = Vector3.one;
            UpdateFood(0);
            // The path is stopped only while the controller still lists this dish. The dish is
            // then removed and recycled under the "Dish" key.
            if (m_eachRestaurant.GetDishesController().GetPerDishs().Contains(this.gameObject.GetComponent<PerDish>()))
            {
                StopMove();
            }
                m_eachRestaurant.GetDishesController().RemoveDish(this);
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle("Dish",this.gameObject);
        }

        public void Reset()
        {
            _TC_Path.Kill();
            _TC_Path = null;
        }
        public void PlayDisappearEffect()
        {
            TMonoSingleton<EffectControl>.S.PlayEndEatEffectAt(transform.parent, transform.localPosition);
        }
        public void ChangeSpeed(float speed)
        {
            // timeScale multiplies path speed. A dish not yet on its path ignores the call, which
            // is why SendMeal sets speed in the move's completion callback.
            if (_TC_Path == null)
            {
                return;
            }
            _TC_Path.timeScale = speed;
        }

        /// <summary>
        /// 食物颜色渐变
        /// </summary>
        /// <param name="per">剩余百分比</param>
        public void UpdateFood(float per)
        {
            m_FoodRender.material.SetFloat("_DissolvePercentage", per);
        }

        public void ChangeFoodColor(int index)
        {
            // Values 1 to 3 pick colour A, B or C from the colour row for this restaurant index.
            // Any other value keeps white.
            int colorIndex = RandomHelper.Range(1, 4);
            string color = "FFFFFFFF";
            TDColorConfig _colorConfig = TDColorConfigTable.GetData(index);
            switch (colorIndex)
            {
                case 1:
                    color = _colorConfig.colorA;
                    break;
                case 2:
                    color = _colorConfig.colorB;
                    break;
                case 3:
                    color = _colorConfig.colorC;
                    break;
                default:
                    break;
            }
            m_FoodRender.material.SetColor("_Color", color.HexToColor());
        }
    }
}
