/*
 * Registry that maps a trigger name to a function that builds a new trigger. The first creator
 * registered for a name wins, and later ones are logged and ignored. Create returns null for an
 * unknown name, and the step classes use that to skip the row.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TaskFactory : TSingleton<TaskFactory>
    {
        private Dictionary<string, TaskTriggerCreator> m_CreatorMap = new Dictionary<string, TaskTriggerCreator>();

        public delegate ITaskTrigger TaskTriggerCreator();

        public void RegisterCreator(string name, TaskTriggerCreator creator)
        {
            if (m_CreatorMap.ContainsKey(name))
            {
                Log.w("Already Add Creator for :" + name);
                return;
            }
            m_CreatorMap.Add(name, creator);
        }

        public ITaskTrigger Create(string name)
        {
            TaskTriggerCreator creator = null;
            if (m_CreatorMap.TryGetValue(name, out creator))
            {
                return creator();
            }
            return null;
        }
    }
}
