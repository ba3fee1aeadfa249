/*
 * Relays scene changes to camera listeners. Initialize subscribes to the static
 * SceneLifetimeScope.OnRootBeginScope event, so each root scope start raises onCameraDie. Dispose
 * unsubscribes again.
 */
using System;
using GARMERO.Utility;
using UnityEngine;
using UnityEngine.Serialization;
using VContainer;
using VContainer.Unity;

namespace GARMERO.Camera
{
    [CreateAssetMenu(fileName = "CameraSetting", menuName = "WG/Camera/CameraSetting", order = 0)]
    public class CameraManager : GameEntry.ManagerBase<CameraManager>
    {
        [Inject] private ResourceManager _resourceManager;
        public event Action onCameraDie;

        public override void Initialize(IObjectResolver objectResolver)
        {
            base.Initialize(objectResolver);
            // The event is static, so this subscription keeps the manager reachable until Dispose
            // removes it.
            SceneLifetimeScope.OnRootBeginScope += SceneChange;
        }



        private void SceneChange()
        {
            onCameraDie?.Invoke();
        }

        public override void Dispose()
        {
            base.Dispose();
            SceneLifetimeScope.OnRootBeginScope -= SceneChange;
        }
    }
}
