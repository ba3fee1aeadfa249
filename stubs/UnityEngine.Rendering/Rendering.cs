// Stand-in for UnityEngine.Rendering and URP (SortingGroup, Volume, VolumeProfile, ColorAdjustments): plain settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class Volume : MonoBehaviour
    {
        public VolumeProfile sharedProfile;
        private VolumeProfile m_InternalProfile;

        // As in Unity, reading profile gives this volume its own copy of the shared profile's components.
        public VolumeProfile profile
        {
            get
            {
                if (m_InternalProfile == null)
                {
                    m_InternalProfile = ScriptableObject.CreateInstance<VolumeProfile>();
                    if (sharedProfile != null)
                        foreach (var component in sharedProfile.components)
                            m_InternalProfile.components.Add(Instantiate(component));
                }

                return m_InternalProfile;
            }
            set => m_InternalProfile = value;
        }
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        /// <summary>
        /// The overrides argument is ignored, so the new component's parameters keep the override
        /// state they were built with; URP instead sets every parameter's override state to that
        /// argument.
        /// </summary>
        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            if (TryGet<T>(out _)) throw new InvalidOperationException("Component already exists in the volume");
            var component = CreateInstance<T>();
            components.Add(component);
            return component;
        }
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    [Serializable]
    public class VolumeParameter<T>
    {
        [SerializeField] protected T m_Value;
        public bool overrideState;

        public VolumeParameter(T value, bool overrideState = false)
        {
            m_Value = value;
            this.overrideState = overrideState;
        }

        public virtual T value
        {
            get => m_Value;
            set => m_Value = value;
        }
    }

    [Serializable]
    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class ClampedFloatParameter : FloatParameter
    {
        public float min;
        public float max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
        }

        public override float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp(value, min, max);
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public sealed class ColorAdjustments : VolumeComponent
    {
        public ClampedFloatParameter saturation = new ClampedFloatParameter(0f, -100f, 100f);
    }
}
