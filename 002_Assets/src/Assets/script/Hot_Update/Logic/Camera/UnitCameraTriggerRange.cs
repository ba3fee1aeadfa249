/*
 * Replaces the camera confiner's bounding volume with whichever collider enters this object's
 * trigger.
 */
using Cinemachine;
using UnityEngine;

public class UnitCameraTriggerRange : UnitBase
{
    CinemachineConfiner _cinemachineConfiner;
    private void Awake()
    {
        _cinemachineConfiner = gameObject.GetComponent<CinemachineConfiner>();
    }

    public override void Show()
    {
        
    }

    public override void Hide()
    {
        
    }

	private void OnTriggerEnter(Collider other)
	{
		// Any entering collider replaces the bound, not only the player's.
		_cinemachineConfiner.m_BoundingVolume = other.GetComponent<Collider>();
		Debug_M.Log("切换相机范围:"+other.gameObject.name);
    }
}
