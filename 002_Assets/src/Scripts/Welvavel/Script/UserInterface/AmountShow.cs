/*
 * Displays an integer variable as text next to an icon. BindData subscribes to the variable's
 * changes and shows its current value. Each change writes the number as text and plays the
 * animator's "trigger" state. Hiding or exiting the scene removes the handler, so BindData must
 * run first because both dereference the bound variable.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GARMERO.UI;
using GARMERO.Data;
using GARMERO.GameProgress;

public class AmountShow : UI_Logic,IUISprite,IUIText,IUIBindData<IntegerVariable>,ISceneExit
{
    [SerializeField] Image image;
    [SerializeField] TMP_Text text;
    [SerializeField] Animator animator;
    public IntegerVariable IntegerVariable;
    public bool EnableShow;
    protected override void OnShow()
    {
        // Restores the anchored position from the default data, but only when that data exists.
        if (defaultData != null)
        {
            RectTransform.anchoredPosition = defaultData.AnchorPos;
        }
    }

    protected override  void OnHide()
    {
        IntegerVariable.OnValueChanged -= OnValueChange;
    }
    void OnValueChange(int value)
    {
        SetText($"{value}");

        animator.Play("trigger");
    }
    public void SetImage(Sprite sprite)
    {
        image.sprite = sprite;
    }
    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void BindData(IntegerVariable data)
    {
        IntegerVariable = data;
        IntegerVariable.OnValueChanged += OnValueChange;
        OnValueChange(IntegerVariable.Value);
    }

    public void OnSceneExit()
    {
        IntegerVariable.OnValueChanged -= OnValueChange;
    }
}
