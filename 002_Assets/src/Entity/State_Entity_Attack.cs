using UnityEngine;

/// <summary>
/// 专门存放比较特殊的攻击方式逻辑
/// </summary>
public class State_Entity_Attack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
