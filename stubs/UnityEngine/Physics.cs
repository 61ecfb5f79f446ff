// Stand-in for the Unity 4 engine (UnityEngine): rigid bodies under gravity, sphere colliders,
// collision messages, ray casts and a perspective camera. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        Vector3 m_Force;
        Vector3 m_Torque;

        public void AddForce(Vector3 force)
        {
            m_Force += force;
        }

        public void AddTorque(Vector3 torque)
        {
            m_Torque += torque;
        }

        internal void Move(float deltaTime)
        {
            if (isKinematic || deltaTime <= 0f)
                return;
            velocity += m_Force / mass * deltaTime + (useGravity ? Physics.gravity * deltaTime : Vector3.zero);
            // Torque is divided by mass here and spin never slows; Unity divides torque by the
            // inertia tensor and applies an angular drag of 0.05 by default.
            angularVelocity += m_Torque / mass * deltaTime;
            m_Force = Vector3.zero;
            m_Torque = Vector3.zero;
            transform.position += velocity * deltaTime;
            Vector3 turn = angularVelocity * (deltaTime / Mathf.Deg2Rad);
            transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static readonly HashSet<KeyValuePair<SphereCollider, SphereCollider>> s_Touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

        static List<SphereCollider> LiveColliders()
        {
            List<SphereCollider> colliders = new List<SphereCollider>();
            foreach (GameObject go in Engine.s_Objects)
            {
                SphereCollider sphere = go.GetComponent<SphereCollider>();
                if (sphere != null && sphere.enabled && go.activeInHierarchy)
                    colliders.Add(sphere);
            }
            return colliders;
        }

        // The nearest enabled collider that the ray enters; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (SphereCollider sphere in LiveColliders())
            {
                Vector3 offset = ray.origin - sphere.worldCenter;
                float b = Vector3.Dot(offset, ray.direction);
                float c = Vector3.Dot(offset, offset) - sphere.radius * sphere.radius;
                float discriminant = b * b - c;
                if (c <= 0f || discriminant < 0f)
                    continue;
                float distance = -b - (float)Math.Sqrt(discriminant);
                if (distance >= 0f && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = sphere;
                    hitInfo.point = ray.origin + ray.direction * distance;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Simulate(float deltaTime)
        {
            foreach (GameObject go in Engine.s_Objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy)
                    body.Move(deltaTime);
            }

            List<SphereCollider> colliders = LiveColliders();
            HashSet<KeyValuePair<SphereCollider, SphereCollider>> touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    if (!IsDynamic(a) && !IsDynamic(b))
                        continue;
                    if (Vector3.Distance(a.worldCenter, b.worldCenter) > a.radius + b.radius)
                        continue;
                    KeyValuePair<SphereCollider, SphereCollider> pair = new KeyValuePair<SphereCollider, SphereCollider>(a, b);
                    touching.Add(pair);
                    if (s_Touching.Contains(pair))
                        continue;
                    // Only the entering message is sent here, and the bodies pass through each
                    // other; Unity also pushes them apart and sends OnCollisionStay and
                    // OnCollisionExit.
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
        }

        static bool IsDynamic(Collider collider)
        {
            Rigidbody body = collider.rigidbody;
            return body != null && !body.isKinematic;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        float HalfHeight { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (2f * position.x / Screen.width - 1f) * HalfHeight * Aspect;
            float y = (2f * position.y / Screen.height - 1f) * HalfHeight;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (local.z * HalfHeight * Aspect) + 1f) * 0.5f * Screen.width,
                (local.y / (local.z * HalfHeight) + 1f) * 0.5f * Screen.height,
                local.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 here; Unity gives the size of the actual window or display.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }
}
