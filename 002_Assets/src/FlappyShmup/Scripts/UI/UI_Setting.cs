/*
 * Keeps settings widgets and variable objects in step. BindData copies a variable's current value
 * into a slider or toggle, and after Start has added the listener, user changes write back into
 * whichever variable is bound.
 */
using TMPro;
using GARMERO.Data;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_SettingSliderValue : UI_Logic,IUIBindData<FloatVariable>,IUIBindData<IntegerVariable>
{
    [SerializeField] private Slider slider;
    [SerializeField] private TMP_Text text;

    private FloatVariable _floatVariable;
    private IntegerVariable _intVariable;
    
    private void Start()
    {
        slider.onValueChanged.AddListener(SetValue);
    }

    public void SetValue(float data)
    {
        // The float and int checks are independent: if both variables are bound, both receive the
        // value and the label ends up showing the int text.
        if (_floatVariable != null)
        {
            _floatVariable.Value = data;
            // "F2" gives two decimals, so 0.5 shows as "0.50" here but as "0.5" right after
            // BindData.
            text.text = _floatVariable.Value.ToString("F2");
        }

        if (_intVariable != null)
        {
            // The cast truncates toward zero, so a slider value of 2.9 stores 2.
            _intVariable.Value =(int)data;
            text.text = $"{_intVariable.Value}";
        }
    }
    
    public void BindData(FloatVariable data)
    {
        _floatVariable = data;
        // Once Start has run, setting slider.value to a different value also raises
        // onValueChanged, so SetValue writes the slider's range-clamped value back into the
        // variable.
        slider.value = data.Value;
        text.text = $"{data.Value}";
    }

    public void BindData(IntegerVariable data)
    {
        _intVariable = data;
        slider.value = _intVariable.Value;
        text.text = $"{data.Value}";
    }
}

public class UI_SettingToggleValue : UI_Logic,IUIBindData<BoolVariable>
{
    [SerializeField] private Toggle _toggle;

    private BoolVariable _boolVariable;
    private void Start()
    {
        _toggle.onValueChanged.AddListener(OnValueChange);
    }
    
    public void OnValueChange(bool value)
    {
        if (_boolVariable != null)
        {
            _boolVariable.Value = value;
        }
    }
    
    public void BindData(BoolVariable data)
    {
        _boolVariable = data;
        _toggle.isOn = data.Value;
    }
}
