/*
 * Switches a unit's sprite, colliders, event and sound according to the fraction of its maximum
 * health that remains. Show finds the IHealth on the same object, subscribes HealthChange to its
 * CurrentHealth value and applies the current value once right away. Each later change recomputes
 * the fraction. ResetState then picks the first entry in AllState whose range holds that fraction,
 * and SetNowState applies the entry's sprite, colliders, event and sound.
 */
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Events;

namespace Welvavel
{
    public class UnitHealthState : UnitBase,IHealthState
    {
        /// <summary>
        /// One health band: NormalizedHealth.x is the lower bound and NormalizedHealth.y the upper
        /// bound, both inclusive, on the fraction of max health.
        /// </summary>
        [System.Serializable]
        public struct HealthState
        {
            public Vector2 NormalizedHealth;
            public Sprite sprite;
            public bool IsAction; 
            public UnityEvent Action;
            public bool ShowCollider;
            public GARMERO.GameProgress.SoundData SoundData;
        }
        [Header("单位血量从小到大")]
        [SerializeField]HealthState[] AllState;
        private IHealth ihealth;
        [SerializeField] SpriteRenderer _spriteRenderer;
        [SerializeField] Collider2D _collider;
        [SerializeField] Collider2D[] otherColliders2D;
        [SerializeField] Collider[] otherColliders;
        /// <summary>
        /// Last computed fraction of max health, written by HealthChange and read by ResetState.
        /// </summary>
        public float current_health_normalize;

        public override void Show()
        {
            ihealth = gameObject.GetInterface<IHealth>();
            ihealth.CurrentHealth.OnValueChanged += HealthChange;
            HealthChange(ihealth.CurrentHealth.Value);
        }

        void HealthChange(int health)
        {
            // Float division: 30 health of 120 gives 0.25. A MaxHealth of 0 gives infinity or NaN,
            // which no band matches, so the applied state stays as it was.
            current_health_normalize = health * 1f / ihealth.MaxHealth * 1f;
            Debug_M.Log($"health_normalize:{current_health_normalize}");
            ResetState();
        }

        public void ResetState()
        {
            // The first match wins and later entries are not checked, so a shared boundary goes to
            // the earlier entry: with bands (0,0.5) and (0.5,1), a fraction of 0.5 picks the
            // first. If no band matches, nothing is changed.
            foreach (var state in AllState)
            {
                if (current_health_normalize <= state.NormalizedHealth.y 
                      && current_health_normalize >= state.NormalizedHealth.x)
                {
                    SetNowState(state);
                    return;
                }
            }
        }

        void SetNowState(HealthState healthState)
        { 
            // A band without a sprite keeps whatever sprite an earlier band set.
            if (healthState.sprite != null)
            {
                _spriteRenderer.sprite = healthState.sprite;
            }

            // The main collider and both extra collider arrays are switched on or off together by
            // the one flag.
            if (healthState.ShowCollider)
            {
                if (_collider != null)
                {
                    _collider.enabled = true;
                }

                if (otherColliders  != null && otherColliders.Length >0)
                {
                    foreach (var collider in otherColliders)
                    {
                        collider.enabled = true;
                    }   
                }
                if (otherColliders2D != null && otherColliders2D.Length >0)
                {
                    foreach (var collider in otherColliders2D)
                    {
                        collider.enabled = true;
                    }   
                }
            }
            else
            {
                if (_collider != null)
                {
                    _collider.enabled = false; 
                }
                if (otherColliders  != null && otherColliders.Length >0)
                {
                    foreach (var collider in otherColliders)
                    {
                        collider.enabled = false;
                    }   
                }
                if (otherColliders2D != null && otherColliders2D.Length >0)
                {
                    foreach (var collider in otherColliders2D)
                    {
                        collider.enabled = false;
                    }   
                }
            }
            // The event and sound fire on every health change that lands in this band, not only
            // when the band changes; two hits inside the same band play the sound twice.
            healthState.Action?.Invoke();
            healthState.SoundData?.PlaySound(transform.position);
        }

        public override void Hide()
        {
            
        }
    }
}
