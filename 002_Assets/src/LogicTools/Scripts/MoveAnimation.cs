/*
 * Empty MonoBehaviour component with no fields or methods.
 */
using DG.Tweening;
using UnityEngine;

public class MoveAnimation : MonoBehaviour
{
}
