/*
 * Pairs a string key with one saveable object; SerializeReference lets Unity store data by its
 * concrete ISaveReadAble type.
 */
using System;
using UnityEngine;

namespace GARMERO.Data
{
    [Serializable]
    public class SaveData
    {
        public string key;
        [SerializeReference] public ISaveReadAble data;
        public SaveData(string key, ISaveReadAble data)
        {
            this.key = key;
            this.data = data;
        }
    }

}
