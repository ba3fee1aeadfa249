/*
 * Declares an empty MonoBehaviour component that adds no behaviour of its own when attached.
 */
using UnityEngine;

public class AnimationStateMachineProvider : MonoBehaviour
{

}
