/*
 * Raises OnListen with an OnListenEvent payload for subscribers.
 */
using System;

public interface IListenAble
{
    event Action<OnListenEvent> OnListen;
}
