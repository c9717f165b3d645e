// Replacement for the Ixberex framework: the guide (steps from data/guide.txt), its commands and triggers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public interface ITrigger
    {
        bool isReady { get; }

        void SetParam(object[] param);

        void Start(Action<bool, ITrigger> l);

        void Stop();
    }

    public abstract class AbstractGuideCommand
    {
        internal GuideMgr mgr;

        public virtual void SetParam(object[] pv) { }

        protected virtual void OnStart() { }

        // forceClean: the step is dropped rather than done.
        protected virtual void OnFinish(bool forceClean) { }

        // Ends the step this command belongs to.
        protected void FinishStep()
        {
            mgr.FinishStep(this);
        }

        internal void Start() { OnStart(); }

        internal void Finish(bool forceClean) { OnFinish(forceClean); }
    }

    // One step a row: ID, Guide (the guide it belongs to), Triggers, Commands. A cell lists classes
    // split by ';', each with its parameters in brackets split by ',': "DelayTrigger(2)". A
    // parameter "@Panel/path/to/node" is a node finder in that panel; any other is a string.
    public class TDGuide
    {
        public int id;
        public int guide;
        public string triggers = "";
        public string commands = "";
    }

    public static class TDGuideTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "guide");
        public static TDTableMetaData metaData { get { return m_MetaData; } }

        public static readonly List<TDGuide> dataList = new List<TDGuide>();

        public static void Parse(byte[] fileData)
        {
            dataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int[] fIndex = dataR.GetFieldIndex(new Dictionary<string, int> { { "ID", 0 }, { "Guide", 1 }, { "Triggers", 2 }, { "Commands", 3 } });
            for (int row = dataR.GetRowCount(); row > 0; row--)
            {
                TDGuide item = new TDGuide();
                int column;
                while (-1 != (column = dataR.MoreFieldOnRow()))
                {
                    switch (fIndex[column])
                    {
                        case 0: item.id = dataR.ReadInt(); break;
                        case 1: item.guide = dataR.ReadInt(); break;
                        case 2: item.triggers = dataR.ReadString(); break;
                        case 3: item.commands = dataR.ReadString(); break;
                    }
                }
                dataList.Add(item);
            }
        }
    }

    // Runs the steps in file order. A step's commands start when all its triggers are ready (at
    // once with none); FinishStep ends the step and the next one begins. A guide is saved as done
    // (PlayerPrefs "guide_<Guide>") when its last step ends; after a restart an unfinished guide
    // starts again from its first step.
    public class GuideMgr : TMonoSingleton<GuideMgr>
    {
        private readonly Dictionary<string, Type> m_TriggerTypes = new Dictionary<string, Type>();
        private readonly Dictionary<string, Type> m_CommandTypes = new Dictionary<string, Type>();
        private int m_Index = -1;
        private List<ITrigger> m_Triggers = new List<ITrigger>();
        private List<AbstractGuideCommand> m_Commands = new List<AbstractGuideCommand>();
        private bool m_Finishing;

        public void RegisterGuideTrigger(Type type)
        {
            m_TriggerTypes[type.Name] = type;
        }

        public void RegisterGuideCommand(Type type)
        {
            m_CommandTypes[type.Name] = type;
        }

        public void StartGuideTrack()
        {
            BeginStep(0);
            CheckTriggers();
        }

        // The next step's triggers listen before this step's commands finish, so they hear what
        // those commands send on finishing (DelayTrigger and OnGuideNextRefresh).
        internal void FinishStep(AbstractGuideCommand command)
        {
            if (!m_Commands.Contains(command))
            {
                return;
            }
            List<AbstractGuideCommand> done = m_Commands;
            m_Commands = new List<AbstractGuideCommand>();
            TDGuide step = TDGuideTable.dataList[m_Index];
            Log.i("Guide step done: " + step.id);
            if (m_Index + 1 >= TDGuideTable.dataList.Count || TDGuideTable.dataList[m_Index + 1].guide != step.guide)
            {
                PlayerPrefs.SetInt("guide_" + step.guide, 1);
                PlayerPrefs.Save();
            }
            BeginStep(m_Index + 1);
            m_Finishing = true;
            foreach (AbstractGuideCommand c in done)
            {
                c.Finish(false);
            }
            m_Finishing = false;
            CheckTriggers();
        }

        private void BeginStep(int index)
        {
            List<TDGuide> steps = TDGuideTable.dataList;
            while (index < steps.Count && PlayerPrefs.GetInt("guide_" + steps[index].guide, 0) == 1)
            {
                index++;
            }
            m_Index = index;
            if (index >= steps.Count)
            {
                Log.i("Guide: no step left");
                return;
            }
            foreach (object obj in Create(steps[index].triggers, m_TriggerTypes))
            {
                m_Triggers.Add((ITrigger)obj);
            }
            foreach (ITrigger t in m_Triggers.ToArray())
            {
                t.Start(OnTriggerChange);
            }
        }

        private void OnTriggerChange(bool ready, ITrigger trigger)
        {
            if (ready && m_Triggers.Contains(trigger))
            {
                CheckTriggers();
            }
        }

        private void CheckTriggers()
        {
            if (m_Finishing || m_Index >= TDGuideTable.dataList.Count || m_Commands.Count > 0)
            {
                return;
            }
            foreach (ITrigger t in m_Triggers)
            {
                if (!t.isReady)
                {
                    return;
                }
            }
            foreach (ITrigger t in m_Triggers)
            {
                t.Stop();
            }
            m_Triggers.Clear();
            Log.i("Guide step starts: " + TDGuideTable.dataList[m_Index].id);
            foreach (object obj in Create(TDGuideTable.dataList[m_Index].commands, m_CommandTypes))
            {
                ((AbstractGuideCommand)obj).mgr = this;
                m_Commands.Add((AbstractGuideCommand)obj);
            }
            foreach (AbstractGuideCommand c in m_Commands.ToArray())
            {
                c.Start();
            }
        }

        // "A;B(x,@Panel/node)": an object of each registered class, its parameters set.
        private static List<object> Create(string cell, Dictionary<string, Type> types)
        {
            List<object> list = new List<object>();
            foreach (string entry in cell.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int open = entry.IndexOf('(');
                string name = (open < 0 ? entry : entry.Substring(0, open)).Trim();
                Type type;
                if (!types.TryGetValue(name, out type))
                {
                    Log.e("Guide: class not registered: " + name);
                    continue;
                }
                List<object> param = new List<object>();
                if (open >= 0)
                {
                    foreach (string p in entry.Substring(open + 1).TrimEnd(')', ' ').Split(','))
                    {
                        string s = p.Trim();
                        int slash = s.IndexOf('/');
                        if (s.StartsWith("@"))
                        {
                            param.Add(new UINodeFinder(s.Substring(1, slash - 1), s.Substring(slash + 1)));
                        }
                        else
                        {
                            param.Add(s);
                        }
                    }
                }
                object obj = Activator.CreateInstance(type);
                if (obj is ITrigger)
                {
                    ((ITrigger)obj).SetParam(param.ToArray());
                }
                else
                {
                    ((AbstractGuideCommand)obj).SetParam(param.ToArray());
                }
                list.Add(obj);
            }
            return list;
        }
    }
}
