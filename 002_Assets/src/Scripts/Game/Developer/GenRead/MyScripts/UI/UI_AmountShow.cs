/*
 * Shows an integer value as text and plays the animator's trigger state whenever the value
 * changes. It subscribes to the bound variable on show and unsubscribes on hide. With EnableShow
 * set, enabling the object binds the player's sun value and shows it, and disabling hides it.
 */
using VContainer;
using VContainer.Unity;
using GARMERO.Data;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GARMERO.Item;
using GARMERO.UI;
using Spine.Unity;

public class UI_AmountShow : UI_Logic, IUISprite, IInterface, IUIText, IUIBindData<IntegerVariable> {

    [SerializeField]
    Image image;

    [SerializeField]
    TMP_Text text;
    [SerializeField]
    Animator animator;
    public IntegerVariable IntegerVariable;
    public bool EnableShow = false;
    private void OnEnable() {
        if (EnableShow) {
            IntegerVariable = RoleData.Player.GetSunData();
            OnShow();
        }
    }
    private void OnDisable() {
        if (EnableShow) {
            OnHide();
        }
    }
    protected override void OnShow() {
        if (defaultData != null) {
            RectTransform.anchoredPosition = defaultData.AnchorPos;
        }

        IntegerVariable.OnValueChanged += OnValueChange;
        // Calls the handler once right away so the text matches the current value before any
        // change arrives.
        OnValueChange(IntegerVariable.Value);
    }

    protected override void OnHide() {
        // Must pair with the subscription in OnShow, or the handler keeps running after the object
        // is hidden.
        IntegerVariable.OnValueChanged -= OnValueChange;
    }

    private void OnValueChange(int value) {
        SetText($"{value}");
        animator.Play($"trigger");
    }

    public void SetImage(Sprite sprite) {
        image.sprite = sprite;
    }

    public void SetText(string text) {
        this.text.text = text;
    }

    public void BindData(IntegerVariable data) {
        IntegerVariable = data;
    }

}
