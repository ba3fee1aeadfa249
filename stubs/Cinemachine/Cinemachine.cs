// Stand-in for Cinemachine 2 (Cinemachine): a virtual camera with follow target, lens, framing transposer and 3D confiner; the brain moves the camera each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public float OrthographicSize;

        public static LensSettings Default => new LensSettings { OrthographicSize = 10f };
    }

    // A pipeline stage of a virtual camera; lives on the virtual camera's object or a child of it.
    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        // New raw camera position; deltaTime < 0 means no damping (snap).
        internal abstract Vector3 MutatePosition(CinemachineVirtualCamera vcam, Vector3 rawPosition, Quaternion rotation, float deltaTime, float aspect);
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private static readonly List<CinemachineVirtualCamera> Enabled = new List<CinemachineVirtualCamera>();

        public int m_Priority = 10;
        public Transform m_Follow;
        public LensSettings m_Lens = LensSettings.Default;

        private Transform _previousFollow;
        private bool _previousStateIsValid;
        private Vector3 _rawPosition;
        private Vector3 _finalPosition;

        public Transform Follow
        {
            get => m_Follow;
            set => m_Follow = value;
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponentInChildren<T>();

        private void OnEnable()
        {
            Enabled.Remove(this);
            Enabled.Add(this);
            _previousStateIsValid = false;
        }

        private void OnDisable()
        {
            Enabled.Remove(this);
        }

        // Highest priority wins; on a tie the most recently enabled one.
        internal static CinemachineVirtualCamera Active
        {
            get
            {
                CinemachineVirtualCamera best = null;
                foreach (var vcam in Enabled)
                    if (vcam != null && vcam.isActiveAndEnabled && (best == null || vcam.m_Priority >= best.m_Priority))
                        best = vcam;
                return best;
            }
        }

        internal Vector3 UpdateCameraState(float deltaTime, float aspect)
        {
            if (m_Follow != _previousFollow)
            {
                _previousFollow = m_Follow;
                _previousStateIsValid = false;
            }

            // Moved from outside (e.g. placed at a spawn point): start again from there.
            if (_previousStateIsValid && (transform.position - _finalPosition).sqrMagnitude > 1e-6f) _previousStateIsValid = false;
            if (!_previousStateIsValid)
            {
                _rawPosition = transform.position;
                deltaTime = -1f;
            }

            var rotation = transform.rotation;
            // Only the body stage runs here. No Aim or Noise stage follows, so the rotation always
            // comes from the virtual camera's own transform. Cinemachine instead runs a Body, Aim
            // and Noise pipeline.
            var body = GetCinemachineComponent<CinemachineComponentBase>();
            if (body != null && body.enabled && m_Follow != null)
                _rawPosition = body.MutatePosition(this, _rawPosition, rotation, deltaTime, aspect);

            _finalPosition = _rawPosition;
            var confiner = GetComponent<CinemachineConfiner>();
            if (confiner != null && confiner.enabled) _finalPosition += confiner.Correction(_rawPosition, deltaTime);

            _previousStateIsValid = true;
            transform.position = _finalPosition;
            return _finalPosition;
        }
    }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public Vector3 m_TrackedObjectOffset;
        public float m_LookaheadTime;
        public float m_LookaheadSmoothing;
        public bool m_LookaheadIgnoreY;
        public float m_XDamping = 1f;
        public float m_YDamping = 1f;
        public float m_ZDamping = 1f;
        /// <summary>
        /// The fields m_TargetMovementOnly, m_BiasX, m_BiasY and the lookahead fields are read by
        /// nothing here, so setting them changes nothing. In Cinemachine they shape damping, soft
        /// zones and lookahead.
        /// </summary>
        public bool m_TargetMovementOnly = true;
        public float m_ScreenX = 0.5f;
        public float m_ScreenY = 0.5f;
        public float m_CameraDistance = 10f;
        public float m_DeadZoneWidth;
        public float m_DeadZoneHeight;
        public float m_DeadZoneDepth;
        public bool m_UnlimitedSoftZone;
        public float m_SoftZoneWidth = 0.8f;
        public float m_SoftZoneHeight = 0.8f;
        public float m_BiasX;
        public float m_BiasY;

        // Puts the tracked point at (m_ScreenX, m_ScreenY) on screen, m_CameraDistance in front of the camera,
        // with per-axis dead zones and damping. Lookahead and soft zones are not modelled.
        internal override Vector3 MutatePosition(CinemachineVirtualCamera vcam, Vector3 rawPosition, Quaternion rotation, float deltaTime, float aspect)
        {
            var follow = vcam.Follow;
            var tracked = follow.position + follow.rotation * m_TrackedObjectOffset;
            // Framing always uses the orthographic size, even for a perspective camera.
            // Cinemachine sizes the frame from the field of view at the camera distance instead.
            float halfHeight = vcam.m_Lens.OrthographicSize;
            float halfWidth = halfHeight * aspect;
            var screenOffset = new Vector3((m_ScreenX - 0.5f) * 2f * halfWidth, (0.5f - m_ScreenY) * 2f * halfHeight, m_CameraDistance);
            var desired = tracked - rotation * screenOffset;
            if (deltaTime < 0f) return desired;

            var delta = Quaternion.Inverse(rotation) * (desired - rawPosition);
            delta.x = Damper.Damp(DeadZone(delta.x, m_DeadZoneWidth * halfWidth), m_XDamping, deltaTime);
            delta.y = Damper.Damp(DeadZone(delta.y, m_DeadZoneHeight * halfHeight), m_YDamping, deltaTime);
            delta.z = Damper.Damp(DeadZone(delta.z, m_DeadZoneDepth * 0.5f), m_ZDamping, deltaTime);
            return rawPosition + rotation * delta;
        }

        private static float DeadZone(float offset, float halfZone)
        {
            if (Mathf.Abs(offset) <= halfZone) return 0f;
            return offset - Mathf.Sign(offset) * halfZone;
        }
    }

    // Confine3D: keeps the camera position inside the bounding volume.
    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider m_BoundingVolume;
        public float m_Damping;
        private Vector3 _previousDisplacement;

        internal Vector3 Correction(Vector3 position, float deltaTime)
        {
            if (m_BoundingVolume == null || !m_BoundingVolume.enabled || !m_BoundingVolume.gameObject.activeInHierarchy) return Vector3.zero;
            var displacement = m_BoundingVolume.ClosestPoint(position) - position;
            if (m_Damping > 0f && deltaTime >= 0f)
            {
                var delta = displacement - _previousDisplacement;
                delta = new Vector3(Damper.Damp(delta.x, m_Damping, deltaTime), Damper.Damp(delta.y, m_Damping, deltaTime),
                    Damper.Damp(delta.z, m_Damping, deltaTime));
                displacement = _previousDisplacement + delta;
            }

            _previousDisplacement = displacement;
            return displacement;
        }
    }

    // Runs the active virtual camera once per frame (in LateUpdate, or earlier when ManualUpdate is called)
    // and puts its result on this object's transform and Camera.
    public class CinemachineBrain : MonoBehaviour
    {
        private int _lastUpdateFrame = -1;

        public Camera OutputCamera => GetComponent<Camera>();

        public void ManualUpdate()
        {
            if (_lastUpdateFrame == Time.frameCount) return;
            _lastUpdateFrame = Time.frameCount;
            // The brain cuts straight to the active camera with no blend, whereas Cinemachine's
            // brain blends between virtual cameras.
            var vcam = CinemachineVirtualCamera.Active;
            if (vcam == null) return;
            var camera = OutputCamera;
            float aspect = camera != null && camera.aspect > 0f ? camera.aspect : 16f / 9f;
            transform.position = vcam.UpdateCameraState(Time.deltaTime, aspect);
            transform.rotation = vcam.transform.rotation;
            // Only the orthographic size reaches the Camera. Cinemachine's brain also applies the
            // field of view and clip planes from the lens.
            if (camera != null) camera.orthographicSize = vcam.m_Lens.OrthographicSize;
        }

        private void LateUpdate()
        {
            ManualUpdate();
        }
    }

    internal static class Damper
    {
        private const float LogNegligibleResidual = -4.605170186f; // ln(0.01)

        // The part of 'initial' to cover this frame so that 99% is covered after dampTime seconds.
        public static float Damp(float initial, float dampTime, float deltaTime)
        {
            if (dampTime < 0.0001f || Mathf.Abs(initial) < 0.0001f) return initial;
            if (deltaTime < 0.0001f) return 0f;
            return initial * (1f - Mathf.Exp(LogNegligibleResidual * deltaTime / dampTime));
        }
    }
}

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        public static bool IsNaN(this Vector3 v)
        {
            return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);
        }
    }
}
