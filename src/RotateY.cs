using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins a transform endlessly around its local Y axis. A duration of 5 gives 72 degrees a second.
/// </summary>
public class RotateY : MonoBehaviour
{
    [SerializeField]
    private Transform m_object;

    private Tweener m_Tweener;
    [SerializeField]
    private float m_Duration = 5;
    public void OnEnable()
    {
        StartAnim(m_object);
    }

    /// <summary>
    /// With no target given, the component's own transform spins. A spin already running is
    /// stopped first.
    /// </summary>
    public void StartAnim(Transform target)
    {
        Stop();
        if (target == null)
        {
            target = this.transform;
        }
        m_Tweener = target.DORotate(new Vector3(0, -360, 0), m_Duration, RotateMode.LocalAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
    }

    public void Stop()
    {
        if (m_Tweener != null)
        {
            // Kill(false) stops the tween where it is instead of jumping to its end.
            m_Tweener.Kill(false);
        }
    }
}
