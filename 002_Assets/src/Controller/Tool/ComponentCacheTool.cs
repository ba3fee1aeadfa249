/*
 * Caches per-GameObject component and interface lookups in the shared static dictionaries of
 * ComponentCacheTool, so repeated queries skip Unity's search. Each cached getter creates the
 * object's inner dictionary, keyed by Type, on first use. It returns a stored hit, or else
 * searches once and stores the result. GetComponent_C and the parent and child variants store only
 * found components, while GetInterface also stores a miss. CacheAllComponentAndInterfaces rebuilds
 * all four caches for one object in place from its current components, and the non-generic
 * AddOrGetComponent_C calls it after adding a component. The plain AddOrGetComponent methods and
 * the parent interface walks bypass the caches entirely.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// The static dictionaries on ComponentCacheTool are the only state, and they are keyed by the
/// GameObject reference itself, so a destroyed object's entries remain until something removes or
/// rebuilds them.
/// </summary>
public static class ComponentToolExtension
{
    /// <summary>
    /// 增加缓存机制，用于降低寻找开销
    /// </summary>
    /// <param name="firstGetAction">第一次能成功获取时执行操作</param>
    /// <returns></returns>
    public static T GetComponent_C<T>(this GameObject gameObject, Action<T> firstGetAction = null) where T : Component
    {
        // When the shared cache is not set up, this returns null without searching, so callers
        // cannot tell that apart from a missing component.
        if (ComponentCacheTool.ComponentCache == null) return default;

        Component returnValue = null;
        // The inner per-type dictionary is created on first use for this object and is reused by
        // every cached getter below.
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];

        Type type = typeof(T);
        // A miss is not stored, so while the component is absent each call searches again, and a
        // component added later is still found.
        if (!componentCache.ContainsKey(type))
        {
            returnValue = gameObject.GetComponent<T>();
            // firstGetAction runs only on the call that first finds the component, never on cache
            // hits; for example, three calls on an object with a Rigidbody invoke it once.
            if (returnValue != null && firstGetAction != null)
            {
                firstGetAction((T)returnValue);
            }

            if (returnValue != null)
                componentCache[type] = returnValue;
        }
        else
        {
            // A hit returns the stored reference without checking whether that component still
            // exists; RemoveCache or CacheAllComponentAndInterfaces is what refreshes it.
            returnValue = componentCache[type];
        }

        return (T)returnValue;
    }

    /// <summary>
    /// Same flow as the generic overload, keyed by the passed Type instead of T, with the caller
    /// left to cast the result.
    /// </summary>
    public static Component GetComponent_C(this GameObject gameObject, Type gettype,
        Action<Component> firstGetAction = null)
    {
        if (ComponentCacheTool.ComponentCache == null) return null;

        Component returnValue = null;
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];

        Type type = gettype;
        if (!componentCache.ContainsKey(type))
        {
            returnValue = gameObject.GetComponent(gettype);
            if (returnValue != null && firstGetAction != null)
            {
                firstGetAction(returnValue);
            }

            if (returnValue != null)
                componentCache[type] = returnValue;
        }
        else
        {
            returnValue = componentCache[type];
        }

        return returnValue;
    }

    /// <summary>
    /// 增加缓存机制，用于降低寻找开销
    /// </summary>
    /// <param name="firstGetAction">第一次能成功获取时执行操作</param>
    /// <returns></returns>
    public static T AddOrGetComponent_C<T>(this GameObject gameObject, Action<T> firstGetAction = null)
        where T : Component
    {
        if (ComponentCacheTool.ComponentCache == null) return default;

        Component returnValue = null;
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];

        Type type = typeof(T);
        if (!componentCache.ContainsKey(type))
        {
            // Whether found or newly added, the component is stored under T below, so later calls
            // skip both the search and the add.
            returnValue = gameObject.GetComponent<T>();
            // In this overload, firstGetAction runs only when the component had to be added, not
            // when an existing one was found.
            if (returnValue == null)
            {
                returnValue = gameObject.AddComponent<T>();
                //调用添加方法
                if (firstGetAction != null)
                {
                    firstGetAction((T)returnValue);
                }
            }

            componentCache[type] = returnValue;
        }
        else
        {
            returnValue = componentCache[type];
        }

        return (T)returnValue;
    }


    /// <summary>
    /// Unlike the generic overload, this one runs firstGetAction on every cache miss, whether the
    /// component was found or added.
    /// </summary>
    public static Component AddOrGetComponent_C(this GameObject gameObject, Type addtype,
        Action<Component> firstGetAction = null)
    {
        if (ComponentCacheTool.ComponentCache == null) return null;

        Component returnValue = null;
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];
        var type = addtype;
        if (!componentCache.ContainsKey(type))
        {
            returnValue = gameObject.GetComponent(type);
            if (returnValue == null)
            {
                returnValue = gameObject.AddComponent(type);
                // Adding rebuilds all four caches for this object; because existing inner
                // dictionaries are cleared rather than replaced, componentCache still refers to
                // the rebuilt dictionary, and the store below writes into it.
                gameObject.CacheAllComponentAndInterfaces();
            }

            //调用添加方法
            if (firstGetAction != null)
            {
                firstGetAction(returnValue);
            }

            componentCache[type] = returnValue;
        }
        else
        {
            returnValue = componentCache[type];
        }

        return returnValue;
    }

    /// <summary>
    /// 增加缓存机制，用于降低寻找开销
    /// </summary>
    /// <returns></returns>
    public static T GetComponentInParent_C<T>(this GameObject gameObject) where T : Component
    {
        // The result goes into the same per-object, per-type slot that GetComponent_C uses, so a
        // component already cached for T on this object is returned without walking up the
        // hierarchy.
        if (ComponentCacheTool.ComponentCache == null) return default;
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];
        Type type = typeof(T);
        if (!componentCache.ContainsKey(type))
        {
            T returnValue = gameObject.GetComponentInParent<T>();
            if (returnValue != null)
            {
                componentCache[type] = returnValue;
            }
        }

        // A miss leaves the slot empty and returns null, so the next call walks the hierarchy
        // again.
        if (!componentCache.ContainsKey(type)) return default;

        return (T)componentCache[type];
    }

    /// <summary>
    /// 增加缓存机制，用于降低寻找开销
    /// </summary>
    /// <returns></returns>
    public static T GetComponentInChildren_C<T>(this GameObject gameObject) where T : Component
    {
        // This shares the per-type slot with GetComponent_C and GetComponentInParent_C for this
        // object, so whichever fills it first is what this returns.
        if (ComponentCacheTool.ComponentCache == null) return default;
        if (!ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache[gameObject] = new Dictionary<Type, Component>();
        }

        var componentCache = ComponentCacheTool.ComponentCache[gameObject];
        Type type = typeof(T);
        if (!componentCache.ContainsKey(type))
        {
            T returnValue = gameObject.GetComponentInChildren<T>();
            if (returnValue != null)
            {
                componentCache[type] = returnValue;
            }
        }

        if (!componentCache.ContainsKey(type)) return default;
        return (T)componentCache[type];
    }

    /// <summary>
    /// Drops only this object's ComponentCache entry; the interface and multi-component entries
    /// built by CacheAllComponentAndInterfaces stay.
    /// </summary>
    public static void RemoveCache(GameObject gameObject)
    {
        if (ComponentCacheTool.ComponentCache == null) return;
        if (ComponentCacheTool.ComponentCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.ComponentCache.Remove(gameObject);
        }
    }

    /// <summary>
    /// 获取游戏对象身上的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="gameObject"></param>
    /// <returns></returns>
    public static T GetInterface<T>(this GameObject gameObject) where T : class
    {
        // T must be an interface, otherwise an ArgumentException is thrown before any cache
        // access.
        var interfaceType = typeof(T);
        if (!interfaceType.IsInterface)
            throw new ArgumentException(string.Format("{0} is not an interface", interfaceType));
        T lastgetinterface;
        lastgetinterface = default(T);
        if (!ComponentCacheTool.InterfaceCache.ContainsKey(gameObject))
        {
            ComponentCacheTool.InterfaceCache.Add(gameObject, new Dictionary<Type, object>());
        }

        if (!ComponentCacheTool.InterfaceCache[gameObject].ContainsKey(interfaceType))
        {
            lastgetinterface = gameObject.GetComponent<T>();
            // The result is stored even when null, so an interface missing now keeps being
            // returned as null until CacheAllComponentAndInterfaces clears this object's entry.
            ComponentCacheTool.InterfaceCache[gameObject][interfaceType] = lastgetinterface;
        }
        else
        {
            lastgetinterface = (T)ComponentCacheTool.InterfaceCache[gameObject][interfaceType];
        }
        //缓存在ctool里

        return lastgetinterface;
    }

    /// <summary>
    /// Removes the object from all four caches; Dictionary.Remove on an absent key returns false
    /// without throwing, so objects that were never cached need no check.
    /// </summary>
    private static void RemoveAllComponentAndInterfaces(this GameObject gameObject)
    {
        ComponentCacheTool.InterfaceCaches.Remove(gameObject);
        ComponentCacheTool.InterfaceCache.Remove(gameObject);
        ComponentCacheTool.ComponentCache.Remove(gameObject);
        ComponentCacheTool.ComponentsCache.Remove(gameObject);
    }

    /// <summary>
    /// Inner dictionaries are cleared instead of replaced, which keeps existing references to them,
    /// such as the componentCache local in AddOrGetComponent_C, pointing at the rebuilt data.
    /// </summary>
    public static void CacheAllComponentAndInterfaces(this GameObject gameObject)
    {
        if (!ComponentCacheTool.InterfaceCaches.TryGetValue(gameObject, out var dic))
        {
            dic = new Dictionary<Type, object[]>();
            ComponentCacheTool.InterfaceCaches[gameObject] = dic;
        }
        else
        {
            ComponentCacheTool.InterfaceCaches[gameObject].Clear();
        }

        if (!ComponentCacheTool.InterfaceCache.TryGetValue(gameObject, out var dicFirst))
        {
            dicFirst = new Dictionary<Type, object>();
            ComponentCacheTool.InterfaceCache[gameObject] = dicFirst;
        }
        else
        {
            ComponentCacheTool.InterfaceCache[gameObject].Clear();
        }

        if (!ComponentCacheTool.ComponentsCache.TryGetValue(gameObject, out var dicComponents))
        {
            dicComponents = new Dictionary<Type, Component[]>();
            ComponentCacheTool.ComponentsCache[gameObject] = dicComponents;
        }
        else
        {
            ComponentCacheTool.ComponentsCache[gameObject].Clear();
        }

        if (!ComponentCacheTool.ComponentCache.TryGetValue(gameObject, out var dicFirstCpts))
        {
            dicFirstCpts = new Dictionary<Type, Component>();
            ComponentCacheTool.ComponentCache[gameObject] = dicFirstCpts;
        }
        else
        {
            ComponentCacheTool.ComponentCache[gameObject].Clear();
        }


        // Components are grouped by their exact runtime type, so a lookup by a base class such as
        // Collider is not prefilled here and falls back to a search in GetComponent_C.
        var components = gameObject.GetComponents<Component>();

        foreach (var component in components)
        {
            var componentType = component.GetType();

            // Each extra component of the same type grows its array by one; for example, two
            // BoxColliders give [first] and then [first, second], while only the first goes into
            // ComponentCache.
            if (dicComponents.ContainsKey(componentType))
            {
                var typeComponents = dicComponents[componentType];
                Array.Resize(ref typeComponents, typeComponents.Length + 1);
                typeComponents[typeComponents.Length - 1] = component;
                dicComponents[componentType] = typeComponents;
            }
            else
            {
                dicComponents[componentType] = new Component[] { component };
                dicFirstCpts[componentType] = component;
            }

            // Every interface the component's type implements gets an entry, so a component
            // implementing two interfaces appears under both, and the first implementer of each
            // interface fills InterfaceCache.
            var interfaces = componentType.GetInterfaces();
            foreach (var @interface in interfaces)
            {
                if (dic.ContainsKey(@interface))
                {
                    var implementers = dic[@interface];
                    Array.Resize(ref implementers, implementers.Length + 1);
                    implementers[implementers.Length - 1] = component;
                    dic[@interface] = implementers;
                }
                else
                {
                    dic[@interface] = new object[] { component };
                    dicFirst[@interface] = component;
                }
            }
        }

        Debug_M.Log($"Cached all interfaces on {gameObject.name}");
    }

    /// <summary>
    /// 获取接口并直接运行Action
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="gameObject"></param>
    /// <param name="onGet"></param>
    /// <returns></returns>
    public static bool TryGetInterfaceRunAction<T>(this GameObject gameObject, Action<T> onGet) where T : class
    {
        // Returns true whenever the interface was found, even if onGet is null; the action runs
        // before this returns.
        T get = gameObject.GetInterface<T>();
        if (get != null)
        {
            onGet?.Invoke(get);

            return true;
        }

        return false;
    }

    /// <summary>
    /// 尝试获取接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="gameObject"></param>
    /// <param name="get"></param>
    /// <returns></returns>
    public static bool TryGetInterface<T>(this GameObject gameObject, out T get) where T : class
    {
        // Unity's overloaded equality makes a destroyed GameObject count as null here too, so it
        // returns false before any cache access.
        if (gameObject == null)
        {
            get = null;
            return false;
        }

        get = gameObject.GetInterface<T>();

        if (get != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 递归向上通过组件缓存查找接口。
    /// </summary>
    public static T GetInterfaceInParent<T>(this GameObject gameObject) where T : class
    {
        if (!typeof(T).IsInterface)
            throw new ArgumentException($"{typeof(T)} is not an interface");

        // Checks the object itself first and then each ancestor, returning the nearest match;
        // these lookups are uncached, and null is returned once the root has been passed.
        GameObject current = gameObject;
        while (current != null)
        {
            if (current.GetComponent<T>() is T t)
            {
                return t;
            }

            current = current.transform.parent?.gameObject;
        }

        return null;
    }

    /// <summary>
    /// 获取游戏对象身上的所有实现指定接口的组件
    /// </summary>
    /// <typeparam name="T">接口类型</typeparam>
    /// <param name="gameObject">游戏对象</param>
    /// <returns>实现指定接口的组件数组</returns>
    public static T[] GetInterfaces<T>(this GameObject gameObject) where T : class
    {
        if (!typeof(T).IsInterface)
            throw new ArgumentException($"{typeof(T)} is not an interface");

        if (!ComponentCacheTool.InterfaceCaches.TryGetValue(gameObject, out var cache))
        {
            cache = new Dictionary<Type, object[]>();
            ComponentCacheTool.InterfaceCaches[gameObject] = cache;
        }

        // Arrays stored by CacheAllComponentAndInterfaces are object[] at runtime and fail the is
        // T[] test, so the first call for T replaces them with a typed array from
        // GetComponents<T>. An empty result is cached as well.
        if (!cache.TryGetValue(typeof(T), out var get) || !(get is T[]))
        {
            get = gameObject.GetComponents<T>();

            cache[typeof(T)] = get;
        }


        return get as T[];
    }

    public static bool TryGetInterfacesRunAction<T>(this GameObject gameObject, Action<T[]> onGet) where T : class
    {
        T[] get = gameObject.GetInterfaces<T>();
        // An empty array counts as not found, so onGet is never handed an empty array.
        if (get != null && get.Length > 0)
        {
            onGet?.Invoke(get);

            return true;
        }

        return false;
    }

    public static bool TryGetInterfaces<T>(this GameObject gameObject, out T[] interfaces) where T : class
    {
        interfaces = gameObject.GetInterfaces<T>();
        if (interfaces != null && interfaces.Length > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 递归向上查找所有实现指定接口的组件，并加入返回列表
    /// </summary>
    public static T[] GetInterfacesInParent<T>(this GameObject gameObject) where T : class
    {
        if (!typeof(T).IsInterface)
            throw new ArgumentException($"{typeof(T)} is not an interface");

        // The results are ordered from this object outward to the root, each object's components
        // in GetComponents order; when nothing is found the result is an empty array, not null.
        GameObject current = gameObject;
        List<T> containsInterfaces = new List<T>();
        while (current != null)
        {
            containsInterfaces.AddRange(current.GetComponents<T>());
            current = current.transform.parent?.gameObject;
        }

        return containsInterfaces.ToArray();
    }

    /// <summary>
    /// 尝试添加组件
    /// </summary>
    /// <param name="gameObject"></param>
    /// <returns></returns>
    public static T AddOrGetComponent<T>(this GameObject gameObject) where T : Component
    {
        // This is the uncached counterpart of AddOrGetComponent_C: it neither reads nor writes the
        // caches, and a component added here is picked up later by a cached getter's search on
        // miss.
        T returnValue = gameObject.GetComponent<T>();
        if (returnValue == null)
        {
            returnValue = gameObject.AddComponent<T>();
        }

        return returnValue;
    }

    public static Component AddOrGetComponent(this GameObject gameObject, Type type)
    {
        // Types not derived from Component are rejected with an ArgumentException before the
        // object is touched.
        if (!typeof(Component).IsAssignableFrom(type))
            throw new ArgumentException($"类型 {type} 不是一个有效的组件类型。");

        Component component = gameObject.GetComponent(type);
        if (component == null)
        {
            component = gameObject.AddComponent(type);
        }

        return component;
    }
}
