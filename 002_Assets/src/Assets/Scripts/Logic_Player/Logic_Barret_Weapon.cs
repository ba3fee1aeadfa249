/// <summary>
/// On show it caches the object's IEquipAble and subscribes to its equip events. Equipping widens
/// the camera view by 3 and unequipping calls AddView(-3), so a matched pair cancels out. OnHide
/// removes both handlers again so that repeated shows do not stack them.
/// </summary>
public class Logic_Barret_Weapon : Logic
{
    IEquipAble _equipAble;

    protected override void OnInit()
    {
        
    }

    protected override void OnShow()
    {
        _equipAble = gameObject.GetInterface<IEquipAble>();
        _equipAble.OnEquip += AddView;
        _equipAble.OnUnEquip += ReduceView;
    }

    void AddView(UnityEngine.GameObject self,UnityEngine.GameObject equiper)
    {
        LogicSingleton<Logic_Camera>.GO.GetInterface<ICamera>().AddView(3);
    }

    void ReduceView(UnityEngine.GameObject self, UnityEngine.GameObject equiper)
    {
        LogicSingleton<Logic_Camera>.GO.GetInterface<ICamera>().AddView(-3);
    }

    protected override void OnHide()
    {
        _equipAble.OnEquip -= AddView;
        _equipAble.OnUnEquip -= ReduceView;
    }

    protected override void OnPause()
    {
        
    }

    protected override void OnResume()
    {
        
    }
}
