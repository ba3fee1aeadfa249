/*
 * Looks up and registers product configuration assets. Create<T> scans the serialized Products
 * array for an entry of type T. Build registers every entry with the VContainer builder by its
 * implemented interfaces, so other code can be given them by injection.
 */
using GARMERO.Factory;
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;

[CreateAssetMenu(fileName = "FactoryManager", menuName = "GARMERO/Factory/FactoryManager", order = 1)]
public class FactoryManager : ManagerBase<FactoryManager>,IFactory
{
    //产品配置列表
    [SerializeField] private ScriptDataBase[] Products;

    public T Create<T>() where T : class, IProduct
    {
        
        //获取对应产品配置
        IProduct product = null;
        if (Products == null)
        {
            Debug_M.LogErr(string.Format("{0}没有配置Product", this.GetType()));
            return null;
        }

        // The loop never breaks, so if several configs are of type T, the last one in the array is
        // returned.
        for (int i = 0; i < Products.Length; i++)
        {
            T data = Products[i] as T;
            if (data != null)
            {
                product = data;
            }
        }

        if (product == null)
        {
            Debug_M.LogErr(string.Format("{0}没有找到对应的SPawnRule", this.GetType()));
            return null;
        }
       return  product as T;
    }

    public override void Build(IContainerBuilder builder)
    {
        base.Build(builder);
        foreach (var product in Products)
        {
            // Each asset is registered as the instance behind all of its interfaces, so two assets
            // sharing an interface both register for it.
            builder.RegisterInstance(product).AsImplementedInterfaces();
            Debug_M.Log("注册产品:"+product.name);
        }
    }
}
