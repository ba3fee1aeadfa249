// Stand-in for Behavior Designer's per-behaviour tree loading: clones an ExternalBehavior's tasks for one owner (serialized
// fields copied as Unity's serializer would), links named shared variables to the owner's variables and binds the tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime
{
    internal sealed class TreeInstance
    {
        public Task Root;
        public readonly List<Task> Tasks = new List<Task>();
        public readonly Dictionary<string, SharedVariable> Variables = new Dictionary<string, SharedVariable>();

        private readonly Dictionary<object, object> _copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        private readonly ExternalBehavior _source;

        private TreeInstance(ExternalBehavior source)
        {
            _source = source;
        }

        public static TreeInstance Create(ExternalBehavior source, Behavior owner)
        {
            var tree = new TreeInstance(source);
            if (source.Variables != null)
                foreach (var variable in source.Variables)
                    if (variable != null && variable.IsShared)
                        tree.Variables[variable.Name] = CopyVariable(variable);
            tree.Root = (Task)tree.Copy(source.RootTask, typeof(Task));
            foreach (var task in tree.Tasks)
                task.Bind(owner);
            return tree;
        }

        private object Copy(object value, Type declaredType)
        {
            if (value == null)
            {
                // Behavior Designer never leaves a shared-variable field empty: it gets a task-local variable.
                if (typeof(SharedVariable).IsAssignableFrom(declaredType) && !declaredType.IsAbstract)
                    return Activator.CreateInstance(declaredType);
                return null;
            }

            if (value is Object || value is string) return value;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType) return value;
            if (value is SharedVariable variable) return Link(variable);
            if (_copies.TryGetValue(value, out var done)) return done;

            if (value is Task task)
            {
                var copy = (Task)Activator.CreateInstance(type, true);
                _copies[value] = copy;
                Tasks.Add(copy);
                CopyFields(task, copy);
                return copy;
            }

            if (value is Array array)
            {
                var elementType = type.GetElementType();
                var copy = Array.CreateInstance(elementType, array.Length);
                _copies[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), elementType), i);
                return copy;
            }

            if (value is IList list && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var elementType = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                _copies[value] = copy;
                foreach (var item in list)
                    copy.Add(Copy(item, elementType));
                return copy;
            }

            if (!type.IsSerializable) return value;
            var instance = Activator.CreateInstance(type, true);
            _copies[value] = instance;
            CopyFields(value, instance);
            return instance;
        }

        private void CopyFields(object from, object to)
        {
            foreach (var field in ObjectCloner.SerializedFields(from.GetType()))
                field.SetValue(to, Copy(field.GetValue(from), field.FieldType));
        }

        // A named variable is the owner's variable of that name (made from this one if the tree does not list it);
        // an unnamed one is copied for the task.
        private SharedVariable Link(SharedVariable variable)
        {
            if (!variable.IsShared) return CopyVariable(variable);
            if (Variables.TryGetValue(variable.Name, out var shared))
            {
                if (variable.GetType().IsInstanceOfType(shared)) return shared;
                Debug.LogError($"[BehaviorDesigner] {_source}: variable '{variable.Name}' is a {shared.GetType().Name}, " +
                               $"a task wants a {variable.GetType().Name}");
                return CopyVariable(variable);
            }

            shared = CopyVariable(variable);
            Variables[variable.Name] = shared;
            return shared;
        }

        private static SharedVariable CopyVariable(SharedVariable variable)
        {
            var copy = (SharedVariable)Activator.CreateInstance(variable.GetType(), true);
            copy.Name = variable.Name;
            copy.SetValue(variable.GetValue());
            return copy;
        }
    }
}
