/*
 * Writes network message objects into a FishNet Writer, mirroring GeneratedReaders___Internal. At
 * Unity load, InitializeOnce registers each write method with GenericWriter<T> for its type. The
 * write methods are extensions on Writer, so nested values are written through writer.Method(...)
 * calls in the same sequence the readers consume them. NewServerData writes PassWord and then a
 * whole VersionData, and VersionData and ClientMessage both finish with the object writer's null
 * flag.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace FishNet.Serializing.Generated
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public static class GeneratedWriters___Internal
    {
        /// <summary>
        /// Runs once when Unity loads; GenericWriter gets these delegates only after it has run.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void InitializeOnce()
        {
            GenericWriter<GARMERO.NetWork.Message>.SetWrite(new System.Action<Writer, GARMERO.NetWork.Message>(Write___GARMERO_002EServer_002EMessageFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002EMessage_003E));
            GenericWriter<GARMERO.NetWork.VersionData>.SetWrite(new System.Action<Writer, GARMERO.NetWork.VersionData>(Write___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002EVersionData_003E));
            GenericWriter<object>.SetWrite(new System.Action<Writer, object>(Write___System_002EObjectFishNet_002ESerializing_002EWriter_00401_002E_003CSystem_002EObject_003E));
            GenericWriter<GARMERO.NetWork.ClientMessage>.SetWrite(new System.Action<Writer, GARMERO.NetWork.ClientMessage>(Write___GARMERO_002EServer_002ECLientMessageFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002ECLientMessage_003E));
            GenericWriter<GARMERO.NetWork.NewServerData>.SetWrite(new System.Action<Writer, GARMERO.NetWork.NewServerData>(Write___GARMERO_002EServer_002ENewServerDataFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002ENewServerData_003E));
        }
        public static  void Write___GARMERO_002EServer_002EMessageFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002EMessage_003E(this Writer writer, GARMERO.NetWork.Message value)
        {
            writer.WriteString(value.Title);
        }

        /// <summary>
        /// The field order here is the wire layout: Title, Version, ConnectSurtime as a float,
        /// Content, Http, Speak, then Data. Reordering a line without the same change in the reader
        /// shifts every later field.
        /// </summary>
        public static  void Write___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002EVersionData_003E(this Writer writer, GARMERO.NetWork.VersionData value)
        {
            writer.WriteString(value.Title);
            writer.WriteString(value.Version);
            writer.WriteSingle(value.ConnectSurtime);
            writer.WriteString(value.Content);
            writer.WriteString(value.Http);
            writer.WriteString(value.Speak);
            writer.Write___System_002EObjectFishNet_002ESerializing_002EWriter_00401_002E_003CSystem_002EObject_003E(value.Data);
        }

        /// <summary>
        /// Writes only a flag, true for null and false otherwise. No content of a non-null object
        /// is written, and the reader answers false with a new bare object.
        /// </summary>
        public static  void Write___System_002EObjectFishNet_002ESerializing_002EWriter_00401_002E_003CSystem_002EObject_003E(this Writer writer, object value)
        {
            if (value == null)
            {
                writer.WriteBoolean(true);
                return;
            }
            else
            {
                writer.WriteBoolean(false);
            }
        }

        /// <summary>
        /// Writes MessageType and PassWord as strings, followed by the null flag for Data.
        /// </summary>
        public static  void Write___GARMERO_002EServer_002ECLientMessageFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002ECLientMessage_003E(this Writer writer, GARMERO.NetWork.ClientMessage value)
        {
            writer.WriteString(value.MessageType);
            writer.WriteString(value.PassWord);
            writer.Write___System_002EObjectFishNet_002ESerializing_002EWriter_00401_002E_003CSystem_002EObject_003E(value.Data);
        }

        public static  void Write___GARMERO_002EServer_002ENewServerDataFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002ENewServerData_003E(this Writer writer, GARMERO.NetWork.NewServerData value)
        {
            writer.WriteString(value.PassWord);
            writer.Write___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EWriter_00400_002E_003CMMTM_002EServer_002EVersionData_003E(value.VersionData);
        }
    }
}
