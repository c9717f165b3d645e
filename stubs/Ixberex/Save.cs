// Replacement for the Ixberex framework: save data kept as JSON (LitJson) in the working folder, with autosave.
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    // Shared by the data objects of one save: set when any of them changes.
    public class DataDirtyRecorder
    {
        internal bool isDirty;
    }

    // Saved through its public fields and properties; built with its public parameterless constructor.
    public class IDataClass
    {
        private DataDirtyRecorder m_Recorder;

        internal DataDirtyRecorder recorder { get { return m_Recorder; } }

        protected void SetDirtyRecorder(DataDirtyRecorder recorder) { m_Recorder = recorder; }

        protected void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.isDirty = true;
            }
        }

        public virtual void InitWithEmptyData() { }

        public virtual void OnDataLoadFinish() { }
    }

    // T lives in <persistentDataPath>/<T's class name>.save.json.
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        public static T data { get; private set; }

        private static string path { get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".save.json"); } }

        // BigInteger is saved as its digit string, EInt as a number.
        static DataClassHandler()
        {
            JsonMapper.RegisterExporter<BigInteger>((v, w) => w.Write(v.ToString()));
            JsonMapper.RegisterImporter<string, BigInteger>(s => new BigInteger(s));
            JsonMapper.RegisterExporter<EInt>((v, w) => w.Write((int)v));
            JsonMapper.RegisterImporter<int, EInt>(v => v);
        }

        protected void Load()
        {
            if (File.Exists(path))
            {
                data = JsonMapper.ToObject<T>(File.ReadAllText(path));
            }
            else
            {
                data = new T();
                data.InitWithEmptyData();
            }
            data.OnDataLoadFinish();
        }

        // Checks once a second of real time and writes dirty data; also writes on pause and on quit.
        protected void EnableAutoSave()
        {
            DataAutoSaver saver = new GameObject("[DataClassHandler " + typeof(T).Name + "]").AddComponent<DataAutoSaver>();
            saver.isDirty = () => data.recorder != null && data.recorder.isDirty;
            saver.save = Save;
        }

        private static void Save()
        {
            if (data.recorder != null)
            {
                data.recorder.isDirty = false;
            }
            File.WriteAllText(path, JsonMapper.ToJson(data));
        }
    }

    internal class DataAutoSaver : MonoBehaviour
    {
        internal Func<bool> isDirty;
        internal Action save;
        private float m_Elapsed;

        private void Update()
        {
            m_Elapsed += Time.unscaledDeltaTime;
            if (m_Elapsed < 1f)
            {
                return;
            }
            m_Elapsed = 0f;
            if (isDirty())
            {
                save();
            }
        }

        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                save();
            }
        }

        private void OnApplicationQuit() { save(); }
    }
}
