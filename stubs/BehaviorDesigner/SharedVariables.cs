// Stand-in for Behavior Designer's shared variables (BehaviorDesigner.Runtime): a named value that all tasks of one
// behaviour naming it share; an unnamed one is the task's own value.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public abstract class SharedVariable
    {
        // Set in the tree asset to link a task field to the tree variable of that name.
        public string Name;

        /// <summary>
        /// In Behavior Designer, whether a variable is shared is its own serialized flag; in this
        /// stub it follows only from Name being non-empty.
        /// </summary>
        public bool IsShared => !string.IsNullOrEmpty(Name);

        public abstract Type ValueType { get; }

        public abstract object GetValue();

        public abstract void SetValue(object value);

        public override string ToString()
        {
            var value = GetValue();
            return (IsShared ? Name + "=" : "") + (value == null ? "null" : value.ToString());
        }
    }

    [Serializable]
    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] protected T mValue;

        public T Value
        {
            get => mValue;
            set => mValue = value;
        }

        public override Type ValueType => typeof(T);

        public override object GetValue()
        {
            return mValue;
        }

        /// <summary>
        /// Behavior Designer casts the value straight to T, but this stub also converts other
        /// convertible values with Convert.ChangeType (an int given to a SharedFloat becomes a
        /// float) and turns null into default.
        /// </summary>
        public override void SetValue(object value)
        {
            mValue = value == null ? default : value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T));
        }
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { mValue = value };
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) => new SharedInt { mValue = value };
    }

    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
        public static implicit operator SharedBool(bool value) => new SharedBool { mValue = value };
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value) => new SharedVector3 { mValue = value };
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public static implicit operator SharedGameObject(GameObject value) => new SharedGameObject { mValue = value };
    }

    [Serializable]
    public class SharedTransform : SharedVariable<Transform>
    {
        public static implicit operator SharedTransform(Transform value) => new SharedTransform { mValue = value };
    }
}
