/*
 * Writes objects as indented Json files under Application.persistentDataPath and reads them back
 * with Newtonsoft.Json. A custom contract resolver picks fields the way Unity does, walking up the
 * base types, forces every picked field readable and writable, and creates types lacking a default
 * constructor without running any constructor. Saving goes through a temporary file; loading
 * returns default when the file is missing or the Json is invalid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// 存档文件读写：把可序列化的类以 Json 写到存档目录，再读回来。
/// 字段按 Unity 的规则挑选：实例字段中 public 的或标了 [SerializeField] / [SerializeReference] 的，
/// 跳过 readonly、[NonSerialized]、委托（事件）、UnityEngine.Object 引用（资源另用 guid 存，见 SavedSerilizedScripatable）
/// 以及 Unity 不序列化的集合（Dictionary 等）；保留多态（"$type"）和共享引用（"$id" / "$ref"）。
/// </summary>
public static class FileHelper
{
    public enum PathType
    {
        /// <summary>
        /// 存档目录 Application.persistentDataPath
        /// </summary>
        ApplicationSave,
    }

    /// <summary>
    /// Shared by save and load, so the $type names and $id/$ref links written on save are
    /// understood on load.
    /// </summary>
    private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
    {
        ContractResolver = new UnityFieldResolver(),
        TypeNameHandling = TypeNameHandling.Auto,
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        Formatting = Formatting.Indented
    };

    /// <summary>
    /// 读取存档文件并还原为 T；文件不存在时返回 default，文件损坏时报错并返回 default
    /// </summary>
    public static T LoadSerializationClass<T>(PathType pathType, string fileName)
    {
        var path = GetFullPath(pathType, fileName);
        if (!File.Exists(path))
        {
            return default(T);
        }
        try
        {
            // Only Json errors are caught; file access exceptions reach the caller.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
        }
        catch (JsonException e)
        {
            Debug.LogError($"读取存档失败:{path}\n{e}");
            return default(T);
        }
    }

    /// <summary>
    /// 把对象写入存档文件（先写临时文件再替换，写到一半不会毁掉旧存档）
    /// </summary>
    public static void SaveSerializationClass(PathType pathType, string fileName, object data)
    {
        var path = GetFullPath(pathType, fileName);
        // Lets fileName include subfolders that do not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        var tempPath = path + ".tmp";
        // Declaring the root as object makes TypeNameHandling.Auto write its $type, so a load into
        // a base type restores the saved runtime type.
        File.WriteAllText(tempPath, JsonConvert.SerializeObject(data, typeof(object), Settings));
        // File.Replace needs an existing target and File.Move fails when one exists, hence the
        // branch.
        if (File.Exists(path))
        {
            File.Replace(tempPath, path, null);
        }
        else
        {
            File.Move(tempPath, path);
        }
    }

    private static string GetFullPath(PathType pathType, string fileName)
    {
        switch (pathType)
        {
            case PathType.ApplicationSave:
                return Path.Combine(Application.persistentDataPath, fileName);
            default:
                throw new ArgumentOutOfRangeException(nameof(pathType), pathType, null);
        }
    }

    private sealed class UnityFieldResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var fields = new List<MemberInfo>();
            for (var t = objectType; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), true) || field.IsDefined(typeof(SerializeReference), true);
                    // Skips readonly and [NonSerialized] fields; the name check drops a base field
                    // hidden by a same-named field already taken from a derived type.
                    if (marked && !field.IsInitOnly && !field.IsNotSerialized && IsSerializableType(field.FieldType) &&
                        fields.All(f => f.Name != field.Name))
                    {
                        // Inserting at the front puts base-type fields before derived ones:
                        // derived {c} then base {a, b}, read a then b, gives [c], [a, c], [b, a,
                        // c].
                        fields.Insert(0, field);
                    }
                }
            }
            return fields;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Forced so the private [SerializeField] fields picked above are read and written too.
            property.Readable = true;
            property.Writable = true;
            return property;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            // GetUninitializedObject runs no constructor or field initializer, so fields absent
            // from the Json stay zero or null.
            if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
            {
                // SaveDataContainer、SaveData 等只有带参构造函数：不经构造函数创建
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            }
            return contract;
        }

        private static bool IsSerializableType(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type) || typeof(UnityEngine.Object).IsAssignableFrom(type))
                return false;
            // Checked before the collection test below, since string implements IEnumerable.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                return true;
            // Arrays and List<T> pass only if their element type does, so List<int[]> is accepted.
            if (type.IsArray)
                return IsSerializableType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(type.GetGenericArguments()[0]);
            // Unity 不序列化 Dictionary、HashSet 等其它集合
            return !typeof(IEnumerable).IsAssignableFrom(type);
        }
    }
}
