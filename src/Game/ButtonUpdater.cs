/*
 * Creates ButtonUpdater instances by class name through reflection and caches one per name in a
 * static map shared by all callers.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class ButtonUpdater {

        public ButtonUpdater()
        {

        }

        protected static Dictionary<string, ButtonUpdater> m_UpdaterMap = new Dictionary<string, ButtonUpdater>();
        public static ButtonUpdater GetUpdater(string name)
        {
            ButtonUpdater updater = null;

            // A failed creation stores null under that name, so later calls return null without
            // trying again.
            if (!m_UpdaterMap.TryGetValue(name, out updater))
            {
                updater = CreateButtonUpdater(name);
                m_UpdaterMap.Add(name, updater);
            }

            return updater;
        }
            protected static ButtonUpdater CreateButtonUpdater(string className)
            {
                if (string.IsNullOrEmpty(className))
                    return null;

                // The name must be one Type.GetType can resolve, such as a namespace-qualified
                // name in this assembly.
                System.Type type = System.Type.GetType(className);

                if (type == null)
                {
                    Log.e("Not Find ButtonUpdater Class:" + className);
                    return null;
                }

                try
                {
                    // Passing true allows a non-public parameterless constructor; a type not
                    // derived from ButtonUpdater yields null.
                    object instance = System.Activator.CreateInstance(type, true);

                    return instance as ButtonUpdater;
                }
                catch (System.Exception e)
                {
                    Log.e(e);
                }

                return null;
            }
        

    }
}
