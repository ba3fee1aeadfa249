/*
 * Makes a pooled object pickable: while it is shown or its mini view is open, a pooled icon floats
 * above it. Picking up, which works only while that icon exists, publishes an add-item event
 * carrying the object's active item data and the picker, notifies subscribers, removes the icon
 * and returns the object to the pool.
 */
using UnityEngine;
using VContainer;
using System;

namespace BelmeLix.Item
{
    public class UnitPickedAble : UnitBase, IPickedAble, IUnitMini
    {
        public GameObject FIconPrefab;
        public Transform IconSpawnPos;
        /// <summary>
        /// Non-null only while the object is pickable; it gates PickedUp and Update, and keeps
        /// OpenPick and ClosePick from spawning or returning an icon twice.
        /// </summary>
        GameObject _ficon;

        [Inject]private MessagePipe.IPublisher<OnAddItemToEvent> _onPickedEvent;
        [Inject] private LogicManager _logicManager;

        public event Action<GameObject> OnPickedUp;

        public override void Show()
        {
            OpenPick();
        }
        public override void Hide()
        {
            ClosePick();
            // Clearing subscribers means handlers attached before Hide are not invoked by later
            // pickups.
            OnPickedUp = null;
        }

        public void PickedUp(GameObject picker)
        {
            if(_ficon != null)
            {
                // The event and subscribers run before the object goes back to the pool, while its
                // data and state are still intact.
                _onPickedEvent.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData, picker));
                OnPickedUp?.Invoke(picker);
                ClosePick();
                _logicManager.LogicToPool(gameObject);
            }
        }

        public void OpenPick()
        {
            if(_ficon == null)
            {
                // Without a spawn anchor, the icon sits one unit above the object's origin.
                Vector3 spawnPos = IconSpawnPos == null ? transform.position + Vector3.up : IconSpawnPos.position;
                _ficon = ManagerBase<ObjectPoolManager>.Instance.SpawnObject(FIconPrefab,spawnPos ,Quaternion.identity,parentTrans :transform );
            }
        }

        public void ClosePick()
        {
            if(_ficon != null)
            {
                ManagerBase<ObjectPoolManager>.Instance.BackToPool(_ficon);
                _ficon = null;
            }
        }

        private void Update()
        {
            if(_ficon != null)
            {
                // The position and world rotation are reset every frame, so the icon stays upright
                // even while its parent rotates.
                Vector3 spawnPos = IconSpawnPos == null ? transform.position + Vector3.up : IconSpawnPos.position;
                _ficon.transform.position = spawnPos;
                _ficon.transform.rotation = Quaternion.identity; 
            }
        }

        public void UnitMiniOpen()
        {
            OpenPick();
        }

        public void UnitMiniClose()
        {
            ClosePick();
        }
    }
}
