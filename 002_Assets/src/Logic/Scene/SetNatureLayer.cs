using UnityEngine;

public class SetNatureLayer : MonoBehaviour
{
    public void AutoSetLayer()
    {
        var allChild = MyTools.GetAllChild(transform);
        foreach (var child in allChild)
        {
            child.GetComponent<SpriteRenderer>().sortingOrder = (int)(child.transform.position.z*1000);
        }
    }
}
