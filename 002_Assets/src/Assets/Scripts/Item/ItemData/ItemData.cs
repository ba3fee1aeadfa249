/*
 * Defines an item asset: display fields, ItemType flags, a sell price range and three prefabs for
 * the item's ground, logic and UI forms. Each Create method asks LogicManager to spawn one of
 * those prefabs. It hands over this asset plus its OnLogicInit and OnLogicShow hooks, so
 * subclasses can configure the spawned object. It then gives that object an ActiveItemData if the
 * object exposes IActiveItemData. BackToPool returns such objects to the logic pool.
 */
using System;
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 物品数据
    /// </summary>
    [CreateAssetMenu(fileName = "ItemData", menuName = "GARMEROFrame/Item/ItemData", order = 1)]
    public class ItemData : ScriptDataBase
    {
        public string ItemName = "阳光手套";
        public ItemType ItemType;
        public Sprite ItemSprite;
        public GameObject GroundItemPrefab;
        public GameObject LogicPrefab;
        public GameObject UIPrefab;
        public string Information = "可以收集阳光";
        public int SunAmount =1;
        public int CoinAmount =1;
        public int AddSlotAmount =1;
        /// <summary>
        /// Min and max for GetPrice; the int overload of Random.Range excludes the max, so (3,6)
        /// yields 3, 4 or 5.
        /// </summary>
        [SerializeField]  private Vector2Int SellPrice;
        [Range(0,1f)] public float DropProbility=1;
        private bool IsDroped()
        {
            return ItemType.HasFlag(ItemType.Droped);
        }

        private bool IsSun()
        {
            return ItemType.HasFlag(ItemType.Sun);
        }
        
   

        private bool IsCoin()
        {
            return ItemType.HasFlag(ItemType.Coin);
        }

        private bool IsAddSlot()
        {
            return ItemType.HasFlag(ItemType.AddSlot);
        }
    
        public int GetPrice()
        {
            // The roll is clamped to 1..1000, so a range of (0,0) still returns 1.
            return Mathf.Clamp(UnityEngine.Random.Range(this.SellPrice.x,this.SellPrice.y),1,1000);
        }

        public virtual ActiveItemData CreateActiveItemData(Vector3? pos=null)
        {
            return ActiveItemData.Create<ActiveItemData>(this,pos);
        }
        
        public virtual GameObject CreateGroundItem(Vector3? spawnPos=null,ActiveItemData activeItme=null)
        {
            // A null position becomes the world origin, and that same value is stored as
            // GroundItemPos below.
            spawnPos ??= Vector3.zero;
            var spawnLogic=LogicManager.Instance.ShowLogic(this,GroundItemPrefab,spawnPos,OnLogicInit,OnLogicShow);
            // The data is created even when the spawned object has no IActiveItemData, but it is
            // attached only when it has one.
            if (activeItme ==null)
            {
                activeItme = CreateActiveItemData();
            }
            if (spawnLogic.TryGetInterface<IActiveItemData>(out var activeItemData))
            {
                activeItme.GroundItemPos= spawnPos.Value;
                activeItemData.ActiveData=activeItme;
            }
            return spawnLogic;
        }
        public virtual GameObject CreateLogicGo(Vector3? spawnPos=null,ActiveItemData activeItemData=null)
        {
            // spawnPos is passed on as given, null included, and data is created only when the
            // spawned object can hold it.
            var spawnLogic=LogicManager.Instance.ShowLogic(this,LogicPrefab,spawnPos,OnLogicInit,OnLogicShow);
            if (spawnLogic.TryGetInterface<IActiveItemData>(out var dataHolder))
            {
                if (activeItemData ==null)
                {
                    activeItemData = CreateActiveItemData();
                }

                dataHolder.ActiveData = activeItemData;
            }
            return spawnLogic;
        }
        public virtual GameObject CreateUIItem(ActiveItemData activeItemData=null,Vector3? anchorPos=null,Transform parent=null)
        {
            var spawnLogic=LogicManager.Instance.ShowUILogic(this,UIPrefab,anchorPos,OnLogicInit,OnLogicShow,parent);
            if (spawnLogic.TryGetInterface<IActiveItemData>(out var dataHolder))
            {
                if (activeItemData ==null)
                {
                    activeItemData = CreateActiveItemData();
                }
                dataHolder.ActiveData=(activeItemData);
            }
            // Scale is reset to one after spawning, whatever the prefab or parent left it at.
            spawnLogic.transform.localScale =Vector3.one;
            return spawnLogic;
        }
        /// <summary>
        /// Hook handed to LogicManager with every spawn; it is empty here and overridden by
        /// subclasses such as UIData and Item_Camera.
        /// </summary>
        public virtual void OnLogicShow(GameObject willspawnLogic)
        {
            
        }

        public virtual void OnLogicInit(GameObject willspawnLogic)
        {
            
        }
        public void BackToPool(GameObject Object)
        {
            // Null objects are ignored rather than sent to the pool.
            if (Object == null) return;
            LogicManager.Instance.BackToLogicPool(Object);
        }

        public void Show(Vector3? spawnPos=null,ActiveItemData activeItme=null)
        {
            
        }
    }
}
