/*
 * Defines a one-member layout enum and a Flags item-type enum whose bits combine, so one item can
 * carry several kinds at once.
 */
using System;

public enum LayoutType
{
    AndroidControl,
}

[Flags]
public enum ItemType
{
    /// <summary>
    /// Item is zero, so it carries no bit; HasFlag(ItemType.Item) is true for every value.
    /// </summary>
    Item = 0,
    Weapon = 1 << 0,
    Armor = 1 << 1,
    Zombie = 1 << 2,
    Player = 1 << 3,

    Sun = 1 << 4,

    Sell = 1 << 5,
    Important = 1 << 6,
    Equipment = 1 << 7,
    Coin = 1 << 8,
    Consumables = 1 << 9,
    
    Droped = 1 << 10,
    Flower = 1 << 11,
    AddSlot = 1 << 12,
}
