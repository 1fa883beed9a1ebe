// Stand-in for the Unity engine's physics components: Collider, BoxCollider and Rigidbody. No physics
// runs: colliders keep whether they are enabled and their box; a rigidbody keeps its settings, and its
// forces and torques add to its velocities, which nothing moves the body by.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null; } }
    }

    /// <summary>A box of size around center, in the object's own space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        /// <summary>When set, torques no longer change the angular velocity.</summary>
        public bool freezeRotation;

        static Vector3 Change(Vector3 amount, float mass, ForceMode mode)
        {
            return mode == ForceMode.Force || mode == ForceMode.Impulse ? amount / (mass > 0f ? mass : 1f) : amount;
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mass, mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic && !freezeRotation) angularVelocity += Change(torque, mass, mode); }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform != null ? transform.rotation * torque : torque); }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }
}
