/*
 * Plays an entry animation on Awake and a trigger animation when BeginAnimation is called, and
 * exposes helpers to play a sound at this object's position, raise a UnityEvent or hide the
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerPlayAnimtion : MonoBehaviour
{
    private Animator _animator;
    public string EntryAnimName;
    public string TriggerAnimName;
    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        // The Animator is looked up on this same GameObject; without one, Awake fails here.
        _animator.Play(EntryAnimName);
        
    }

    public void BeginAnimation()
    {
        _animator.Play(TriggerAnimName);
    }

    public void PlaySound(SoundDataNormal soundDataNormal)
    {
        soundDataNormal.PlaySound(transform.position);
    }

    private void TriggerEvent()
    {
          OnAnimTriggerEvent?.Invoke();
    }
    

    private void SetSelfHide()
    {
        gameObject.SetActive(false);
    }
    public UnityEvent OnAnimTriggerEvent;
    
}
