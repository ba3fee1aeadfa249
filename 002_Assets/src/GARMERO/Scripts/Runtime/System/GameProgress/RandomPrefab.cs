/*
 * Pairs an effect prefab with a float weight.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    public struct RandomPrefab
    {
        public float weight;
        public GameObject FxPrefab;
    }
}
