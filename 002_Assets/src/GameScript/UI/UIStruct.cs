/*
 * Groups immutable data bundles that describe how a UI element is shown: timing, colors, buttons,
 * and UIActiveData, which combines them with text, sprite, parent and an extra object. Most fields
 * are nullable or reference types, so null marks a value the caller left unset.
 */
using GARMERO.Item;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace GARMERO.UI
{
    /// <summary>
    /// Holds three durations: Surtime, fade-in and fade-out, stored exactly as passed.
    /// </summary>
    public struct UITimeData
    {
        public readonly float Surtime;
        public readonly float FadeShowTime;
        public readonly float FadeOutTime;

        public UITimeData(float surtime, float fadeShowTime, float fadeOutTime)
        {
            Surtime = surtime;
            FadeShowTime = fadeShowTime;
            FadeOutTime = fadeOutTime;
        }
    }

    public struct UIColorData
    {
        /// <summary>
        /// Each color is nullable on its own, so a font color can be set while the background is
        /// left null.
        /// </summary>
        public readonly Color? Font;
        public readonly Color? BackGround;

        public UIColorData(Color? font, Color? backGround)
        {
            Font = font;
            BackGround = backGround;
        }
    }


    public struct UIButtonData
    {
        public readonly string Content;
        public readonly UIColorData? UIColorData;
        public readonly Action OnClickAction;

        /// <summary>
        /// Only content is required; the colors and the click action default to null.
        /// </summary>
        public UIButtonData(string content, UIColorData? uIColorData = default, Action onClickAction = null)
        {
            Content = content;
            UIColorData = uIColorData;
            OnClickAction = onClickAction;
        }
    }

    public struct UIActiveData
    {
        /// <summary>
        /// Unlike the other fields this one is not readonly, but since this is a struct, assigning
        /// it on a copy leaves the original unchanged.
        /// </summary>
        public UIData UIData;
        public readonly string Text;
        public readonly Sprite Sprite;
        public readonly UIButtonData? ButtonData;
        public readonly UIColorData? FontColor;
        public readonly UITimeData? TimeData;
        /// <summary>
        /// The field is readonly, but the list it points to can still change, and it is the
        /// caller's own list.
        /// </summary>
        public readonly List<UIButtonData> ButtonDatas;
        public readonly Transform Parent;
        public readonly object Other;

        /// <summary>
        /// Every parameter is optional, and the order differs from the field order (uiButtonData
        /// and parent come last), so named arguments avoid mix-ups.
        /// </summary>
        public UIActiveData(UIData defaultData = null, string text = null, Sprite sprite = null, UIColorData? fontColor = default, UITimeData? uITimeData = default, List<UIButtonData> buttonDatas = null, object other = null, UIButtonData? uiButtonData = default, Transform parent = null)
        {
            this.UIData = defaultData;
            this.Text = text;
            this.Sprite = sprite;
            this.FontColor = fontColor;
            this.TimeData = uITimeData;
            this.ButtonDatas = buttonDatas;
            this.Other = other;
            this.ButtonData = uiButtonData;
            this.Parent = parent;
        }
    }


}
