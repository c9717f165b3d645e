// Replacement for the Ixberex framework: the toast, the list views and the guide's node finders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    // The toast: its message goes to the console.
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Debug.Log("[Message] " + msg);
        }
    }

    // A list of cells "Cell0", "Cell1"… under the view; each shown cell goes through the renderer
    // with its index. Cells beyond the count are hidden and kept.
    public class IUListView : MonoBehaviour
    {
        private readonly List<GameObject> m_Cells = new List<GameObject>();
        private Action<Transform, int> m_Renderer;

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_Renderer = renderer;
        }

        public void SetDataCount(int count)
        {
            while (m_Cells.Count < count)
            {
                GameObject cell = (GameObject)Instantiate(Resources.Load("ListCell"), transform);
                cell.name = "Cell" + m_Cells.Count;
                m_Cells.Add(cell);
            }
            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].SetActive(i < count);
                if (i < count && m_Renderer != null)
                {
                    m_Renderer(m_Cells[i].transform, i);
                }
            }
        }
    }

    public class IUListItemView : MonoBehaviour { }

    public class UListItemView : MonoBehaviour { }

    public interface IUINodeFinder
    {
        Transform FindNode(bool includeInactive);
    }

    // A node by its path inside an open panel, the panel named like its prefab ("GamingPanel").
    public class UINodeFinder : IUINodeFinder
    {
        private readonly string m_PanelName;
        private readonly string m_NodePath;

        public UINodeFinder(string panelName, string nodePath)
        {
            m_PanelName = panelName;
            m_NodePath = nodePath;
        }

        // Find sees inactive nodes as well, so the flag changes nothing.
        public Transform FindNode(bool includeInactive)
        {
            return FindTransformInPanel(m_PanelName, m_NodePath);
        }

        public static Transform FindTransformInPanel(string panelName, string nodePath)
        {
            AbstractPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(panelName);
            return panel == null ? null : panel.transform.Find(nodePath);
        }
    }
}
