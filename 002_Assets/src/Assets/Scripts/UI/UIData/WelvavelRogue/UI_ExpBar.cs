/*
 * Shows experience progress on a slider that is reset to empty each time the panel is shown, then
 * set from a current and maximum pair.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.Item;
using GARMERO.Sound;
using UnityEngine;
using UnityEngine.UI;

public class UI_ExpBar : UI_Logic
{
    [SerializeField] private Slider _slider;

    protected override void OnShow()
    {
        base.OnShow();
        _slider.value = 0;
    }

    public void OnValueChange(int currentExp, int maxExp)
    {
        float nowRate = 0;
        // Zero or negative experience leaves the bar empty; otherwise the ratio is clamped to 0–1,
        // so 150 of 100 fills it, and a max of 0 divides to infinity, which also clamps to full.
        if (currentExp>0)
        {
            nowRate = Mathf.Clamp((float)currentExp / (float)maxExp, 0, 1);
        }
        _slider.value = nowRate;
    }
    
    private void OnValueChange(int value)
    {
        Debug_M.Log("经验改变");
    }
}
