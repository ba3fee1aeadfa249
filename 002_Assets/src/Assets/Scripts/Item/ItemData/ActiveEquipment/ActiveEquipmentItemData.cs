/*
 * Runtime state of one equipment item instance: whether it is equipped, which body point it
 * occupies, its current health and a first flag, each kept in a serialized field behind a
 * read-write property, on top of the inherited item data.
 */
using GARMERO.Data;
using UnityEngine;

namespace GARMERO.Item
{
    public class ActiveEquipmentItemData : ActiveItemData,IActiveEquipment
    {
        [SerializeField] private bool isEquiped;
        [SerializeField] private BodyPointType _bodyPoint;
        [SerializeField] private int _health;
        [SerializeField] private bool _isfirst;
        public bool IsEquiped
        {
            get => isEquiped;
            set =>isEquiped=value;
        }

        public BodyPointType BodyPointPart
        {
            get => _bodyPoint;
            set => _bodyPoint=value;
        }

        public int Health
        {
            get => _health;
            set => _health=value;
        }

        public bool First
        {
            get => _isfirst;
            set => _isfirst=value;
        }
    }
}
