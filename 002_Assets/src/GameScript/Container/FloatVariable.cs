/*
 * Specializes Variable for float values; the type is marked Serializable, and the constructor only
 * forwards the starting value.
 */
using GARMERO.GameProgress;
using System;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// IValue是指简单的数据，SOData中包含的东西
    /// </summary>
    [Serializable]
    public class FloatVariable : Variable<float>
    {
        public FloatVariable(float defaultValue) : base(defaultValue)
        {
        }
    }
}
