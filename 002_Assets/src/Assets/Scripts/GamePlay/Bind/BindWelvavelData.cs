/*
 * On scene entry, connects this object's integer-binding component to the player's coin or sun
 * counter, chosen by BindDataType; RoleData.Player must already exist.
 */
using GARMERO.Data;
using GARMERO.GameProgress;
using UnityEngine;
public class BindWelvavelData : MonoBehaviour, ISceneEnter, IInterface
{
  public BindType BindDataType = BindType.Sun;
  public void OnSceneEnter(SceneType sceneType)
  {
    var bindData = gameObject.GetInterface<IBindData<IntegerVariable>>();
    if (BindDataType == BindType.Coin)
    {
      bindData.BindData(RoleData.Player.GetCoinData());
    }
    else if (BindDataType == BindType.Sun)
    {
      bindData.BindData(RoleData.Player.GetSunData());
    }
  }

  public enum BindType
  {
    Sun,
    Coin,
  }
}
