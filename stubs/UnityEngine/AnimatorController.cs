// Stand-in for an animator controller asset (UnityEngine.RuntimeAnimatorController): layers of states (name, length, loop,
// the StateMachineBehaviours on them, the animation events and float curves of their clip), parameters, and transitions
// on parameters and exit time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public enum AnimatorConditionMode
    {
        If = 1,
        IfNot = 2,
        Greater = 3,
        Less = 4,
        Equals = 6,
        NotEqual = 7
    }

    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorControllerLayer> layers = new List<AnimatorControllerLayer>();
        public List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
    }

    [Serializable]
    public class AnimatorControllerParameter
    {
        public string name = "";
        public AnimatorControllerParameterType type = AnimatorControllerParameterType.Float;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;

        public int nameHash => Animator.StringToHash(name);
    }

    [Serializable]
    public class AnimatorControllerLayer
    {
        public string name = "Base Layer";
        public string defaultState;
        public float defaultWeight = 1f;
        public List<AnimatorState> states = new List<AnimatorState>();
        public List<AnimatorStateTransition> anyStateTransitions = new List<AnimatorStateTransition>();

        // Behaviours on the layer's state machine: they hear about every state of the layer.
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        internal AnimatorState Find(string stateName) =>
            states.FirstOrDefault(s => s.name == stateName || name + "." + s.name == stateName);

        internal AnimatorState Find(int hash) =>
            states.FirstOrDefault(s => Animator.StringToHash(s.name) == hash || Animator.StringToHash(name + "." + s.name) == hash);

        internal AnimatorState Default => (defaultState != null ? Find(defaultState) : null) ?? states.FirstOrDefault();
    }

    [Serializable]
    public class AnimatorState
    {
        public string name = "";
        public string tag = "";
        public float length = 1f;   // seconds of the state's clip at speed 1
        public bool loop;
        public float speed = 1f;
        public string speedParameter; // a float parameter that multiplies speed, when set
        public List<AnimatorStateTransition> transitions = new List<AnimatorStateTransition>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        // The clip's constant m_LocalPosition curves: child path ("" for the animator's own object) → local position, set as
        // the state is entered.
        public Dictionary<string, Vector3> localPosition = new Dictionary<string, Vector3>();
        public List<AnimationEvent> events = new List<AnimationEvent>(); // the clip's events, sent as messages to the animator's object

        // The clip's float curves on the animator, by name (keys in seconds of the clip): while the state plays, each update
        // writes the curve's value into the float parameter of the same name.
        public Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
    }

    // An animation event of a state's clip: at time (seconds into the clip) the animator's object gets functionName.
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName = "";
    }

    [Serializable]
    public class AnimatorStateTransition
    {
        public string destination = "";
        public bool hasExitTime;
        public float exitTime = 1f;
        public bool hasFixedDuration = true;
        public float duration;      // seconds, or a fraction of the source state when hasFixedDuration is false
        public float offset;        // normalized start time in the destination
        public bool canTransitionToSelf = true;
        public List<AnimatorCondition> conditions = new List<AnimatorCondition>();
    }

    [Serializable]
    public class AnimatorCondition
    {
        public AnimatorConditionMode mode = AnimatorConditionMode.If;
        public string parameter = "";
        public float threshold;
    }
}
