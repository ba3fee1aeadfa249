/*
 * Binds a slider to one stored game setting, read as an int or a float according to the bound
 * data. Each slider change is written back and shown in a text label.
 */
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class SettingSliderValue:UI_Logic, IUIBindData<SettingSliderValue.DataType>
{
   [SerializeField]
   private Slider slider;
   [SerializeField]
   private TMPro.TMP_Text   text;

   private DataType _dataType = default;
   
  void Start()
  {
      slider.onValueChanged.AddListener(SetValue);
  }

  public void SetValue(float data)
  {
      if (_dataType.IsInt)
      {
         // In int mode the slider value is truncated, e.g. 3.7 stores 3, and the label shows the
         // value SetSetting returns.
         int d =  GameSetting.SetSetting<int>(_dataType.Key, (int)data);
         text.text = $"{d}";
      }
      else
      {
         GameSetting.SetSetting<float>(_dataType.Key,data);
         // Floats are shown with one decimal, e.g. 0.46 shows as 0.5.
         text.text = data.ToString("F1");
      }
  }

  public void BindData(DataType data)
  {
      _dataType = data;
      if (_dataType.IsInt)
      {
          // Assigning slider.value raises onValueChanged once the Start listener exists, so the
          // value just read is written back through SetValue.
          slider.value = GameSetting.GetSetting<int>(data.Key);
          text.text = $"{slider.value}";
      }
      else
      {
          slider.value = GameSetting.GetSetting<float>(data.Key);
          text.text = slider.value.ToString("F1");
      }
  }
  

  public struct DataType
  {
      public DataType(bool isInt, string key)
      {
          IsInt = isInt;
          Key = key;
      }

      public bool IsInt;
      public string Key;
  }

  
  
}
