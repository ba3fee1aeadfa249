/*
 * The base for serialized data assets. Each carries a string guid, set in OnEnable when it is
 * empty, and an int ID that can be regenerated and copied to the system clipboard.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GARMERO.GameProgress
{
    public abstract class ScriptDataBase : SerializedScriptableObject
    {
        public string guid;

        public ScriptDataBase Self => this;

        public int ID;

        public void GeneralGuid()
        {
            guid = Guid.NewGuid().ToString() + "-" + DateTime.UtcNow.Ticks;
        }

        public void CopyID()
        {
            // ID is the hash of a new GUID joined to the UTC ticks, so it can be negative and is
            // not guaranteed to be unique.
            ID = (Guid.NewGuid().ToString() + "-" + DateTime.UtcNow.Ticks).GetHashCode();
            GUIUtility.systemCopyBuffer = ID.ToString();
        }

        protected virtual void OnEnable()
        {
            if (string.IsNullOrEmpty(guid))
                GeneralGuid();
        }

        public virtual void OnQuitGame()
        {
            
        }
    }
}
