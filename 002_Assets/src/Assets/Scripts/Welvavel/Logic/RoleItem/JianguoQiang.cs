/*
 * Scene-placed wall unit. On scene enter it initialises and shows itself, and in a WelvavelRogue
 * level it raises max health by half per RogueLevel and refills current health. It destroys itself
 * on scene exit.
 */
using DG.Tweening;
using GARMERO.Combat;
using GARMERO.GameProgress;
using Spine.Unity;
using UnityEngine;

public class JianguoQiang : Logic, ISceneEnter, ISceneExit
{
    [SerializeField]
    private SpriteRenderer frontImage;
    public void OnSceneEnter(SceneType sceneType)
    {
        Init();
        Show(null);
        var unitHealth = GetComponent<UnitBattleHealth>();
        if (ManagerBase<LevelManager>.Instance.NowLevel as WelvavelRogue != null)
        {
            // With MaxHealth 100 and RogueLevel 2, this adds 100 for a total of 200. The cast
            // drops any fraction.
            unitHealth.MaxHealth += (int)(unitHealth.MaxHealth * WelvavelRogue.RogueLevel * 0.5f);
            unitHealth.CurrentHealth.Value = unitHealth.MaxHealth;
        }
    }
    
    public void OnSceneExit()
    {
        Destroy(gameObject);
    }

    public void ShowFrontImage()
    {
        // The front sprite stays hidden until this is called.
        frontImage.enabled = true;
    }
}
