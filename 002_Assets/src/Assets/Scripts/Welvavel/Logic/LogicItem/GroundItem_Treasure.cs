/*
 * Shows a treasure lying on the ground until something triggers it. OnShow must run before
 * SetData, which stores the treasure, subscribes OnTrigger through the hook OnShow built, and sets
 * the sprite and scale. OnTrigger hides the shadow, picks the treasure, stops animation,
 * unsubscribes and returns the object to the pool.
 */
using System;
using GARMERO.Item;
using UnityEngine;

public class GroundItem_Treasure : Logic
{
    ITriggerObj iTriggerObj;

    Item_Treasure itemTreasure;
    SpriteRenderer _spriteRenderer;

    Animator _animator;

    private void Awake()
    {
        _spriteRenderer = transform.FindDeep("Render").GetComponent<SpriteRenderer>();
        _animator = gameObject.GetComponent<Animator>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (_spriteRenderer == null)
        {
            Debug.Log("No _spriteRenderer");
            // Returning here skips assigning AddOnTrigger, the hook that SetData passes on.
            return;
        }
        
        AddOnTrigger = (iT) =>
        {
            // Kept so OnTrigger can unsubscribe itself from this same trigger object.
            this.iTriggerObj = iT;
            iT.SubTriggerCallBack(OnTrigger);
        };
    }

    public void SetData(Item_Treasure treasureData)
    {
        itemTreasure = treasureData;
        gameObject.TryGetInterfaceRunAction<ITriggerObj>(AddOnTrigger);
        _spriteRenderer.sprite = itemTreasure.ItemSprite;
        _spriteRenderer.transform.localScale = Vector3.one * treasureData.IConScale;
    }

    private Action<ITriggerObj> AddOnTrigger;

    Action<IShadow> closeShadow = (sha) => { sha.ShowShadow(false); };

    public void OnTrigger(GameObject hit)
    {
        gameObject.TryGetInterfaceRunAction<IShadow>(closeShadow);
        itemTreasure.PickTreasure(gameObject, hit);
        _animator.Play("stop");
        _animator.enabled = false;
        if (iTriggerObj != null)
            iTriggerObj.UnSubTriggerCallBack(OnTrigger);
        BackToPool();
    }
}
