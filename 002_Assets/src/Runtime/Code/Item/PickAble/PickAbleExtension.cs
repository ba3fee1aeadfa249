/*
 * Lets a GameObject pick up the nearest pickable object around it. It gathers colliders within
 * radius of its position and keeps the IPickedAble whose transform is closest. It then calls
 * PickedUp with the picker, and does nothing when no pickable is found.
 */
using GARMERO;
using UnityEngine;

namespace BelmeLix.Item
{
    public static class PickAbleExtension
    {
        public static void PickSomeThingAround(this GameObject picker, float radius = 1)
        {
            Collider[] colliders = Physics.OverlapSphere(picker.transform.position , radius);
            IPickedAble target = null;
            float closestDistance = float.PositiveInfinity;

            foreach (var collider in colliders)
            {
                if (collider.gameObject.GetInterface<IPickedAble>() is IPickedAble pickedAble)
                {
                    float distance = Vector3.Distance(picker.transform.position, collider.transform.position);
                    // Strict comparison keeps the first of equal distances; with candidates at 0.7
                    // and 0.4, the 0.4 one wins.
                    if (distance < closestDistance)
                    {
                        target = pickedAble;
                        closestDistance = distance;
                    }
                }
            }

            if(target != null)
            {
                target.PickedUp(picker);
            }
        }
    }
}
