/*
 * Converts an int or a string into a defined member of an enum, throwing or returning false for
 * values that name no member.
 */
using System;
using UnityEngine;

//使用泛型
public static class IntExtension
{
    public static TEnum ToEnum<TEnum>(this int value) where TEnum : Enum
    {
        if (!Enum.IsDefined(typeof(TEnum), value))
        {
            throw new ArgumentException($"The value {value} is not valid for enum type {typeof(TEnum).Name}.");
        }
        return (TEnum)Enum.ToObject(typeof(TEnum), value);
    }

    public static bool TryToEnum<TEnum>(this string value, out TEnum result) where TEnum : struct , Enum
    {
        // Parsing ignores case and also accepts numeric text, so IsDefined rejects numbers such as
        // "99" that parse but match no member.
        if (Enum.TryParse<TEnum>(value, true, out result) && Enum.IsDefined(typeof(TEnum), result))
        {
            return true;
        }
        result = default;
        return false;
    }
}
