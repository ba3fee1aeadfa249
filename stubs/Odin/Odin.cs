// Stand-in for Odin Inspector / Odin Serializer (Sirenix): editor-only markers and the serialized asset base class.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}

namespace Sirenix.Serialization
{
    // Marks a field Odin serializes; the stand-in cloner (ObjectCloner) copies such fields.
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class OdinSerializeAttribute : Attribute
    {
    }
}
