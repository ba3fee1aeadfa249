/*
 * Sample saveable type holding a single string field with a preset value.
 */
using GARMERO.GameProgress;
using System;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 尝试储存数据
    /// </summary>
    [Serializable]
    public class SaveTest : ISaveReadAble, IInterface
    {
        public string Name = "HelloWorld";
    }
}
