/*
 * An empty MonoBehaviour that adds no behaviour to the object carrying it.
 */
using UnityEngine;

public class PlaceHolder : MonoBehaviour
{
}
