/*
 * Downloads an asset bundle with UnityWebRequest, awaits it through UniTask, and passes every
 * asset of type T to a callback before unloading the bundle. On failure the error is only logged,
 * the callback is not called, and the task still completes normally.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public class AssetsBundleHelper
{
    public static async UniTask LoadAssetBundle<T>(string assetsBundlePath, Action<T[]> onGetAssets) where T : UnityEngine.Object
    {
        // The using block disposes the request on both the success and the failure path.
        using (var uwr = UnityWebRequestAssetBundle.GetAssetBundle(assetsBundlePath))
        {
            // 发送请求并等待结果
            await uwr.SendWebRequest();

            if (uwr.result == UnityWebRequest.Result.Success)
            {
                AssetBundle downloadedAssetBundle = DownloadHandlerAssetBundle.GetContent(uwr);

                // 加载资源包中的资源
                T[] loadedAssets = downloadedAssetBundle.LoadAllAssets<T>();

                // The callback runs before the unload, so it receives the assets while the bundle
                // is still loaded.
                onGetAssets?.Invoke(loadedAssets);

                //flase则表示 其引用不会销毁
                downloadedAssetBundle.Unload(false);
            }
            else
            {
                // 如果请求失败，打印错误信息
                Debug.LogError(uwr.error);
            }
        }
    }
}
