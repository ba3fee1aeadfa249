/*
 * Pickable unit that shows a pooled icon above itself while it can be picked. OpenPick spawns the
 * icon once and later only reactivates it, registering Follow on the game update loop; ClosePick
 * hides the icon and unregisters Follow. PickedUp publishes OnAddItemToEvent with the item's
 * active data and the picker, notifies OnPickedUp listeners, then closes and returns the unit to
 * the logic pool.
 */
using System;
using MessagePipe;
using GARMERO;
using GARMERO.Item;
using GARMERO.Pool;
using UnityEngine;
using VContainer;
using Color = UnityEngine.Color;
using Vector3 = UnityEngine.Vector3;

namespace GARMERO.Item
{
    public class UnitPickedAble : UnitBase, IPickedAble, IUnitMini
    {
        /// <summary>
        /// 被拾起的时候
        /// </summary>
        public event Action<GameObject> OnPickedUp;

        public GameObject FIconPrefab;

        [SerializeField] private  GameObject _ficon;

        public Vector3 IconSpawnPos;

        [Inject] private IPublisher<OnAddItemToEvent> _onPickedEvent;
        [Inject] private LogicManager _logicManager;
        [Inject] private ObjectPoolManager _objectPoolManager;
        public override void Show()
        {
            OpenPick();
        }

        public override void Hide()
        {
            ClosePick();
            // Listeners are dropped on hide so a pooled unit reused later does not call old
            // subscribers.
            OnPickedUp = null;
        }

        public void PickedUp(GameObject picker)
        {
            // A unit whose icon was never spawned ignores pick attempts.
            if (_ficon !=null)
            {
                _onPickedEvent.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData,picker));
                OnPickedUp?.Invoke(picker);
                // Closing before pooling takes Follow off the update loop.
                ClosePick();
                _logicManager.BackToLogicPool(gameObject);
            }
        }
        public  void OpenPick()
        {
            if (_ficon==null)
            {
                var spawnPos=transform.localPosition+IconSpawnPos;
                // Spawned once and parented to this unit.
                _ficon=_objectPoolManager.SpawnObject(FIconPrefab,spawnPos,Quaternion.identity,parent:transform);
            }
            else
            {
                _ficon.SetActive(true);
            }
                
            ManagerBase<UpdateManager>.Instance.AddUpdateEvent(UpdateManager.UpdateType.Game,Follow);
        }

        public  void ClosePick()
        {
            if (_ficon!=null)
            {
               _ficon.SetActive(false);
            }
            ManagerBase<UpdateManager>.Instance.RemoveUpdateEvent(UpdateManager.UpdateType.Game,Follow);
        }

        private void Follow()
        {
            if (_ficon!=null)
            {
                var spawnPos=transform.localPosition+IconSpawnPos;
                _ficon.transform.position = spawnPos;
                // Rotation is reset on every update so the icon stays upright even if the unit
                // turns.
                _ficon.transform.rotation=Quaternion.identity;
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

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            // Marks the same point Follow uses, with radius 0.2.
            Gizmos.DrawSphere(transform.localPosition+ IconSpawnPos,0.2f);
        }
    }
}
