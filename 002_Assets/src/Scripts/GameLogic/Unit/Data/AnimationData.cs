/*
 * Asset that maps names to SavedAnimation entries and also holds a default controller and an idle
 * name. Entries go in by filling NeedAdd and calling AddToAnimationData, and come out through
 * GetAnimation.
 */
using GARMERO.GameProgress;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "AnimationData", menuName = "GARMEROFrame/EntityData/Animation/AnimationData", order = 1)]
public class AnimationData : ScriptDataBase
{
    [SerializeField] private Dictionary<string, SavedAnimation> animationData = new Dictionary<string, SavedAnimation>();

    public SavedAnimation GetAnimation(string commondName)
    {
        if (this.animationData.TryGetValue(commondName, out SavedAnimation savedAnimation))
        {
            // If a found entry has no normalized value, it gets negative infinity, and the result
            // is stored back into the map so later lookups see it.
            if (!savedAnimation.normalized.HasValue)
            {
                savedAnimation.normalized = float.NegativeInfinity;
                animationData[commondName] = savedAnimation;
            }
            return savedAnimation;
        }
        // Unknown names get SavedAnimation.Empty() instead of a lookup failure.
        return SavedAnimation.Empty();
    }

    public RuntimeAnimatorController DefaultRuntimeAnimatorController;
    public string IdleAnimiation = "idle";

    public SavedAnimation NeedAdd;

    public void AddToAnimationData()
    {
        // The entry is keyed by NeedAdd.AnimationName, so adding a name that already exists
        // overwrites that entry.
        animationData[NeedAdd.AnimationName] = NeedAdd;
    }
}
