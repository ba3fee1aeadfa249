/*
 * Groups small creation interfaces that each return a GameObject: a ground item, a logic object,
 * an UI item, and an UI spawn. IReceive<T> takes one thing of type T.
 */
using UnityEngine;

namespace GARMERO.Item
{
    public interface IGroundItem
    {
        GameObject CreateGroundItem();
    }

    public interface ILogicItem
    {
        GameObject CreateLogic();
    }

    public interface ILogicUIFactory
    {
        /// <summary>
        /// Every argument is optional, so SpawnUI() with no arguments is a valid call.
        /// </summary>
        GameObject SpawnUI(GARMERO.UI.UIActiveData? uiActiveData = null, ActiveItemData activeItemData = null, Transform parent = null);
    }

    public interface IReceive<T>
    {
        void Receive(T thing);
    }

    public interface IUIItem
    {
        GameObject CreateUIItem();
    }
}
