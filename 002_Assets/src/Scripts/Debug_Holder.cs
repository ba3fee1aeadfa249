/*
 * Holds a reference to another object, set through SetHolder or the Inspector.
 */
using UnityEngine;

public class Debug_Holder : MonoBehaviour {

    public GameObject holder;

    public void SetHolder(GameObject holder) {
        this.holder = holder;
    }
}
