// Stand-in for UnityEngine's Ray2D (the engine can't be had here).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Ray2D
    {
        [SerializeField] private Vector2 m_Origin;
        [SerializeField] private Vector2 m_Direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector2 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector2 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        /// <summary>
        /// Unlike Unity's Ray2D, this stub has no GetPoint method.
        /// </summary>
        public override string ToString() { return "Origin: " + m_Origin.ToString() + ", Dir: " + m_Direction.ToString(); }
    }
}
