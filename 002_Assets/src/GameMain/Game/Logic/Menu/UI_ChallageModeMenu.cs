/*
 * Builds the challenge-mode level list on demand. Show plays the show animation and spawns a
 * pooled LevelSelectButton for every challenge level that the saved progress marks as unlocked.
 * Hide returns those buttons to the pool and plays the hide animation. Because the list is rebuilt
 * on each Show, newly unlocked levels appear without extra bookkeeping.
 */
using GARMERO.GameProgress;
using GARMERO.Pool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战模式的选关界面
/// </summary>
public class UI_ChallageModeMenu : MonoBehaviour
{
    LevelData[] allLevel;
    public GameObject UI_LevelButtonPrefab;
    public RectTransform UI_LevelButtonContainer;
    public SoundData showSound;
    Animator Animator;
    List<LevelSelectButton> levelbuttons;
    bool _isShow;

    private void Awake()
    {
        Animator = GetComponent<Animator>();
        levelbuttons = new List<LevelSelectButton>();
    }
    void Start()
    {
        // The level list is filled once here, so Show expects Start to have run first.
        allLevel = LevelManager.Instance.GetChallengeLevel();
    }

    public void Show()
    {
        // Without this guard, a second Show would spawn a second copy of every button.
        if (_isShow)
            return;
        _isShow = true;
        Animator.Play("show");
        foreach (var levelData in allLevel)
        {
            if (GameLevelData.Instance.JudgeIsUnlock(levelData.LevelName))
            {
                var currentSelectButton = GameEntry.ObjectPoolManager.SpawnObjectUI(UI_LevelButtonPrefab,
                    parent: UI_LevelButtonContainer.transform).GetComponent<LevelSelectButton>();
                currentSelectButton.Init(levelData);
                levelbuttons.Add(currentSelectButton);
            }
        }
        showSound?.PlaySound();
    }

    public void Hide()
    {
        if (levelbuttons != null)
        {
            foreach (var item in levelbuttons)
            {
                GameEntry.ObjectPoolManager.BackToPool(item.gameObject);
            }
            levelbuttons.Clear();
        }
        Animator.Play("hide");
        _isShow = false;
    }
}
