using UnityEngine;

/// <summary>
/// MonoBehaviour 单例基类：第一个 Awake 的实例成为 Instance，之后再出现的同类物体会被销毁。
/// 子类重写 Awake 时先调用 base.Awake()。
/// </summary>
public abstract class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    public static T Instance { get; protected set; }

    protected virtual void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Debug.LogWarning($"{typeof(T).Name} 已经存在，销毁多余的物体:{gameObject.name}");
            Destroy(gameObject);
            return;
        }

        Instance = (T)this;
    }
}
