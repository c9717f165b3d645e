/*
 * Plays pooled particle effects. InitMgr must run first: it loads three prefabs synchronously and
 * registers each as a pool in GameObjectPoolMgr. PlayEffect and PlayShockWaveEffect then allocate
 * instances from those pools by name and place them in the scene.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EffectControl : TMonoSingleton<EffectControl> {

        [SerializeField]
        Transform m_EffectRoot;

        ResLoader m_ResLoader;
        public void InitMgr()
        {
            m_ResLoader = ResLoader.Allocate("EffectControl");
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Eff_Click", m_ResLoader.LoadSync("Eff_Click") as GameObject, 20, 10);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool( "EndEatEffect",(m_ResLoader.LoadSync ("EndEatEffect") as GameObject ),20,10);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("ShockWave", (m_ResLoader.LoadSync("ShockWave") as GameObject),50,20);
        }

        protected void PlayParticleSystem(GameObject p, Vector3 position, Transform root)
        {
            p.transform.SetParent(root);
            p.transform.position = position;
            p.SetActive(true);
            // Inactive children are included here, and Clear before Play restarts each system, so
            // a reused pooled object shows no leftover particles.
            ParticleSystem[] pss = p.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i].Clear();
                pss[i].Play();
            }
        }

        protected void PlayParticleSystem(GameObject p, Vector3 position, Vector3 rotation, Transform root)
        {
            p.transform.SetParent(root);
            p.transform.position = position;
            p.transform.eulerAngles = rotation;
            p.SetActive(true);
            ParticleSystem[] pss = p.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i].Clear();
                pss[i].Play();
            }
        }


        /// <summary>
        /// Unlike the other overloads, this one neither activates the object nor includes inactive
        /// child systems, and it places the effect at the root's world position.
        /// </summary>
        protected void PlayParticleSystem(GameObject p, Transform root)
        {
            p.transform.SetParent(root);
            p.transform.position = root.position;
            ParticleSystem[] pss = p.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i].Clear();
                pss[i].Play();
            }
        }
        /// <summary>
        /// 播放某个效果 一个挂载脚本控制一个效果播放控制
        /// </summary>
        /// <param name="parentTrs">特效根节点(当前面板的根节点,挂载此脚本的节点会被赋值放缩并决定层级关系)</param>
        /// <param name="localPosition">特效挂载的位置</param>
        /// <param name="effectname">资源名称</param>
        public void PlayEffect( Transform parentTrs,Vector3 localPosition, string effectname)
        {
            GameObject effect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(effectname);
            // ParticleCtrller is added once per pooled object; later allocations of the same
            // object find it already present.
            if (!effect.GetComponent<ParticleCtrller>())
            {
                effect.AddComponent<ParticleCtrller>();
            }
            effect.transform.SetParent(parentTrs);
            // Position is local to parentTrs and scale is reset to one, so the parent's scale
            // decides the effect's size.
            effect.transform.localPosition = localPosition;
            effect.transform.localScale = Vector3.one;
        }
        public void PlayEndEatEffectAt(Transform parentTrs, Vector3 localPosition )
        {
            PlayEffect( parentTrs, localPosition, "EndEatEffect");
        }

        public void PlayShockWaveEffect(Vector3 position)
        {
            var effect =TMonoSingleton<GameObjectPoolMgr>.S.Allocate( "ShockWave");
            effect.transform.SetParent(m_EffectRoot );
            // Height is fixed at 5 and z is pushed forward by 7: a hit at (3, 0, 10) places the
            // wave at (3, 5, 17).
            effect.transform.position = new Vector3(position.x,5f,position.z+7);
            // The prefab needs a ParticleSystem on its root object, not only on its children.
            ParticleSystem particle = effect.transform.GetComponent<ParticleSystem>();
            particle.Clear();
            particle.Play();
        }

    }
}
