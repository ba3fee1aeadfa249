// Stand-in for the asset-store camera-shake package the game shakes its camera with (its CameraShake component, not the
// game's own code): only CameraShake.ShakeAll, which Logic_Camera calls with a CameraShakeData's values. The package's
// shake type is the game's GARMERO.ShakeType (CameraMatrix: along the camera's own axes; LocalPosition: in its parent's
// space), which this assembly cannot name, so ShakeAll takes it as an enum and reads it by name.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 相机震动：ShakeAll 让所有启用的相机做 numberOfShakes 次衰减的往复震动，结束后复位。
/// 每次震动是一个正弦周期：偏移 = shakeAmount * distance * 强度 * sin(相位)，旋转 = rotationAmount * distance * 强度 * sin(相位)，
/// 相位每秒前进 speed 弧度，每震动一次强度乘以 (1 - decay)。
/// CameraMatrix 沿相机自身的轴偏移，LocalPosition 在父节点空间里偏移 localPosition。
/// 屏幕空间的 UI 根画布下的面板同时按 uiShakeModifier 倍震动（换算成画布单位，只在平面内旋转）。
/// 由一个隐藏的常驻 MonoBehaviour 在 LateUpdate 里推进；其他脚本在震动期间改写了物体的位置/旋转时，以改写后的值为新的基准。
/// </summary>
public class CameraShake : MonoBehaviour
{
    private const float TwoPi = Mathf.PI * 2f;

    private static CameraShake _runner;

    private readonly List<Shake> _shakes = new List<Shake>();
    private readonly List<Holder> _holders = new List<Holder>();

    /// <summary>
    /// 震动所有启用的相机（以及屏幕空间的 UI）。
    /// </summary>
    public static void ShakeAll(Enum shakeType, int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount,
        float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale)
    {
        if (numberOfShakes <= 0 || distance <= 0f || speed <= 0f)
        {
            return;
        }

        var shake = new Shake(numberOfShakes, shakeAmount * distance, rotationAmount * distance, speed,
            Mathf.Clamp01(decay), multiplyByTimeScale);

        Camera reference = Camera.main;
        foreach (var camera in FindObjectsOfType<Camera>())
        {
            if (!camera.isActiveAndEnabled)
            {
                continue;
            }

            if (reference == null)
            {
                reference = camera;
            }

            shake.Targets.Add(new Target(camera.transform, shakeType.ToString() == "CameraMatrix", false, 1f, 1f));
        }

        if (reference != null && uiShakeModifier != 0f)
        {
            float halfHeight = reference.orthographic
                ? reference.orthographicSize
                : Mathf.Tan(reference.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float pixelsPerUnit = halfHeight > 0f ? reference.pixelHeight / (2f * halfHeight) : 0f;
            foreach (var canvas in FindObjectsOfType<Canvas>())
            {
                if (!canvas.isActiveAndEnabled || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
                {
                    continue;
                }

                float unitsPerWorldUnit = pixelsPerUnit / (canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f);
                foreach (Transform panel in canvas.transform)
                {
                    shake.Targets.Add(new Target(panel, false, true, unitsPerWorldUnit * uiShakeModifier, uiShakeModifier));
                }
            }
        }

        if (shake.Targets.Count == 0)
        {
            return;
        }

        if (_runner == null)
        {
            var go = new GameObject("CameraShake");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            _runner = go.AddComponent<CameraShake>();
        }

        _runner._shakes.Add(shake);
    }

    private void LateUpdate()
    {
        foreach (var holder in _holders)
        {
            holder.Clear();
        }

        for (int i = _shakes.Count - 1; i >= 0; i--)
        {
            var shake = _shakes[i];
            shake.Advance(shake.MultiplyByTimeScale ? Time.deltaTime : Time.unscaledDeltaTime);
            if (shake.Finished)
            {
                _shakes.RemoveAt(i);
                continue;
            }

            shake.Sample(out var position, out var euler);
            foreach (var target in shake.Targets)
            {
                if (target.Transform == null)
                {
                    continue;
                }

                var holder = GetHolder(target.Transform);
                holder.Active = true;
                if (target.Ui)
                {
                    holder.ParentOffset += new Vector3(position.x, position.y, 0f) * target.PositionScale;
                    holder.Euler += new Vector3(0f, 0f, euler.z * target.RotationScale);
                }
                else if (target.SelfSpace)
                {
                    holder.SelfOffset += position * target.PositionScale;
                    holder.Euler += euler * target.RotationScale;
                }
                else
                {
                    holder.ParentOffset += position * target.PositionScale;
                    holder.Euler += euler * target.RotationScale;
                }
            }
        }

        for (int i = _holders.Count - 1; i >= 0; i--)
        {
            var holder = _holders[i];
            if (holder.Transform == null)
            {
                _holders.RemoveAt(i);
                continue;
            }

            holder.Apply();
            if (!holder.Active)
            {
                _holders.RemoveAt(i);
            }
        }
    }

    private Holder GetHolder(Transform transform)
    {
        foreach (var holder in _holders)
        {
            if (holder.Transform == transform)
            {
                return holder;
            }
        }

        var created = new Holder(transform);
        _holders.Add(created);
        return created;
    }

    /// <summary>
    /// 一次 ShakeAll：相位、衰减与被震动的物体。
    /// </summary>
    private class Shake
    {
        public readonly List<Target> Targets = new List<Target>();
        public readonly bool MultiplyByTimeScale;
        private readonly int _numberOfShakes;
        private readonly Vector3 _position;
        private readonly Vector3 _rotation;
        private readonly float _speed;
        private readonly float _decay;
        private float _phase;

        public Shake(int numberOfShakes, Vector3 position, Vector3 rotation, float speed, float decay, bool multiplyByTimeScale)
        {
            _numberOfShakes = numberOfShakes;
            _position = position;
            _rotation = rotation;
            _speed = speed;
            _decay = decay;
            MultiplyByTimeScale = multiplyByTimeScale;
        }

        public bool Finished => _phase >= _numberOfShakes * TwoPi;

        public void Advance(float deltaTime)
        {
            _phase += _speed * deltaTime;
        }

        public void Sample(out Vector3 position, out Vector3 euler)
        {
            // 第 k 次震动的强度为 (1 - decay)^k，在震动之间连续过渡
            float strength = Mathf.Pow(1f - _decay, _phase / TwoPi) * Mathf.Sin(_phase);
            position = _position * strength;
            euler = _rotation * strength;
        }
    }

    private readonly struct Target
    {
        public readonly Transform Transform;
        // 沿自身的轴偏移（CameraMatrix）
        public readonly bool SelfSpace;
        // UI 面板：只在平面内偏移与旋转
        public readonly bool Ui;
        public readonly float PositionScale;
        public readonly float RotationScale;

        public Target(Transform transform, bool selfSpace, bool ui, float positionScale, float rotationScale)
        {
            Transform = transform;
            SelfSpace = selfSpace;
            Ui = ui;
            PositionScale = positionScale;
            RotationScale = rotationScale;
        }
    }

    /// <summary>
    /// 被震动物体的基准（未震动时的 localPosition/localRotation）与本帧叠加的偏移。
    /// </summary>
    private class Holder
    {
        public readonly Transform Transform;
        public bool Active;
        public Vector3 ParentOffset;
        public Vector3 SelfOffset;
        public Vector3 Euler;
        private Vector3 _basePosition;
        private Quaternion _baseRotation;
        private Vector3 _writtenPosition;
        private Quaternion _writtenRotation;

        public Holder(Transform transform)
        {
            Transform = transform;
            _basePosition = _writtenPosition = transform.localPosition;
            _baseRotation = _writtenRotation = transform.localRotation;
        }

        public void Clear()
        {
            Active = false;
            ParentOffset = Vector3.zero;
            SelfOffset = Vector3.zero;
            Euler = Vector3.zero;
        }

        public void Apply()
        {
            // 别的脚本改写过就以改写后的值为基准，否则沿用记下的基准
            var position = Transform.localPosition;
            var rotation = Transform.localRotation;
            if (!Same(position, _writtenPosition))
            {
                _basePosition = position;
            }

            if (!Same(rotation, _writtenRotation))
            {
                _baseRotation = rotation;
            }

            if (Active)
            {
                Transform.localPosition = _basePosition + ParentOffset + _baseRotation * SelfOffset;
                Transform.localRotation = _baseRotation * Quaternion.Euler(Euler);
            }
            else
            {
                Transform.localPosition = _basePosition;
                Transform.localRotation = _baseRotation;
            }

            _writtenPosition = Transform.localPosition;
            _writtenRotation = Transform.localRotation;
        }

        private static bool Same(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        private static bool Same(Quaternion a, Quaternion b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;
        }
    }
}
