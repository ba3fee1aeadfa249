/*
 * Plays the "show" and "hide" animator states of a storage menu, each with an optional sound and
 * UnityEvent. Awake wires the Confirm button to hide the menu.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_MenuStorage : MonoBehaviour
{
    private Animator _animator;
    public SoundData OpenSound;
    public SoundData CloseSound;
    public Button Confirm;
    public UnityEvent OnShow;
    public UnityEvent OnHide;
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        Confirm.onClick.AddListener(HideStorage);
    }

    public void ShowStorage()
    {
        _animator.Play("show");
        OpenSound?.PlaySound();
        OnShow?.Invoke();

    }
    public void HideStorage()
    {
        _animator.Play("hide");
        CloseSound?.PlaySound();
        OnHide?.Invoke();
    }
}
