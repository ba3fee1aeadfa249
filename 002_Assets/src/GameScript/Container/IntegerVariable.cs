/*
 * Specializes Variable for int values and is marked Serializable; the starting value is 0 when
 * omitted.
 */
using GARMERO.GameProgress;
using System;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 储存整形数据
    /// </summary>
    [Serializable]
    public class IntegerVariable : Variable<int>
    {
        public IntegerVariable(int defaultValue=0) : base(defaultValue)
        {
        }
    }
}
