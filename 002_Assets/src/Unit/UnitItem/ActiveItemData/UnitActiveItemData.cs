/*
 * Component that attaches an ActiveItemData record to a scene object, so the item's runtime record
 * travels with that object.
 */
using GARMERO.Data;
using UnityEngine;

namespace GARMERO.Item
{
    public class UnitActiveItemData :MonoBehaviour,IActiveItemData
    {
        
        private ActiveItemData _activeItemData;

        public ActiveItemData ActiveData
        {
            // Yields null in edit mode or when nothing is set; otherwise it first stamps the
            // object's current position into GroundItemPos before returning the record.
            get
            {
                if (!Application.isPlaying)
                {
                    return null;
                }
                if (_activeItemData == null)
                {
                    return null;
                }
                _activeItemData.GroundItemPos= transform.position;
                return _activeItemData;
            }

            set => _activeItemData=value;
        }
    }
}
