// Stand-in for spine-unity (Spine.Unity): skeleton components holding a Spine skeleton, animation by name, and bones mirrored
// on transforms (Override bones pose the skeleton, which applies its constraints; Follow bones take the result).
using System;
using Spine;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        // The stand-in has no exported skeleton file: the data is set up directly.
        public SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null && !quiet)
                Debug.LogError("SkeletonDataAsset '" + name + "' has no skeleton data.");
            return skeletonData;
        }
    }

    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        private Skeleton _skeleton;

        // Without a data asset the skeleton is empty (no bones, skins or animations) but still flips and tints.
        public Skeleton skeleton
        {
            get
            {
                Initialize(false);
                return _skeleton;
            }
        }

        public Skeleton Skeleton => skeleton;

        public virtual void Initialize(bool overwrite)
        {
            if (_skeleton != null && !overwrite) return;
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            _skeleton = new Skeleton(data ?? new SkeletonData());
        }
    }

    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
    {
        public bool loop = true;
        [SerializeField] private string _animationName;
        private Spine.AnimationState _state;

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _state;
            }
        }

        public string AnimationName
        {
            get
            {
                var entry = AnimationState.GetCurrent(0);
                return entry?.Animation.Name;
            }
            set
            {
                var state = AnimationState;
                var current = state.GetCurrent(0);
                if (_animationName == value && current != null && current.Loop == loop) return;
                _animationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                    return;
                }

                var animation = skeleton.Data.FindAnimation(value);
                if (animation != null) state.SetAnimation(0, animation, loop);
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (_state != null && !overwrite) return;
            base.Initialize(overwrite);
            _state = new Spine.AnimationState();
            var start = string.IsNullOrEmpty(_animationName) ? null : skeleton.Data.FindAnimation(_animationName);
            if (start != null) _state.SetAnimation(0, start, loop);
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }

    // Driven by an Animator in Unity; here it only holds the skeleton.
    public class SkeletonMecanim : SkeletonRenderer, ISkeletonAnimation
    {
    }

    public class SkeletonUtility : MonoBehaviour
    {
        public SkeletonRenderer skeletonRenderer;
        public bool flipBy180DegreeRotation;

        // The bone hierarchy under this object follows the skeleton's flip: with flipBy180DegreeRotation a flipped
        // skeleton (ScaleX < 0) turns it half round the y axis, so what hangs on its bones faces the other way.
        // Then the Override bones pose their bones, the skeleton updates (its IK constraints turn their bones) and the
        // Follow bones take their bones' pose.
        private void LateUpdate()
        {
            var skeleton = Skeleton;
            if (skeleton == null) return;
            if (flipBy180DegreeRotation)
                transform.localRotation = skeleton.ScaleX < 0f ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;
            var bones = GetComponentsInChildren<SkeletonUtilityBone>();
            foreach (var b in bones)
                if (b.mode == SkeletonUtilityBone.Mode.Override) b.Sync();
            skeleton.UpdateWorldTransform();
            foreach (var b in bones)
                if (b.mode == SkeletonUtilityBone.Mode.Follow) b.Sync();
        }

        public Skeleton Skeleton
        {
            get
            {
                if (skeletonRenderer == null) skeletonRenderer = GetComponent<SkeletonRenderer>();
                return skeletonRenderer != null ? skeletonRenderer.skeleton : null;
            }
        }
    }

    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode
        {
            Follow,
            Override
        }

        public string boneName;
        public Mode mode;
        public SkeletonUtility hierarchy;
        [NonSerialized] public Bone bone;

        // Re-resolves the bone. Back in Follow mode the bone returns to its setup pose
        // (in Unity the running animation would overwrite the overridden pose).
        public void Reset()
        {
            bone = null;
            if (!Resolve()) return;
            if (mode == Mode.Follow) bone.SetToSetupPose();
            Sync();
        }

        private bool Resolve()
        {
            if (bone != null) return true;
            if (string.IsNullOrEmpty(boneName)) return false;
            if (hierarchy == null) hierarchy = GetComponentInParent<SkeletonUtility>();
            var skeleton = hierarchy != null ? hierarchy.Skeleton : null;
            bone = skeleton?.FindBone(boneName);
            return bone != null;
        }

        // Follow: the transform takes the bone's local position and applied rotation (mirrored as the skeleton's scale
        // mirrors it); Override: the bone takes the transform's local position.
        internal void Sync()
        {
            if (!Resolve()) return;
            var skeleton = bone.Skeleton;
            var local = transform.localPosition;
            if (mode == Mode.Follow)
            {
                transform.localPosition = new Vector3(bone.X * skeleton.ScaleX, bone.Y * skeleton.ScaleY, local.z);
                transform.localRotation = Quaternion.Euler(0f, 0f, bone.AppliedRotation * Math.Sign(skeleton.ScaleX * skeleton.ScaleY));
            }
            else
            {
                if (skeleton.ScaleX != 0f) bone.X = local.x / skeleton.ScaleX;
                if (skeleton.ScaleY != 0f) bone.Y = local.y / skeleton.ScaleY;
            }
        }
    }

    public static class SkeletonExtensions
    {
        public static Color GetColor(this Skeleton s)
        {
            return new Color(s.R, s.G, s.B, s.A);
        }

        public static void SetColor(this Skeleton skeleton, Color color)
        {
            skeleton.R = color.r;
            skeleton.G = color.g;
            skeleton.B = color.b;
            skeleton.A = color.a;
        }
    }
}
