/*
 * Extension methods that parse configuration text into enums, int arrays, layer masks, tuples and
 * vectors. The tuple and vector parsers share one cleanup step: they strip parentheses and the
 * word "Vector3", so text such as "(1, 2, 3)" is accepted, and then split on commas. Bad input
 * surfaces as exceptions from the underlying parse or convert calls, except in TryParseEnum, which
 * returns false.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using UnityEngine;
using Component = UnityEngine.Component;
using System.Linq;
using System.Globalization;

public static class StringExtension
{
    /// <summary>
    /// Matching ignores case. IsDefined then rejects text that parses to a value with no name, such
    /// as "7" or a combination of flags, and result falls back to default.
    /// </summary>
    public static bool TryParseEnum<TEnum>(this string value, out TEnum result) where TEnum : struct , Enum
    {
        if (Enum.TryParse<TEnum>(value, true, out result) && Enum.IsDefined(typeof(TEnum), result))
        {
            return true;
        }
        result = default;
        return false;
    }

    /// <summary>
    /// Splits on a single separator and parses every piece; an empty piece, as in "1,,2", throws,
    /// while spaces around a number are accepted.
    /// </summary>
    public static int[] ToIntArray(this string raydata ,char splict = ',')
    {
        return raydata.Split(splict).Select(int.Parse).ToArray();
    }

    public static LayerMask ToLayerMask(this string layerArraystring)
    {
        // The comma-separated integers are passed to the int-array ToLayerMask extension.
        return ToIntArray(layerArraystring,',').ToLayerMask();
    }

    public static (T, M) ConvertStringToTuple<T, M>(this string input)
    where T : IConvertible
    where M : IConvertible
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        // Removing "Vector3" lets text such as "Vector3(1, 2)" or "(1, 2)" reduce to the bare
        // list.
        input = input.Replace("(", "")
                     .Replace(")", "")
                     .Replace("Vector3", "");

        string[] values = input.Split(',');
        // Exactly two parts are required, so "(1, 2, 3)" throws here instead of dropping the extra
        // value.
        if (values.Length != 2)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        // Invariant culture fixes the decimal point, so "(3, 2.5)" read as <int, float> gives (3,
        // 2.5f) in any locale.
        T first = (T)Convert.ChangeType(values[0].Trim(), typeof(T), CultureInfo.InvariantCulture);
        M second = (M)Convert.ChangeType(values[1].Trim(), typeof(M), CultureInfo.InvariantCulture);

        return (first, second);
    }

    public static (T, M, K) ConvertStringToTuple<T, M, K>(this string input)
    where T : IConvertible
    where M : IConvertible
    where K : IConvertible
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        input = input.Replace("(", "")
                     .Replace(")", "")
                     .Replace("Vector3", "");

        string[] values = input.Split(',');
        // Uses the same cleanup as the two-value form, but exactly three parts are required.
        if (values.Length != 3)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        T first = (T)Convert.ChangeType(values[0].Trim(), typeof(T), CultureInfo.InvariantCulture);
        M second = (M)Convert.ChangeType(values[1].Trim(), typeof(M), CultureInfo.InvariantCulture);
        K thrid = (K)Convert.ChangeType(values[2].Trim(), typeof(K), CultureInfo.InvariantCulture);

        return (first, second, thrid);
    }

    public static (T, M, K ,J) ConvertStringToTuple<T, M, K, J>(this string input)
    where T : IConvertible
    where M : IConvertible
    where K : IConvertible
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        input = input.Replace("(", "")
                     .Replace(")", "")
                     .Replace("Vector3", "");

        string[] values = input.Split(',');
        // Exactly four parts are required; each is trimmed and converted like in the other
        // overloads.
        if (values.Length != 4)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        T first = (T)Convert.ChangeType(values[0].Trim(), typeof(T), CultureInfo.InvariantCulture);
        M second = (M)Convert.ChangeType(values[1].Trim(), typeof(M), CultureInfo.InvariantCulture);
        K thrid = (K)Convert.ChangeType(values[2].Trim(), typeof(K), CultureInfo.InvariantCulture);
        J fromth = (J)Convert.ChangeType(values[3].Trim(), typeof(J), CultureInfo.InvariantCulture);

        return (first, second, thrid, fromth);
    }

    public static Vector3 ToVector3(this string str)
    {
        str = str.Replace("(", "")
            .Replace(")", "")
            .Replace("Vector3", "");

        // There is no count check: fewer than three parts throws when indexing, and any parts
        // beyond three are ignored.
        string[] components = str.Split(',');

        // Invariant culture means "(1.5, 0, 2)" always gives x = 1.5.
        return new Vector3(
            float.Parse(components[0], CultureInfo.InvariantCulture),
            float.Parse(components[1], CultureInfo.InvariantCulture),
            float.Parse(components[2], CultureInfo.InvariantCulture)
        );
    }

    public static Vector3Int ToVector3Int(this string str)
    {
        str = str.Replace("(", "")
            .Replace(")", "")
            .Replace("Vector3", "");

        string[] components = str.Split(',');

        // Each part must be integer text; "(1, 2, 3)" gives (1, 2, 3), and fewer than three parts
        // throws.
        return new Vector3Int(
            int.Parse(components[0]),
            int.Parse(components[1]),
            int.Parse(components[2])
        );
    }
}
