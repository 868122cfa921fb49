// Stand-in for UnityEngine.Physics: rays against the colliders of active objects, and
// OnTriggerEnter sent to both objects once when a trigger starts to overlap another collider.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// Rays end this far from their origin, unlike Unity's Raycast without a maxDistance, which
        /// has no limit.
        /// </summary>
        const float RayLength = 10000f;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static HashSet<long> overlapping = new HashSet<long>();

        /// <summary>
        /// The nearest enabled collider along the ray. A collider that the ray starts inside is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 end = origin + direction.normalized * RayLength;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                Vector3 start, stop, onRay, onShape;
                float radius;
                c.GetShape(out start, out stop, out radius);
                ClosestPoints(origin, origin, start, stop, out onRay, out onShape);
                if (Vector3.Distance(origin, onShape) <= radius)
                {
                    continue;
                }
                ClosestPoints(origin, end, start, stop, out onRay, out onShape);
                float gap = Vector3.Distance(onRay, onShape);
                if (gap > radius)
                {
                    continue;
                }
                float distance = Vector3.Distance(origin, onRay) - Mathf.Sqrt(radius * radius - gap * gap);
                if (!found || distance < hitInfo.distance)
                {
                    found = true;
                    hitInfo.collider = c;
                    hitInfo.distance = distance;
                    hitInfo.point = origin + direction.normalized * distance;
                }
            }
            return found;
        }

        internal static void SendTriggers()
        {
            List<Collider> colliders = LiveColliders();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair needs only one trigger, with no Rigidbody on either object, unlike
                    // Unity, which sends trigger messages only when at least one of the two has a
                    // Rigidbody; OnTriggerStay and OnTriggerExit are never sent here.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b))
                    {
                        continue;
                    }
                    long pair = (long)a.instanceId << 32 | (uint)b.instanceId;
                    now.Add(pair);
                    if (!overlapping.Contains(pair))
                    {
                        Send(a.gameObject, b);
                        Send(b.gameObject, a);
                    }
                }
            }
            overlapping = now;
        }

        static void Send(GameObject receiver, Collider other)
        {
            foreach (Component c in receiver.components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && receiver.activeInHierarchy)
                {
                    Engine.Call(behaviour, "OnTriggerEnter", other);
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0, a1, b0, b1, onA, onB;
            float ra, rb;
            a.GetShape(out a0, out a1, out ra);
            b.GetShape(out b0, out b1, out rb);
            ClosestPoints(a0, a1, b0, b1, out onA, out onB);
            return Vector3.Distance(onA, onB) <= ra + rb;
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                foreach (Component c in go.components)
                {
                    Collider collider = c as Collider;
                    if (collider != null && collider.IsLive)
                    {
                        found.Add(collider);
                    }
                }
            }
            return found;
        }

        /// <summary>The closest points between segments p1-q1 and p2-q2.</summary>
        static void ClosestPoints(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s = 0f, t = 0f;
            if (a > 1E-06f || e > 1E-06f)
            {
                if (a <= 1E-06f)
                {
                    t = Mathf.Clamp01(f / e);
                }
                else
                {
                    float c = Vector3.Dot(d1, r);
                    if (e <= 1E-06f)
                    {
                        s = Mathf.Clamp01(-c / a);
                    }
                    else
                    {
                        float b = Vector3.Dot(d1, d2);
                        float denominator = a * e - b * b;
                        s = denominator != 0f ? Mathf.Clamp01((b * f - c * e) / denominator) : 0f;
                        t = (b * s + f) / e;
                        if (t < 0f)
                        {
                            t = 0f;
                            s = Mathf.Clamp01(-c / a);
                        }
                        else if (t > 1f)
                        {
                            t = 1f;
                            s = Mathf.Clamp01((b - c) / a);
                        }
                    }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        internal static void Restart()
        {
            overlapping.Clear();
        }
    }
}
