/*
 * Editor-created tool asset that owns static caches of components and interfaces keyed by
 * GameObject and then by type. InitTool creates the four dictionaries and QuitGame clears them;
 * the cached lookups themselves happen outside this class.
 */
using System;
using System.Collections.Generic;
using GARMERO.Utility;
using UnityEngine;


 [CreateAssetMenu(fileName = "ComponentCacheTool", menuName = "GARMEROFrame/Tool/ComponentCacheTool", order = 1)]
public class ComponentCacheTool: ToolBase
{
    /// <summary>
    /// Single component per GameObject and type; the array caches below hold multiple results per
    /// type.
    /// </summary>
    public static Dictionary<GameObject,Dictionary<Type,Component>> ComponentCache { get; private set; }
    public static Dictionary<GameObject,Dictionary<Type,Component[]>> ComponentsCache { get; private set; }
    public static Dictionary<GameObject,Dictionary<Type, object[]>> InterfaceCaches { get; private set; }
    
    public static Dictionary<GameObject,Dictionary<Type, object>> InterfaceCache { get; private set; }
    /// <summary>
    /// Each call replaces the dictionaries, dropping anything cached before.
    /// </summary>
    public override  void InitTool()
    {
            ComponentCache = new Dictionary<GameObject,Dictionary<Type,Component>>();
            ComponentsCache =new Dictionary<GameObject,Dictionary<Type,Component[]>>();
            InterfaceCache = new Dictionary<GameObject,Dictionary<Type, object>>();
            InterfaceCaches = new Dictionary<GameObject,Dictionary<Type, object[]>>();
      
    }
    
    public override void QuitGame()
    {
          ClearInterfaceCacheAll();
    }
    
        /// <summary>
        /// The null-conditional calls make clearing harmless before InitTool has run, when the
        /// dictionaries are still null.
        /// </summary>
        public static void ClearInterfaceCacheAll()
        {
            ComponentCache?.Clear();
            ComponentsCache?.Clear();
            InterfaceCache?.Clear();
            InterfaceCaches?.Clear();
        }
}
