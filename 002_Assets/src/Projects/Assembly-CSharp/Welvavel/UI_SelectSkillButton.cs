/*
 * Fills a skill choice button with price and info text and wires a click that asks onClick whether
 * the choice succeeded. On success, the button moves under the UI form parent, plays its "select"
 * animation, closes the "RogueSkill" UI and turns off its listeners, raycast targets, Button and
 * event triggers, so it cannot be chosen again. On failure, nothing changes.
 */
using System;
using Welvavel;
using GARMERO;
using GARMERO.Item;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_SelectSkillButton : MonoBehaviour
{ 
    [SerializeField] private Graphic uIGraphic;
    [SerializeField] private EventTrigger eventTrigger;
    [SerializeField] private Animator animator;
    [SerializeField] private TMP_Text Price;
    [SerializeField] private Image InfoImage;
    [SerializeField] private TMP_Text Info;
    [SerializeField] private Button Button;
    private EventTrigger _eventTrigger;
    public void Init(RogueSkillData rogueSkillData,Func<bool> onClick)
    {
        _eventTrigger = gameObject.GetComponent<EventTrigger>();
        _eventTrigger.enabled = true;
        // Listeners are cleared first so repeated Init calls do not stack click handlers.
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(()=>
        {
            if (onClick())
            {
                transform.parent = ManagerBase<ImportantEntityManager>.Instance.UIFormParent.transform;
                _eventTrigger.enabled = false;
                animator.Play("select");
                ManagerBase<UIManager>.Instance.CloseUI("RogueSkill");
                Button.onClick.RemoveAllListeners();
                uIGraphic.raycastTarget = false;
                InfoImage.raycastTarget = false;
                Button.enabled = false;
                eventTrigger.enabled = false;
            }
            return;
        });
        // A NeedCoin of 30 shows as "$:30".
        Price.text = $"$:{rogueSkillData.NeedCoin}";
        Info.text = rogueSkillData.Info;
    }
}
