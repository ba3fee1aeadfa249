// Stand-in for the Spine runtime (namespace Spine): skeleton data, skeletons with bones (a hierarchy posed in skeleton space),
// one-bone IK constraints and skins, and an animation state per track.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public string Name = "";
        public List<BoneData> Bones = new List<BoneData>();
        public List<Skin> Skins = new List<Skin>();
        public List<Animation> Animations = new List<Animation>();
        public List<IkConstraintData> IkConstraints = new List<IkConstraintData>();

        public Skin FindSkin(string skinName)
        {
            return Skins.Find(s => s.Name == skinName);
        }

        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(a => a.Name == animationName);
        }
    }

    public class BoneData
    {
        public string Name;
        public string Parent; // the parent bone's name (listed before it), none for the root
        public float X, Y, Rotation;

        public BoneData(string name, float x = 0f, float y = 0f)
        {
            Name = name;
            X = x;
            Y = y;
        }
    }

    // A one-bone IK constraint: each world update turns the bone so that its x axis points at the target bone.
    public class IkConstraintData
    {
        public string Name, Bone, Target;
    }

    public class Skin
    {
        public string Name { get; }
        public List<Skin> Parts { get; } = new List<Skin>();

        public Skin(string name)
        {
            Name = name;
        }

        public void AddSkin(Skin skin)
        {
            if (skin != null) Parts.Add(skin);
        }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; set; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class Bone
    {
        public BoneData Data { get; }
        public Skeleton Skeleton { get; }
        public Bone Parent { get; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Rotation { get; set; }
        public float AppliedRotation { get; set; } // the rotation after the constraints, in degrees from the parent's x axis
        public float WorldX { get; private set; }
        public float WorldY { get; private set; }
        public float WorldRotation { get; private set; }

        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            Data = data;
            Skeleton = skeleton;
            Parent = parent;
            SetToSetupPose();
        }

        public void SetToSetupPose()
        {
            X = Data.X;
            Y = Data.Y;
            Rotation = AppliedRotation = Data.Rotation;
        }

        // Skeleton space from the parent's world pose, the local position and the applied rotation.
        internal void UpdateWorldTransform()
        {
            // Scale and shear are not applied, and the skeleton's ScaleX and ScaleY never enter
            // the world pose. In Spine they scale and flip every bone.
            WorldX = X;
            WorldY = Y;
            WorldRotation = AppliedRotation;
            if (Parent == null) return;
            double r = Parent.WorldRotation * Math.PI / 180.0;
            WorldX = Parent.WorldX + (float)(X * Math.Cos(r) - Y * Math.Sin(r));
            WorldY = Parent.WorldY + (float)(X * Math.Sin(r) + Y * Math.Cos(r));
            WorldRotation += Parent.WorldRotation;
        }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public List<Bone> Bones { get; } = new List<Bone>();
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;

        public Skeleton(SkeletonData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
            foreach (var boneData in data.Bones)
                Bones.Add(new Bone(boneData, this, FindBone(boneData.Parent)));
        }

        // Poses every bone in skeleton space, then applies the IK constraints and poses again with their rotations.
        public void UpdateWorldTransform()
        {
            foreach (var bone in Bones)
            {
                bone.AppliedRotation = bone.Rotation;
                bone.UpdateWorldTransform();
            }

            foreach (var ik in Data.IkConstraints)
            {
                Bone bone = FindBone(ik.Bone), target = FindBone(ik.Target);
                double angle = Math.Atan2(target.WorldY - bone.WorldY, target.WorldX - bone.WorldX) * 180.0 / Math.PI;
                bone.AppliedRotation = (float)angle - (bone.Parent?.WorldRotation ?? 0f);
            }

            foreach (var bone in Bones)
                bone.UpdateWorldTransform();
        }

        public Skin Skin { get; private set; }

        public Bone FindBone(string boneName)
        {
            return Bones.Find(b => b.Data.Name == boneName);
        }

        public void SetSkin(Skin newSkin)
        {
            // Only the reference is stored and no attachments change, whereas in Spine setting a
            // skin can change slot attachments.
            Skin = newSkin;
        }

        public void SetToSetupPose()
        {
            foreach (var bone in Bones)
                bone.SetToSetupPose();
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
    }

    public class AnimationState
    {
        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        /// <summary>
        /// The new entry replaces the old one at once, with no crossfade from the previous
        /// animation as Spine gives.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            while (_tracks.Count <= trackIndex) _tracks.Add(null);
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
            _tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < _tracks.Count) _tracks[trackIndex] = null;
        }

        /// <summary>
        /// Only track time advances. Nothing is applied to a skeleton and no events fire, unlike
        /// Spine's AnimationState.
        /// </summary>
        public void Update(float delta)
        {
            foreach (var entry in _tracks)
                if (entry != null)
                    entry.TrackTime += delta;
        }
    }
}
