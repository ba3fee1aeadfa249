/*
 * Runs a unit's AI as a chain of external behaviors on one BehaviorTree component. BeginAi loads
 * the first entry and restarts the tree. Update then polls the behavior manager, and once the
 * current tree is no longer enabled, NextAi loads the next entry until the list runs out. Show
 * starts the chain, Hide tears it down, and Pause and Resume toggle the component. Awake must run
 * first, since it creates the tree and caches the manager.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class UnitAiStateMachine : UnitBase, IUnitAIStateMachine
{
    private BehaviorTree _behaviorTree;
    [SerializeField] private ExternalBehavior[] entryBehaviors;

    private BehaviorManager _behaviorManager;

    private void Awake()
    {
        _behaviorTree = gameObject.AddOrGetComponent_C<BehaviorTree>(null);
        // The tree starts disabled, so nothing runs until BeginAi assigns a behavior.
        _behaviorTree.DisableBehavior();
        _behaviorManager = BehaviorManager.instance;
    }

    public void ResetData(ExternalBehavior[] aiData)
    {
        entryBehaviors = aiData;
    }

    public override void Show()
    {
        BeginAi();
    }

    public override void Hide()
    {
        if (_behaviorTree != null)
        {
            _behaviorTree.DisableBehavior();

            _behaviorManager.DisableBehavior(_behaviorTree);

            // 让这个行为树组件失效，那么行为树不会执行Update等方法了
            _behaviorTree.enabled = false;
            _behaviorTree.ExternalBehavior = null;
        }
        isBegin = false;
    }

    public override void Pause()
    {
        base.Pause();
        _behaviorTree.enabled = false;
    }

    public override void Resume()
    {
        base.Resume();
        _behaviorTree.enabled = true;
    }

    public void BeginAi()
    {
        // The chain always restarts at the first entry. With a null or empty list nothing starts,
        // and isBegin keeps its old value.
        beginIndex = 0;
        if (entryBehaviors != null && entryBehaviors.Length > 0)
        {
            _behaviorTree.ExternalBehavior = entryBehaviors[beginIndex];
            Debug_M.Log($"TreeZombie:{_behaviorTree.ExternalBehavior}");
            _behaviorManager.RestartBehavior(_behaviorTree);
            _behaviorTree.EnableBehavior();
            _behaviorTree.enabled = true;
            isBegin = true;
            Debug_M.Log($"TreeZombie:{_behaviorTree.ExternalBehavior}");
        }
    }

    public BehaviorTree GetBehaviorTree()
    {
        return _behaviorTree;
    }

    private void NextAi()
    {
        // The index is advanced first. With three entries, the order is 0, 1, 2, and the call
        // after entry 2 finishes clears isBegin.
        beginIndex++;
        if (entryBehaviors != null && entryBehaviors.Length > 0)
        {
            if (beginIndex < entryBehaviors.Length)
            {
                _behaviorTree.ExternalBehavior = entryBehaviors[beginIndex];
                _behaviorTree.EnableBehavior();
                isBegin = true;
            }
            else
            {
                isBegin = false;
            }
        }
    }

    private int beginIndex;
    private bool isBegin;

    private void Update()
    {
        if (isBegin)
        {
            if (_behaviorManager != null)
            {
                if (!_behaviorManager.IsBehaviorEnabled(_behaviorTree))
                {
                    // The flag is cleared before NextAi, so a finished chain stays stopped; NextAi
                    // sets it again only when another entry exists.
                    isBegin = false;
                    NextAi();
                }
            }
        }
    }
}
