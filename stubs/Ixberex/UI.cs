// Replacement for the Ixberex framework: the panel manager, the UI root, the panel registry and the panel and page bases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    // Below 1000: the game's UIID starts at 1000 and shares the keys.
    public enum EngineUI { FloatMessagePanel = 1, MsgBoxPanel, HighlightMaskPanel, GuideHandPanel, MaskPanel, ColorFadeTransition, RatePanel }

    public enum SDKUI { AdDisplayer = 100, OfficialVersionAdPanel }

    public class PanelData
    {
        // "{0}" takes the registered relative path.
        public static string PREFIX_PATH = "{0}";

        public Type panelType;
        public string path;
    }

    public class PageData
    {
        public static string PREFIX_PATH = "{0}";
    }

    public static class UIDataTable
    {
        private static readonly Dictionary<int, PanelData> s_Data = new Dictionary<int, PanelData>();

        // Asset bundles and Resources are the one loader here, so the mode changes nothing.
        public static void SetABMode(bool useAssetBundle) { }

        // panelType null: the class is the one named like the path's last part. The flag and the
        // number tell nothing the stand-in needs.
        public static void AddPanelData<T>(T uiID, Type panelType, string path, bool flag, int n) where T : IConvertible
        {
            s_Data[uiID.ToInt32(null)] = new PanelData { panelType = panelType, path = path };
        }

        internal static PanelData Get(int uiID)
        {
            PanelData data;
            s_Data.TryGetValue(uiID, out data);
            return data;
        }
    }

    public class UIRoot : MonoBehaviour
    {
        // The engine's placeholder fill gives it a "uiCamera" child holding a Camera.
        public Camera uiCamera;
    }

    // Panels are children of the "UIRoot" object, named like their prefab; top panels stay after the others.
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private readonly Dictionary<int, AbstractPanel> m_Open = new Dictionary<int, AbstractPanel>();
        private UIRoot m_UIRoot;

        public UIRoot uiRoot
        {
            get
            {
                if (m_UIRoot == null)
                {
                    m_UIRoot = FindObjectOfType<UIRoot>();
                }
                if (m_UIRoot == null)
                {
                    GameObject root = new GameObject("UIRoot");
                    root.AddComponent<Canvas>();
                    m_UIRoot = root.AddComponent<UIRoot>();
                }
                return m_UIRoot;
            }
        }

        public AbstractPanel OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            return Open(uiID.ToInt32(null), false, args);
        }

        public AbstractPanel OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = Open(uiID.ToInt32(null), true, args);
            if (panel != null && listener != null)
            {
                listener(panel);
            }
            return panel;
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            m_Open.TryGetValue(uiID.ToInt32(null), out panel);
            return panel;
        }

        internal AbstractPanel FindPanel(string panelName)
        {
            foreach (AbstractPanel panel in m_Open.Values)
            {
                if (panel.name == panelName)
                {
                    return panel;
                }
            }
            return null;
        }

        internal void ClosePanel(AbstractPanel panel)
        {
            AbstractPanel open;
            if (!m_Open.TryGetValue(panel.uiID, out open) || open != panel)
            {
                return;
            }
            m_Open.Remove(panel.uiID);
            panel.Close();
        }

        // An open panel comes to the front and hears OnPanelOpen again.
        private AbstractPanel Open(int uiID, bool top, object[] args)
        {
            AbstractPanel panel;
            if (!m_Open.TryGetValue(uiID, out panel))
            {
                PanelData data = UIDataTable.Get(uiID);
                if (data == null)
                {
                    Log.e("UIMgr: no panel registered for id " + uiID);
                    return null;
                }
                string path = string.Format(PanelData.PREFIX_PATH, data.path);
                ResLoader loader = ResLoader.Allocate("UIMgr");
                GameObject obj = (GameObject)Instantiate(loader.LoadSync(path), uiRoot.transform);
                loader.Recycle2Cache();
                obj.name = path.Substring(path.LastIndexOf('/') + 1);
                panel = (AbstractPanel)obj.AddComponent(data.panelType ?? PanelType(obj.name));
                panel.uiID = uiID;
                panel.isTop = top;
                m_Open.Add(uiID, panel);
            }
            panel.transform.SetAsLastSibling();
            if (!panel.isTop)
            {
                foreach (AbstractPanel other in m_Open.Values)
                {
                    if (other.isTop)
                    {
                        other.transform.SetAsLastSibling();
                    }
                }
            }
            panel.Open(args ?? new object[0]);
            return panel;
        }

        private static Type PanelType(string name)
        {
            foreach (Type type in typeof(AbstractPanel).Assembly.GetTypes())
            {
                if (type.Name == name && typeof(AbstractPanel).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    return type;
                }
            }
            return typeof(BlankPanel);
        }
    }

    // Lifecycle: OnUIInit once, then OnPanelOpen(args) and OnOpen on every open; closing runs
    // OnClose and BeforDestroy, then destroys the panel.
    public class AbstractPanel : MonoBehaviour
    {
        internal int uiID;
        internal bool isTop;
        private bool m_Inited;
        private readonly List<KeyValuePair<int, OnEvent>> m_Events = new List<KeyValuePair<int, OnEvent>>();

        protected virtual void OnUIInit() { }

        protected virtual void OnPanelOpen(params object[] args) { }

        protected virtual void OnOpen() { }

        protected virtual void OnClose() { }

        protected virtual void BeforDestroy() { }

        internal virtual void AfterOpen() { }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        // Nothing is drawn, so a sprite is a blank one named like the request.
        public Sprite FindSprite(string name, bool b = false)
        {
            return NamedSprite(name);
        }

        // Removed when the panel closes.
        protected void RegisterEvent<T>(T key, OnEvent handler) where T : IConvertible
        {
            m_Events.Add(new KeyValuePair<int, OnEvent>(key.ToInt32(null), handler));
            EventSystem.S.Register(key, handler);
        }

        internal void Open(object[] args)
        {
            if (!m_Inited)
            {
                m_Inited = true;
                OnUIInit();
                InitPages(transform);
            }
            OnPanelOpen(args);
            OnOpen();
            AfterOpen();
        }

        // The panel's pages start right after the panel's own OnUIInit, so they find what it set up.
        static void InitPages(Transform t)
        {
            foreach (AbstractPage page in t.gameObject.GetComponents<AbstractPage>())
            {
                page.Init();
            }
            for (int i = 0; i < t.childCount; i++)
            {
                InitPages(t.GetChild(i));
            }
        }

        internal void Close()
        {
            OnClose();
            BeforDestroy();
            foreach (KeyValuePair<int, OnEvent> e in m_Events)
            {
                EventSystem.S.UnRegister(e.Key, e.Value);
            }
            m_Events.Clear();
            Destroy(gameObject);
        }

        internal static Sprite NamedSprite(string name)
        {
            return new Sprite { name = name };
        }
    }

    // A registered panel with no class of its own.
    internal class BlankPanel : AbstractPanel { }

    // Nothing is drawn, so the show and hide animations complete at once.
    public class AbstractAnimPanel : AbstractPanel
    {
        protected virtual void OnPanelShowComplete() { }

        protected virtual void OnPanelHideComplete() { }

        protected void HideSelfWithAnim()
        {
            OnPanelHideComplete();
        }

        internal override void AfterOpen()
        {
            OnPanelShowComplete();
        }
    }

    // A part of a panel, shown and hidden by the game; its panel runs OnUIInit once, after its own.
    public class AbstractPage : MonoBehaviour
    {
        private bool m_Inited;

        internal void Init()
        {
            if (m_Inited)
            {
                return;
            }
            m_Inited = true;
            OnUIInit();
        }

        protected virtual void OnUIInit() { }

        protected virtual void OnClose() { }

        public Sprite FindSprite(string name)
        {
            return AbstractPanel.NamedSprite(name);
        }
    }
}
