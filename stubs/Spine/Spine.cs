// Stand-in for the Spine runtime (namespace Spine): skeleton data, skeletons with bones and skins, and an animation state per track.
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
        public float X, Y;

        public BoneData(string name, float x = 0f, float y = 0f)
        {
            Name = name;
            X = x;
            Y = y;
        }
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
        public float X { get; set; }
        public float Y { get; set; }

        public Bone(BoneData data, Skeleton skeleton)
        {
            Data = data;
            Skeleton = skeleton;
            SetToSetupPose();
        }

        public void SetToSetupPose()
        {
            X = Data.X;
            Y = Data.Y;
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
                Bones.Add(new Bone(boneData, this));
        }

        public Skin Skin { get; private set; }

        public Bone FindBone(string boneName)
        {
            return Bones.Find(b => b.Data.Name == boneName);
        }

        public void SetSkin(Skin newSkin)
        {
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

        public void Update(float delta)
        {
            foreach (var entry in _tracks)
                if (entry != null)
                    entry.TrackTime += delta;
        }
    }
}
