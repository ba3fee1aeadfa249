/*
 * Adjusts the ScrollRect on the container of the dragged UI element. Dragging freezes scrolling in
 * both directions. Cancelling turns vertical scrolling back on, leaves horizontal off, and then
 * runs the base cancel.
 */
using GARMERO;
using GARMERO.Frame;
using GARMERO.Item.DragSystem;
using UnityEngine;
using UnityEngine.UI;

public class WelvavelHandItem : HandItem
{
    protected override void OnDrag()
    {
        base.OnDrag();
        // Only elements with a RectTransform and a container are handled, and a container without
        // a ScrollRect is left alone.
        if (_handClickAble != null && _handClickAble.GameObject.transform is RectTransform rect&&_handClickAble.GetContainer() !=null)
        {
            var scroll= (_handClickAble.GetContainer() as MonoBehaviour).GetComponent<ScrollRect>();
            if(scroll !=null)
            {
                scroll.horizontal = false;
                scroll.vertical = false;
            }
        }
    }
    protected override void OnCancle()
    {

        if (_handClickAble != null && _handClickAble.GameObject.transform is RectTransform rect && _handClickAble.GetContainer() != null)
        {
            var scroll = (_handClickAble.GetContainer() as MonoBehaviour).GetComponent<ScrollRect>();
            if (scroll != null)
            {
                scroll.horizontal = false;
                scroll.vertical = true;
            }
        }
        // Scrolling is restored before the base cancel runs.
        base.OnCancle();
    }


}
