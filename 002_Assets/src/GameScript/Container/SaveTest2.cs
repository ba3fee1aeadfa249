/*
 * Second sample saveable type, with its own field name, so two distinct concrete types can be
 * stored.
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
    public class SaveTest2 : ISaveReadAble, IInterface
    {
        public string Name2 = "HelloWorlddadas";
    }
}
