// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): 2D colliders and the Camera type, with
// only the members the game calls (UGUIImagePlus: PolygonCollider2D.OverlapPoint; Image.IsRaycastLocationValid's Camera).

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>Whether the world point lies inside the collider; a disabled or inactive collider holds no point.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            if (!isActiveAndEnabled) return false;
            return Contains(point);
        }

        internal virtual bool Contains(Vector2 worldPoint) { return false; }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] m_Points = new Vector2[0];

        /// <summary>The polygon's corners in the object's local space.</summary>
        public Vector2[] points
        {
            get { return (Vector2[])m_Points.Clone(); }
            set { m_Points = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override bool Contains(Vector2 worldPoint)
        {
            int n = m_Points.Length;
            if (n < 3) return false;
            Transform t = transform;
            Vector2[] world = new Vector2[n];
            // Only position and local scale apply; unlike Unity, rotation and the collider's
            // offset are ignored.
            for (int i = 0; i < n; i++)
                world[i] = t.position + Vector3.Scale(t.localScale, m_Points[i]);

            // Even-odd rule: count the edges a ray to +x crosses.
            bool inside = false;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                Vector2 a = world[i], b = world[j];
                if ((a.y > worldPoint.y) != (b.y > worldPoint.y)
                    && worldPoint.x < (b.x - a.x) * (worldPoint.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public class Camera : Behaviour
    {
    }
}
