/*
 * On Awake, disables every renderer in the serialized list, and skips the loop when the list is
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnRunHideRender : MonoBehaviour
{
    [SerializeField]
    private List<Renderer> _renderers;
    private void Awake()
    {
        if (_renderers != null)
        {
            foreach (var renderer in _renderers)
            {
                renderer.enabled = false;
            }
        }
    }
}
