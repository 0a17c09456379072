// Stand-in for UnityEngine's Plane (the engine can't be had here).
using System;

namespace UnityEngine
{
    /// The plane of points p with Dot(normal, p) + distance == 0.
    [Serializable]
    public struct Plane
    {
        [SerializeField] private Vector3 m_Normal;
        [SerializeField] private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }
        public Plane(Vector3 inNormal, float d)
        {
            m_Normal = inNormal.normalized;
            m_Distance = d;
        }
        public Plane(Vector3 a, Vector3 b, Vector3 c)
        {
            m_Normal = Vector3.Cross(b - a, c - a).normalized;
            m_Distance = -Vector3.Dot(m_Normal, a);
        }

        /// <summary>
        /// Unlike Unity's Plane, this stub has no public distance property, so the stored offset
        /// can be read only indirectly, through GetDistanceToPoint or ToString.
        /// </summary>
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }

        public void Set3Points(Vector3 a, Vector3 b, Vector3 c)
        {
            m_Normal = Vector3.Cross(b - a, c - a).normalized;
            m_Distance = -Vector3.Dot(m_Normal, a);
        }
        public void Flip()
        {
            m_Normal = -m_Normal;
            m_Distance = -m_Distance;
        }
        public Plane flipped { get { return new Plane(-m_Normal, -m_Distance); } }

        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(m_Normal, point) + m_Distance; }
        public bool SameSide(Vector3 inPt0, Vector3 inPt1)
        {
            float d0 = GetDistanceToPoint(inPt0);
            float d1 = GetDistanceToPoint(inPt1);
            return (d0 > 0f && d1 > 0f) || (d0 <= 0f && d1 <= 0f);
        }

        // Gives false with enter 0 for a ray parallel to the plane, and false with a negative enter for a plane behind the ray.
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(vdot, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }

        public override string ToString() { return "(normal:" + m_Normal.ToString() + ", distance:" + m_Distance.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ")"; }
    }
}
