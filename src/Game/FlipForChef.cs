/*
 * Sets this particle system to a 10-by-1 texture-sheet strip with doubled lifetime. It mirrors the
 * strip horizontally according to how the object three levels up is rotated about Y.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    public class FlipForChef : MonoBehaviour
    {
        private Transform m_LastParent;
        private ParticleSystem ps;
        public float flipU;
        private void Start()
        {
            ps = this.GetComponent<ParticleSystem>();
           
            // Needs at least three ancestors, because the great-grandparent's rotation decides the
            // flip.
            m_LastParent = transform.parent.parent.parent;
            ParticleSystem.MainModule main = ps.main;

            main.startLifetimeMultiplier = 2f;
            ParticleSystem.TextureSheetAnimationModule Ts = ps.textureSheetAnimation;
            Ts.enabled = true;
            Ts.numTilesX = 10;
            Ts.numTilesY = 1;
            Vector3 rotateEuler = m_LastParent.transform.rotation.eulerAngles;
            // A Y angle strictly between 0 and 100 sets flipU to 1.
            if (rotateEuler.y > 0 & rotateEuler.y < 100)
            {
                flipU = 1;
                Ts.flipU = flipU;
            }
            else if (rotateEuler.y > -180 & rotateEuler.y < 0)
            {
                flipU = 0;
                Ts.flipU = flipU;
            }
        }
    }
}
