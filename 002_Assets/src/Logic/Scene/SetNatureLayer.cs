/*
 * Gives each SpriteRenderer among the children a sorting order of its world z times 1000,
 * truncated. For example, z 0.0125 gives order 12.
 */
using UnityEngine;

public class SetNatureLayer : MonoBehaviour
{
    public void AutoSetLayer()
    {
        var allChild = MyTools.GetAllChild(transform);
        foreach (var child in allChild)
        {
            var spriteRenderer = child.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
                spriteRenderer.sortingOrder = (int)(child.transform.position.z*1000);
        }
    }
}
