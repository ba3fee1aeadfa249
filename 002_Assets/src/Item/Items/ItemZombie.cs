/*
 * An abstract ItemData subclass that adds no members of its own.
 */
using GARMERO.Item;
using GARMERO.Pool;

public abstract class ItemZombie : ItemData
{
}
