/*
 * A unit component that puts items into the IItemBag on its own GameObject. While shown, it
 * subscribes to add-item events and calls Receive Amount times for each event aimed at this
 * GameObject. Hiding disposes the subscription.
 */
using MessagePipe;
using GARMERO;
using GARMERO.Item;
using GARMERO.GameProgress;
using VContainer;


public class UnitReceiveItem : UnitBase, IReceive<ActiveItemData>
{
    System.IDisposable _disposable;
    [Inject]
    MessagePipe.ISubscriber<OnAddItemToEvent> _onGetItemEvent;
    [Inject]
    ItemManager _itemManager;
    [Inject]
    WelvavelGameData _gameData;
    [Inject]
    LogicManager _logicManager;

    IItemBag _itemBag;
    
    private void Awake()
    {
        // Cached once; if the GameObject has no IItemBag, Receive drops every item.
        _itemBag = gameObject.GetInterface<IItemBag>();
    }

    public override void Show()
    {
        _disposable = _onGetItemEvent.Subscribe(OnGetItemEvent);
    }
    
    public override void Hide()
    {
        // The null check makes Hide harmless before Show or when called twice.
        if (_disposable != null)
        {
            _disposable.Dispose();
            _disposable = null;
        }
    }


    /// <summary>
    /// 接收物品
    /// </summary>
    /// <param name="thing"></param>
    public void Receive(ActiveItemData thing)
    {
        Debug_M.Log(gameObject.name + " : Receive : " + thing.ItemData.ItemName);
        if (_itemBag == null)
        {
            return;
        }

        _itemBag.AppendItem(thing);
    }
    void OnGetItemEvent(OnAddItemToEvent onAddItemToEvent)
    {
        // All subscribed units get each event, so only events whose Needer is this GameObject are
        // handled.
        if (onAddItemToEvent.Needer == gameObject)
        {
            Debug_M.Log($"ReceiveThing:{onAddItemToEvent.activeItem.ItemData.ItemName},amount:{onAddItemToEvent.Amount}");
        
            // For example, Amount 3 appends the same activeItem to the bag three times.
            for (int i = 0; i < onAddItemToEvent.Amount; i++)
            {
                Receive(onAddItemToEvent.activeItem);
            }
        }
    }
}
