/*
 * Carries an item controller's item data, ID and load source; only Assetid's backing field is
 * marked for Unity serialization.
 */
using System;
using UnityEngine;

namespace GARMERO.Item
{
   [Serializable]
    public class ControllerData:IControllerData
    {
        public ItemData ItemData { get; set; }
        public int ID { get; set; }
        public LoadSource LoadSource { get; set; }
        public object LoadSourceName { get; set; }
        [field: SerializeField]public int Assetid { get; set; }
    }
}
