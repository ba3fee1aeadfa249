using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// 存档文件读写：把可序列化的类以 Json 写到存档目录，再读回来。
/// 字段按 Unity 的规则挑选：实例字段中 public 的或标了 [SerializeField] / [SerializeReference] 的，
/// 跳过 static、readonly、const、[NonSerialized]、委托（事件）、UnityEngine.Object 引用（资源另用 guid 存，
/// 见 SavedSerilizedScripatable）以及 Unity 不序列化的集合（Dictionary 等）。
/// 与 [SerializeReference] 一样保留多态（"$type"）和同一对象的共享引用（"$id" / "$ref"）。
/// 读取时有无参构造函数就调用它，没有就不经构造函数创建（SaveDataContainer、SaveData 等只有带参构造函数）。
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

    private const string IdKey = "$id";
    private const string RefKey = "$ref";
    private const string TypeKey = "$type";

    private static readonly Dictionary<Type, FieldInfo[]> FieldsCache = new Dictionary<Type, FieldInfo[]>();
    private static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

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
            using (var document = JsonDocument.Parse(File.ReadAllBytes(path)))
            {
                var value = new ClassReader().Read(document.RootElement, typeof(T));
                return value == null ? default(T) : (T)value;
            }
        }
        catch (Exception e) when (e is JsonException || e is IOException || e is UnauthorizedAccessException ||
                                  e is InvalidOperationException || e is FormatException ||
                                  e is OverflowException || e is InvalidCastException || e is ArgumentException)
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
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var tempPath = path + ".tmp";
        using (var stream = File.Create(tempPath))
        using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions
               {
                   Indented = true,
                   Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
               }))
        {
            new ClassWriter(writer).Write(data, data == null ? typeof(object) : data.GetType());
        }

        File.Move(tempPath, path, true);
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

    #region 字段与类型

    /// <summary>
    /// 该类型要存的字段，父类的在前
    /// </summary>
    private static FieldInfo[] GetSerializedFields(Type type)
    {
        lock (FieldsCache)
        {
            if (FieldsCache.TryGetValue(type, out var cached))
            {
                return cached;
            }

            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }

            var names = new HashSet<string>();
            var result = new List<FieldInfo>();
            foreach (var t in chain)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                            BindingFlags.DeclaredOnly;
                foreach (var field in t.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), true) ||
                                  field.IsDefined(typeof(SerializeReference), true);
                    if (!marked || !IsSerializableType(field.FieldType) || !names.Add(field.Name))
                        continue;
                    result.Add(field);
                }
            }

            cached = result.ToArray();
            FieldsCache[type] = cached;
            return cached;
        }
    }

    private static bool IsSerializableType(Type type)
    {
        if (type.IsPointer || type.IsByRef || type == typeof(IntPtr) || type == typeof(UIntPtr) ||
            type == typeof(Type))
            return false;
        if (typeof(Delegate).IsAssignableFrom(type) || typeof(UnityEngine.Object).IsAssignableFrom(type))
            return false;
        if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            return true;
        var nullable = Nullable.GetUnderlyingType(type);
        if (nullable != null)
            return IsSerializableType(nullable);
        if (type.IsArray)
            return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
        if (IsList(type))
            return IsSerializableType(type.GetGenericArguments()[0]);
        // Unity 不序列化 Dictionary、HashSet 等其它集合
        return !typeof(IEnumerable).IsAssignableFrom(type);
    }

    private static bool IsList(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
    }

    private static string GetTypeName(Type type)
    {
        return type.FullName + ", " + type.Assembly.GetName().Name;
    }

    private static Type FindType(string typeName)
    {
        lock (TypeCache)
        {
            if (TypeCache.TryGetValue(typeName, out var cached))
            {
                return cached;
            }

            var type = Type.GetType(typeName, false);
            if (type == null)
            {
                // 程序集名不同（例如改过名）时按完整类名在已加载的程序集中找
                var fullName = typeName;
                int depth = 0;
                for (int i = 0; i < typeName.Length; i++)
                {
                    char c = typeName[i];
                    if (c == '[') depth++;
                    else if (c == ']') depth--;
                    else if (c == ',' && depth == 0)
                    {
                        fullName = typeName.Substring(0, i);
                        break;
                    }
                }

                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(fullName, false);
                    if (type != null)
                        break;
                }
            }

            TypeCache[typeName] = type;
            return type;
        }
    }

    private static object CreateInstance(Type type)
    {
        if (type.IsValueType)
        {
            return Activator.CreateInstance(type);
        }

        var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            null, Type.EmptyTypes, null);
        return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
    }

    private sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }

    #endregion

    #region 写

    private sealed class ClassWriter
    {
        private readonly Utf8JsonWriter _writer;
        private readonly Dictionary<object, int> _ids = new Dictionary<object, int>(new ReferenceComparer());

        public ClassWriter(Utf8JsonWriter writer)
        {
            _writer = writer;
        }

        public void Write(object value, Type declaredType)
        {
            if (value == null || value is UnityEngine.Object)
            {
                _writer.WriteNullValue();
                return;
            }

            var type = value.GetType();
            switch (value)
            {
                case string s:
                    _writer.WriteStringValue(s);
                    return;
                case bool b:
                    _writer.WriteBooleanValue(b);
                    return;
                case char c:
                    _writer.WriteStringValue(c.ToString());
                    return;
                case float f:
                    if (float.IsFinite(f))
                        _writer.WriteNumberValue(f);
                    else
                        _writer.WriteStringValue(f.ToString(CultureInfo.InvariantCulture));
                    return;
                case double d:
                    if (double.IsFinite(d))
                        _writer.WriteNumberValue(d);
                    else
                        _writer.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
                    return;
                case decimal m:
                    _writer.WriteNumberValue(m);
                    return;
                case ulong ul:
                    _writer.WriteNumberValue(ul);
                    return;
            }

            if (type.IsEnum)
            {
                if (Enum.GetUnderlyingType(type) == typeof(ulong))
                    _writer.WriteNumberValue(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
                else
                    _writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return;
            }

            if (type.IsPrimitive)
            {
                _writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return;
            }

            if (value is IList list && (type.IsArray || IsList(type)))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                _writer.WriteStartArray();
                foreach (var item in list)
                {
                    Write(item, elementType);
                }

                _writer.WriteEndArray();
                return;
            }

            if (!IsSerializableType(type))
            {
                _writer.WriteNullValue();
                return;
            }

            _writer.WriteStartObject();
            if (!type.IsValueType)
            {
                if (_ids.TryGetValue(value, out var id))
                {
                    _writer.WriteNumber(RefKey, id);
                    _writer.WriteEndObject();
                    return;
                }

                id = _ids.Count + 1;
                _ids.Add(value, id);
                _writer.WriteNumber(IdKey, id);
            }

            if (type != declaredType && Nullable.GetUnderlyingType(declaredType) != type)
            {
                _writer.WriteString(TypeKey, GetTypeName(type));
            }

            foreach (var field in GetSerializedFields(type))
            {
                _writer.WritePropertyName(field.Name);
                Write(field.GetValue(value), field.FieldType);
            }

            _writer.WriteEndObject();
        }
    }

    #endregion

    #region 读

    private sealed class ClassReader
    {
        private readonly Dictionary<int, object> _objects = new Dictionary<int, object>();

        public object Read(JsonElement element, Type declaredType)
        {
            if (element.ValueKind == JsonValueKind.Null || element.ValueKind == JsonValueKind.Undefined)
            {
                return null;
            }

            var type = Nullable.GetUnderlyingType(declaredType) ?? declaredType;
            if (type == typeof(string))
            {
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }

            if (type == typeof(bool))
            {
                return element.GetBoolean();
            }

            if (type == typeof(char))
            {
                var s = element.GetString();
                return string.IsNullOrEmpty(s) ? '\0' : s[0];
            }

            if (type.IsEnum)
            {
                if (element.ValueKind == JsonValueKind.String)
                    return Enum.Parse(type, element.GetString(), true);
                return Enum.GetUnderlyingType(type) == typeof(ulong)
                    ? Enum.ToObject(type, element.GetUInt64())
                    : Enum.ToObject(type, element.GetInt64());
            }

            if (type == typeof(float) || type == typeof(double))
            {
                double d = element.ValueKind == JsonValueKind.String
                    ? double.Parse(element.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture)
                    : element.GetDouble();
                return type == typeof(float) ? (object)(float)d : d;
            }

            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(element.GetDecimal(), type, CultureInfo.InvariantCulture);
            }

            if (type.IsArray || IsList(type))
            {
                return ReadList(element, type);
            }

            if (element.ValueKind != JsonValueKind.Object || !IsSerializableType(type))
            {
                return null;
            }

            return ReadObject(element, type);
        }

        private object ReadList(JsonElement element, Type type)
        {
            if (element.ValueKind != JsonValueKind.Array)
            {
                return null;
            }

            var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            var items = new List<object>();
            foreach (var item in element.EnumerateArray())
            {
                items.Add(ReadElement(item, elementType));
            }

            IList result = type.IsArray
                ? Array.CreateInstance(elementType, items.Count)
                : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < items.Count; i++)
            {
                if (type.IsArray)
                    result[i] = items[i];
                else
                    result.Add(items[i]);
            }

            return result;
        }

        /// <summary>
        /// 读出的 null 放进值类型的位置时换成默认值
        /// </summary>
        private object ReadElement(JsonElement element, Type type)
        {
            var value = Read(element, type);
            if (value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return Activator.CreateInstance(type);
            }

            return value;
        }

        private object ReadObject(JsonElement element, Type declaredType)
        {
            if (element.TryGetProperty(RefKey, out var refElement))
            {
                return _objects.TryGetValue(refElement.GetInt32(), out var shared) ? shared : null;
            }

            var type = declaredType;
            if (element.TryGetProperty(TypeKey, out var typeElement))
            {
                var savedType = FindType(typeElement.GetString());
                if (savedType != null && declaredType.IsAssignableFrom(savedType))
                {
                    type = savedType;
                }
                else
                {
                    Debug.LogWarning($"存档中的类型找不到或不匹配:{typeElement.GetString()}，按{declaredType}读取");
                }
            }

            if (type.IsAbstract || type.IsInterface)
            {
                Debug.LogWarning($"存档中缺少具体类型，无法创建:{type}");
                return null;
            }

            var instance = CreateInstance(type);
            if (!type.IsValueType && element.TryGetProperty(IdKey, out var idElement))
            {
                _objects[idElement.GetInt32()] = instance;
            }

            foreach (var field in GetSerializedFields(type))
            {
                if (!TryGetFieldElement(element, field, out var fieldElement))
                    continue;
                var value = Read(fieldElement, field.FieldType);
                if (value == null && field.FieldType.IsValueType && Nullable.GetUnderlyingType(field.FieldType) == null)
                    continue;
                field.SetValue(instance, value);
            }

            return instance;
        }

        private static bool TryGetFieldElement(JsonElement element, FieldInfo field, out JsonElement fieldElement)
        {
            if (element.TryGetProperty(field.Name, out fieldElement))
            {
                return true;
            }

            foreach (FormerlySerializedAsAttribute former in field.GetCustomAttributes(
                         typeof(FormerlySerializedAsAttribute), true))
            {
                if (element.TryGetProperty(former.oldName, out fieldElement))
                {
                    return true;
                }
            }

            return false;
        }
    }

    #endregion
}
