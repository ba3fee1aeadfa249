/*
 * Writes a C# source file that declares a single public enum, built line by line in a
 * StringBuilder from name and description pairs, under the project's Assets data path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace GARMERO
{
    public class FileWriter
    {
        public static void GenerateEnumFile(string enumFileName, string enumTypeName, List<(string name, string description)> enumDataList, string nameSpace)
        {
            // enumFileName is a path relative to Application.dataPath; for example, "Gen/Ids.cs"
            // becomes <dataPath>/Gen/Ids.cs.
            var filePath = Path.Combine(Application.dataPath, $"{enumFileName}");
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("// This file is auto-generated. Do not modify manually.");
            sb.AppendLine($"namespace {nameSpace}");
            sb.AppendLine("{");
            sb.AppendLine($"\tpublic enum {enumTypeName}");
            sb.AppendLine("\t{");

            foreach (var element in enumDataList)
            {
                // Generate XML code

                if (!string.IsNullOrEmpty(element.description))
                {
                    sb.AppendLine("\t\t/// <summary>");
                    sb.AppendLine($"\t\t/// {element.description}");
                    sb.AppendLine("\t\t/// </summary>");
                }
                // Names are written verbatim, so each must be a valid, unique C# identifier for
                // the generated file to compile. The trailing comma on the last member is legal
                // C#.
                sb.AppendLine($"\t\t{element.name},");
            }

            sb.AppendLine("\t}");
            sb.AppendLine("}");

            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Missing folders are created first, and any existing file at the path is overwritten.
            File.WriteAllText(filePath, sb.ToString());
            Debug.Log($"Enum file generated at {filePath}");
        }

    }

}
