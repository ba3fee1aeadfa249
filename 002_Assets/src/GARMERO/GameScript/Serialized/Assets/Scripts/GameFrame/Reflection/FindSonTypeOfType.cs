/*
 * Scans every assembly loaded in the current AppDomain and collects the concrete, non-abstract
 * classes assignable to T. If T is itself such a class, it is included; T may also be an
 * interface.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace GARMERO.Reflection
{
    public static class FindSonTypeOfType
    {
        /// <summary>
        /// 获取指定类型T的所有子类
        /// </summary>
        /// <typeparam name="T">类型参数</typeparam>
        /// <returns>子类类型列表</returns>
        public static List<Type> GetAllSonsOfType<T>()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => typeof(T).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                .ToList();
        }
    }
}
