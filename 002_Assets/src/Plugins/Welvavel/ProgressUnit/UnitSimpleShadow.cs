/*
 * Keeps a pooled shadow object on the ground below a unit by raycasting from a named child point.
 * ShowShadow(true) spawns the shadow once and parents it to the unit, and ShowShadow(false)
 * returns it to the pool. While the shadow is out, UpdateShadow moves it to the nearest hit every
 * frame and on each OnMove of every IMovement found during Show. Show (when isShowShowShadow is
 * set) and UnitMiniOpen create the shadow, while Hide and UnitMiniClose release it.
 */
using System.Collections.Generic;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

namespace Welvavel
{
    public class UnitSimpleShadow : UnitBase,IShadow,IUnitMini
    {
        [SerializeField]ShadowData _shadowData;
        private Transform shootPoint;
        [SerializeField] bool openShadow;
        public GameObject currentShadow;
        private static List<GameObject> shadows;
        public bool isShowShowShadow;
        private IMovement[] _movements;
        private void Awake()
        {
            // Searches the whole hierarchy by name once; the ray origin then follows that child.
            shootPoint = TransformExtensions.FindDeep(transform, _shadowData.ShotPointName);
        }

        private void Update()
        {
            UpdateShadow();
        }

        private void UpdateShadow()
        {
            // openShadow is set by ShowShadow or the inspector and gates both the per-frame and
            // the OnMove updates.
            if (!openShadow)
            {
                return;
            }

            // Only the nearest hit is used; with no hit, the shadow is hidden rather than left at
            // its last spot.
            if (_shadowData.RayData.Shoot3DGetNear(shootPoint.position, out var hitData))
            {
                currentShadow.transform.position = hitData.HitPoint;
                // The world rotation is reset so the child shadow does not tilt with the unit.
                currentShadow.transform.rotation = Quaternion.identity;
                currentShadow.SetActive(true);
            }
            else
            {
                currentShadow.SetActive(false);
            }
        }

        public void ShowShadow(bool isShow)
        {
            
            
            openShadow = isShow;
            if (isShow)
            {
                // An existing shadow is reused, so repeated calls keep at most one.
                if (currentShadow == null)
                {
                    currentShadow = _shadowData.SpawnShadow(name+"," + gameObject.name, gameObject);
                    Debug_M.Log(name+ ":ShowShadow:" + currentShadow.gameObject.GetInstanceID());
                    currentShadow.transform.localScale = Vector3.one * _shadowData.ShadowScale;
                    currentShadow.transform.SetParent(transform);
                }

                currentShadow.SetActive(true);


            }
            else
            {
                if(currentShadow!=null)
                {
                    Debug_M.Log(name + ":HideShadow:" + currentShadow.gameObject.GetInstanceID());
                    // Returning the shadow to the pool and nulling the field lets the next
                    // ShowShadow(true) spawn a fresh one.
                    _shadowData.BackToPool(currentShadow);
                    currentShadow = null;
                }
            }
        }

        public override void Show()
        {
            if (isShowShowShadow)
            {
                ShowShadow(true);
            }

            // UpdateShadow is subscribed to every movement so the shadow also follows moves made
            // between frames; Hide unsubscribes from the same cached array.
            if (gameObject.TryGetInterfaces<IMovement>(out _movements))
            {
                foreach (var movement in _movements)
                {
                    movement.OnMove += UpdateShadow;

                }
            }
            
        }

        public override void Hide()
        {
            Debug_M.Log("UnitHide SimpleShadow:" + gameObject.name);
            ShowShadow(false);
            if (_movements != null)
            {
                foreach (var movement in _movements)
                {
                    movement.OnMove -= UpdateShadow;
                    
                }
            }
        }

        public void UnitMiniOpen()
        {
            Debug_M.Log("UnitMiniClose SimpleShadow:" + gameObject.name);
            ShowShadow(true);
            
        }

        public void UnitMiniClose()
        {
            ShowShadow(false);
        }
    }
    
    
}
