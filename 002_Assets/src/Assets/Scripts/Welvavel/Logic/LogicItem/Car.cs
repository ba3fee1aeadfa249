/*
 * Shows the player's sellable storage items as a page of in-world cards, one card per Point
 * transform. ShowItem fills up to Point.Count slots from a start index and returns the index where
 * its scan stopped, and that value is kept in nowShowIndex. NextPage, PrePage and Fresh each
 * return the current cards to the pool first, then move that index and redraw. Scene enter draws
 * the first page and subscribes Fresh to storage changes; scene exit unsubscribes it.
 */
using System.Collections.Generic;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using GARMERO;
using UnityEngine;

public class Car : MonoBehaviour, ISceneEnter, ISceneExit
{
    public UI_InWorldItem CarItem;
    public List<Transform> Point;

    public List<ActiveItemData> Storages => RoleData.Player.GetStorages();

    public List<GameObject> WillSells;

    /// <summary>
    /// Storage index one past the last entry scanned for the current page, not where the page
    /// began.
    /// </summary>
    private int nowShowIndex = 0;

    public GameObject RoguePassSprite;
    
    public void OnSceneEnter(SceneType sceneType)
    {
        nowShowIndex = ShowItem(0);
        RoleData.Player.OnStorageChange += Fresh;
        if (RoleData.Player.RoguePass == 1)
        {
            RoguePassSprite.SetActive(true);
        }
    }
    
    private void ClearAllItem()
    {
        foreach (var g in WillSells)
        {
            CarItem.BackToPool(g);
        }
        WillSells.Clear();
    }
    
    private void Fresh(ActiveItemData activeItemData)
    {
        ClearAllItem();
        // Steps back one page width so the redraw starts near the current page. With 4 points and
        // nowShowIndex 8, the redraw starts at 4.
        nowShowIndex-=Point.Count;
        if (nowShowIndex < 0)
        {
            nowShowIndex = 0;
        }
        nowShowIndex = ShowItem(nowShowIndex);
    }

    /// <summary>
    /// Skips null entries and entries without the Sell flag. Each placed card takes the next Point.
    /// Returns Storages.Count when the list runs out first.
    /// </summary>
    private int ShowItem(int beginIndex)
    {
        var fullCount = Point.Count;
        var showCount = 0;
        var i = beginIndex;
        for (; i < Storages.Count; i++)
        {
            // Checked before reading the entry, so the returned index is the first entry not yet
            // scanned.
            if (showCount >= fullCount)
            {
                break;
            }
            var storage = Storages[i];
            if (storage == null)
            {
                continue;
            }

            if (!storage.ItemData.ItemType.HasFlag(ItemType.Sell))
            {
                continue;
            }
            var newGo = CarItem.CreateInWorldUI(null,Point[showCount].position,storage);
            newGo.GetInterface<IUIBindData<CarCardData>>()
                .BindData(new CarCardData(storage.ItemData.ItemSprite,storage.ItemData.ItemName,storage.ItemData.GetPrice()));
            
            newGo.GetInterface<IUIBindData<IntegerVariable>>().BindData(RoleData.Player.GetCoinData());

            newGo.GetInterface<IUIBindData<RoleData>>().BindData(RoleData.Player);
            WillSells.Add(newGo);
            showCount++;
        }

        return i;
    }

    public void NextPage()
    {
       
        ClearAllItem();
        // Wraps back to the first page once the last page has been shown.
        if (nowShowIndex >= Storages.Count)
        {
            nowShowIndex = 0;
        }
        
        nowShowIndex = ShowItem(nowShowIndex);
    }

    public void PrePage()
    {
        
        ClearAllItem();
        // One page width gets back to the current page's start and a second gets to the previous
        // page. With 4 points and nowShowIndex 12, the redraw starts at 4.
        nowShowIndex-=Point.Count*2;

        if (nowShowIndex < 0)
        {
            nowShowIndex = 0;
        }
        Debug_M.Log(string.Format("nowShowIndex after decrement: {0}", nowShowIndex));
        nowShowIndex = ShowItem(nowShowIndex);
    }

    public void OnSceneExit()
    {
        RoleData.Player.OnStorageChange -= Fresh;
    }
}
