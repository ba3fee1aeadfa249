/*
 * Defines FishNet broadcast payloads exchanged with the server. Message carries only a title, and
 * VersionData holds the version details shown to the player. ClientMessage is the client's request
 * with a type, a password and an optional payload, and NewServerData pairs a password with a
 * VersionData.
 */
using System;
using FishNet.Broadcast;
using FishNet.Managing;
using UnityEngine;

namespace GARMERO.NetWork
{
    public struct Message : IBroadcast
    {
        public string Title;

        public Message(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// 版本信息，发送给客户端
    /// </summary>
    [Serializable]
    public struct VersionData : IBroadcast
    {
        public string Title;
        public string Version;
        public float ConnectSurtime;
        public string Content;
        public string Http;
        public string Speak;
        public object Data;
        /// <summary>
        /// The parameter order (title, content, version, http, speak, connectSurtime, data) differs
        /// from the field order, so positional callers must follow the parameters.
        /// </summary>
        public VersionData(string title, string content, string version, string http, string speak, float connectSurtime,object data)
        {
            Title = title;
            Version = version;
            Data = data;
            ConnectSurtime = connectSurtime;
            Content = content;
            Speak = speak;
            Http = http;

        }
    }

    public struct ClientMessage : IBroadcast
    {
        public string MessageType;
        public string PassWord;
        public object Data;
        /// <summary>
        /// ConnectManager sends this with a message type, its PassWord field and a null Data.
        /// </summary>
        public ClientMessage(string messageType, string passWord,object data)
        {
            MessageType = messageType;
            PassWord = passWord;
            Data = data;
        }
    }

    public struct NewServerData : IBroadcast
    {
        public string PassWord;
        public VersionData VersionData;
        /// <summary>
        /// Bundles a VersionData with a password in a single broadcast.
        /// </summary>
        public NewServerData(string passWord, VersionData versionData)
        {
            PassWord = passWord;
            VersionData = versionData;
        }
    }
}
