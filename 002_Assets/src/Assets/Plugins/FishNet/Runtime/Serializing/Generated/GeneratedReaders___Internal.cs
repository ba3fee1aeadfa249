/*
 * Rebuilds network message objects from a FishNet Reader. When Unity loads, InitializeOnce hands
 * one read method per type to GenericReader<T>, for Message, VersionData, object, ClientMessage
 * and NewServerData. Each read method creates a new instance and fills its fields in one fixed
 * order. That order must match the order in which the matching writer in
 * GeneratedWriters___Internal wrote them, or every later field is read from the wrong bytes.
 * NewServerData nests a VersionData, and both VersionData and ClientMessage end with the object
 * reader.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace FishNet.Serializing.Generated
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public static class GeneratedReaders___Internal
    {
        /// <summary>
        /// Unity calls this once at load without any caller in code; until it has run,
        /// GenericReader holds no entry from this class for these types.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void InitializeOnce()
        {
            GenericReader<GARMERO.NetWork.Message>.SetRead(new System.Func<Reader, GARMERO.NetWork.Message>(Read___GARMERO_002EServer_002EMessageFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002EMessage_003E));
            GenericReader<GARMERO.NetWork.VersionData>.SetRead(new System.Func<Reader, GARMERO.NetWork.VersionData>(Read___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002EVersionData_003E));
            GenericReader<object>.SetRead(new System.Func<Reader, object>(Read___System_002EObjectFishNet_002ESerializing_002EReader_00401_002E_003CSystem_002EObject_003E));
            GenericReader<GARMERO.NetWork.ClientMessage>.SetRead(new System.Func<Reader, GARMERO.NetWork.ClientMessage>(Read___GARMERO_002EServer_002ECLientMessageFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002ECLientMessage_003E));
            GenericReader<GARMERO.NetWork.NewServerData>.SetRead(new System.Func<Reader, GARMERO.NetWork.NewServerData>(Read___GARMERO_002EServer_002ENewServerDataFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002ENewServerData_003E));
        }
        public static GARMERO.NetWork.Message  Read___GARMERO_002EServer_002EMessageFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002EMessage_003E(Reader reader)
        {
            var instance = new GARMERO.NetWork.Message();
            instance.Title = reader.ReadString();
            return instance;
        }

        /// <summary>
        /// Reads in the writer's order: Title and Version as strings, ConnectSurtime as a float,
        /// then Content, Http and Speak as strings, and last the null flag for Data.
        /// </summary>
        public static GARMERO.NetWork.VersionData  Read___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002EVersionData_003E(Reader reader)
        {
            GARMERO.NetWork.VersionData result = new GARMERO.NetWork.VersionData();
            result.Title = reader.ReadString();
            result.Version = reader.ReadString();
            result.ConnectSurtime = reader.ReadSingle();
            result.Content = reader.ReadString();
            result.Http = reader.ReadString();
            result.Speak = reader.ReadString();
            result.Data = Read___System_002EObjectFishNet_002ESerializing_002EReader_00401_002E_003CSystem_002EObject_003E(reader);
            return result;
        }

        /// <summary>
        /// Consumes a single boolean. True means the sent value was null, so this returns null;
        /// false returns a new bare object, since no further bytes follow for it.
        /// </summary>
        public static object  Read___System_002EObjectFishNet_002ESerializing_002EReader_00401_002E_003CSystem_002EObject_003E(Reader reader)
        {
            System.Object result;

            bool empty = reader.ReadBoolean();
            if (empty)
            {
                return null;
            }
            else
            {
                result = new object();
            }
            return result;
        }

        public static GARMERO.NetWork.ClientMessage  Read___GARMERO_002EServer_002ECLientMessageFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002ECLientMessage_003E(Reader reader)
        {
            GARMERO.NetWork.ClientMessage result = new GARMERO.NetWork.ClientMessage();
            result.MessageType = reader.ReadString();
            result.PassWord = reader.ReadString();
            result.Data = Read___System_002EObjectFishNet_002ESerializing_002EReader_00401_002E_003CSystem_002EObject_003E(reader);
            return result;
        }

        public static GARMERO.NetWork.NewServerData  Read___GARMERO_002EServer_002ENewServerDataFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002ENewServerData_003E(Reader reader)
        {
            GARMERO.NetWork.NewServerData result = new GARMERO.NetWork.NewServerData();
            result.PassWord = reader.ReadString();
            // The VersionData fields follow PassWord directly in the stream and are read by the
            // same method used for a standalone VersionData.
            result.VersionData = Read___GARMERO_002EServer_002EVersionDataFishNet_002ESerializing_002EReader_00400_002E_003CMMTM_002EServer_002EVersionData_003E(reader);
            return result;
        }
    }
}
