// Stand-in for VContainer.Unity's resolver extensions: InjectGameObject injects every MonoBehaviour in a hierarchy, inactive ones too.
using UnityEngine;

namespace VContainer.Unity
{
    public static class ObjectResolverUnityExtensions
    {
        public static void InjectGameObject(this IObjectResolver resolver, GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true)) resolver.Inject(behaviour);
        }
    }
}
