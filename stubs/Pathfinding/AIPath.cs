// Stand-in for the A* Pathfinding Project (Pathfinding): AIPath walks straight to its destination; there is no graph.
using System;
using UnityEngine;

namespace Pathfinding
{
    // AIPath takes its destination from this component's target.
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }

    public class AIPath : MonoBehaviour
    {
        const float EndReachedDistance = 0.2f;
        // A new path is searched this often; each path reports its end once.
        const float RepathRate = 0.5f;

        public float maxSpeed = 5;
        public bool canMove = true;

        Vector3 m_Destination;
        float m_Repath;
        bool m_Reported;

        protected virtual void Update()
        {
            AIDestinationSetter setter = GetComponent<AIDestinationSetter>();
            if (setter != null && setter.target != null)
            {
                m_Destination = setter.target.position;
            }
            if (!canMove)
            {
                return;
            }
            m_Repath -= Time.deltaTime;
            if (m_Repath <= 0)
            {
                m_Repath = RepathRate;
                m_Reported = false;
            }
            float distance = Vector3.Distance(transform.position, m_Destination);
            float step = maxSpeed * Time.deltaTime;
            if (distance > EndReachedDistance)
            {
                transform.position = transform.position + (m_Destination - transform.position) * Math.Min(step / distance, 1);
                distance = Math.Max(distance - step, 0);
            }
            if (distance > EndReachedDistance)
            {
                m_Reported = false;
            }
            else if (!m_Reported)
            {
                m_Reported = true;
                OnTargetReached();
            }
        }

        public virtual void OnTargetReached() { }
    }
}
