// Stand-in for DOTween (DG.Tweening): the DOTweenPath and DOTweenAnimation components, as data src reads and sets.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // The path the dishes follow; src builds the tween itself with DOPath.
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1;
        public PathType pathType;
        public PathMode pathMode;
        public List<Vector3> wps = new List<Vector3>();
    }

    // A diner's walk animation. Its tween is set up in the editor and none is here, so play and pause change
    // nothing.
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;

        public void DOPlay() { }

        public void DOPause() { }
    }
}
