/*
 * Makes one on-screen control movable and resizable in a layout editor. Show caches the
 * RectTransform, the parent Canvas and the Image, and must run before the other methods.
 * OpenCustomMode disables the listed behaviours and shows the control; after that, a pointer press
 * reports the control to subscribers and drags it until release. Layouts are passed in and out as
 * ControlData snapshots of name, position, scale and visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UICanCustom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool IsShow = true;
    RectTransform selfRectTransform;
    private Canvas canvas;
    bool updatemypos = false;
    private bool customMode;
    private Image _image;

    /// <summary>
    /// Multicast: each RegistOnPress call adds another subscriber, and CloseCustomMode drops them
    /// all.
    /// </summary>
    private Action<UICanCustom> onPress;

    /// <summary>
    /// These behaviours are turned off while editing so that they do not run while the control is
    /// being moved.
    /// </summary>
    public List<MonoBehaviour> NeedCloseMonos;


    public void Show()
    {
        selfRectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        _image = GetComponent<Image>();
    }

    public void RegistOnPress(Action<UICanCustom> onpress)
    {
        onPress += onpress;
    }

    public void ApplyCustomData(ControlData controlData)
    {
        // When there is no entry for this control, it is left as it is.
        if (controlData == null)
        {
            Debug_M.Log("没有controlData");
            return;
        }
        selfRectTransform.anchoredPosition = controlData.anchoredPosition;
        selfRectTransform.localScale = controlData.Scale;
        // Outside edit mode a hidden control is inactive; OpenCustomMode reactivates it.
        gameObject.SetActive(controlData.IsShow);
        IsShow = controlData.IsShow;
    }

    public ControlData CreateCustomData()
    {
        return new ControlData(gameObject.name, selfRectTransform.anchoredPosition, selfRectTransform.localScale, IsShow);
    }

    public void OpenCustomMode()
    {
        customMode = true;
        if (NeedCloseMonos != null)
        {
            foreach (var mono in NeedCloseMonos)
            {
                mono.enabled = false;
            }
        }
        gameObject.SetActive(true);
        var images = GetComponents<Image>();
        if (!IsShow)
            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = images[i].color.SetAlpha(0.5f);
            }
        else
            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = images[i].color.SetAlpha(1f);
            }
        // The Image is enabled only while editing, which gives the control a visible surface that
        // can be pressed; CloseCustomMode turns it off again.
        _image.enabled = true;

    }

    public void CloseCustomMode()
    {
        customMode = false;
        _image.enabled = false;
        if (NeedCloseMonos != null)
        {
            foreach (var mono in NeedCloseMonos)
            {
                mono.enabled = true;
            }
        }
        onPress = null;
    }

    private void Update()
    {
        if (!customMode)
            return;
        // The control follows the pointer only between OnPointerDown and OnPointerUp.
        if (!updatemypos) return;
        // 将屏幕坐标转换为 Canvas 内的相对坐标
        Vector2 mousePosition = Input.mousePosition;
        Vector2 localPoint;
        // A screen-space camera canvas needs its camera for the conversion; any other render mode
        // passes null.
        if (canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                selfRectTransform.parent as RectTransform, mousePosition, canvas.worldCamera, out localPoint);
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                selfRectTransform.parent as RectTransform, mousePosition, null, out localPoint);
        }
        // The point is shifted by size times (pivot minus anchorMin): a 100x100 rect with pivot
        // (0.5,0.5) and anchorMin (0,0) gives an offset of (50,50), so a local point of (300,200)
        // sets anchoredPosition to (250,150).
        Vector2 offset = selfRectTransform.rect.size * (selfRectTransform.pivot - new Vector2(selfRectTransform.anchorMin.x, selfRectTransform.anchorMin.y));
        selfRectTransform.anchoredPosition = localPoint - offset;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        onPress?.Invoke(this);
        updatemypos = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug_M.Log("OnPointerUp");
        updatemypos = false;
    }
}
