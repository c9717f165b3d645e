/*
 * BaseItemInfo<T> is a serializable record of a list position, a message and a data payload.
 * BaseItem<T> is the view for one list entry: it keeps a reference to its info and writes the
 * index (one-based) and message into optional Text fields. Page classes bind data through
 * SetItemInfo and show or hide the view through SetActive, and Reset blanks the texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace SydaTia.Game
{ /// <summary>
  /// 数据类型
  /// </summary>
    [System.Serializable]
    public class BaseItemInfo<T>
    {
        //item索引
        [SerializeField]
        int index;
        //消息
        [SerializeField]
        string msg;
        //数据
        [SerializeField]
        T data;
        public int Index
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
            }
        }

        public string Msg
        {
            get
            {
                return msg;
            }

            set
            {
                msg = value;
            }
        }

        public T Data
        {
            get
            {
                return data;
            }

            set
            {
                data = value;
            }
        }
    }

    public class BaseItem<T> : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// 显示索引文本
        /// </summary>
        [SerializeField]
        private Text text_Index;
        /// <summary>
        /// 显示消息文本
        /// </summary>
        [SerializeField]
        private Text text_msg;

        /// <summary>
        /// Starts as an empty info, so ItemInfo can be read before the first SetItemInfo call.
        /// </summary>
        private BaseItemInfo<T> itemInfo = new BaseItemInfo<T>();

        public BaseItemInfo<T> ItemInfo
        {
            get
            {
                return itemInfo;
            }
        }

        public virtual void SetItemInfo(BaseItemInfo<T> t)
        {
            // Keeps the caller's object rather than a copy, since BaseItemInfo<T> is a class;
            // later changes to t show through ItemInfo.
            itemInfo = t;
            if (text_Index != null)
            {
                // Index is zero-based and shown one-based, so an index of 0 displays "1".
                text_Index.text = (t.Index + 1).ToString();
            }
            if (text_msg != null)
            {
                // When text_msg is assigned, t.Msg must be non-null because ToString is called on
                // it.
                text_msg.text = t.Msg.ToString();
            }
        }

        /// <summary>
        /// Only the texts are cleared; the stored itemInfo is left as it was.
        /// </summary>
        public virtual void Reset()
        {
            if (text_Index != null)
            {
                text_Index.text = string.Empty;
            }
            if (text_msg != null)
            {
                text_msg.text = string.Empty;
            }
        }

        public void SetActive(bool b)
        {
            gameObject.SetActive(b);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
