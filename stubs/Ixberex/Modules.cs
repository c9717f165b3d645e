// Replacement for the Ixberex framework: modules, their host, and the start process that runs nodes in order.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public abstract class AbstractModule
    {
        protected virtual void OnComAwake() { }

        public virtual void OnComLateUpdate(float dt) { }

        internal void AwakeCom() { OnComAwake(); }
    }

    public class ModuleHost<T> : TMonoSingleton<T> where T : ModuleHost<T>
    {
        private readonly List<AbstractModule> m_Modules = new List<AbstractModule>();

        public C AddCom<C>() where C : AbstractModule, new()
        {
            C com = new C();
            m_Modules.Add(com);
            com.AwakeCom();
            return com;
        }

        public C GetCom<C>() where C : AbstractModule
        {
            foreach (AbstractModule com in m_Modules)
            {
                if (com is C)
                {
                    return (C)com;
                }
            }
            return null;
        }

        // Modules added during the loop get their first call in the same frame.
        private void LateUpdate()
        {
            for (int i = 0; i < m_Modules.Count; i++)
            {
                m_Modules[i].OnComLateUpdate(Time.deltaTime);
            }
        }
    }

    public class ExecuteNode
    {
        public bool isFinish;

        public virtual void OnBegin() { }

        public virtual void OnExecute() { }
    }

    // Each frame: the current node begins, or executes if it has begun; a finished node hands over
    // to the next one at once. The finish listener runs after the last node.
    public abstract class AbstractStartProcess : AbstractModule
    {
        private readonly List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        private int m_Index;
        private bool m_Begun;
        private Action m_OnFinish;

        protected abstract void InitExechuteContainer();

        protected void Append(ExecuteNode node) { m_Nodes.Add(node); }

        public void SetFinishListener(Action onFinish) { m_OnFinish = onFinish; }

        protected override void OnComAwake() { InitExechuteContainer(); }

        public override void OnComLateUpdate(float dt)
        {
            while (m_Index < m_Nodes.Count)
            {
                ExecuteNode node = m_Nodes[m_Index];
                if (m_Begun)
                {
                    node.OnExecute();
                }
                else
                {
                    m_Begun = true;
                    node.OnBegin();
                }
                if (!node.isFinish)
                {
                    return;
                }
                m_Index++;
                m_Begun = false;
                if (m_Index == m_Nodes.Count && m_OnFinish != null)
                {
                    m_OnFinish();
                }
            }
        }
    }
}
