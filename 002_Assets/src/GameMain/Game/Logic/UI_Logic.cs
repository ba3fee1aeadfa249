/*
 * Serves as the base for UI components: it caches the RectTransform in Awake, receives an
 * IUIManager through VContainer injection, and stores the default UIData passed to SetDefaultData.
 */
using GARMERO.Item;
using GARMERO.UI;
using VContainer;

/// <summary>
/// UI的基础逻辑
/// </summary>
public abstract class UI_Logic : Logic, IUIDefault
{
    protected UIData defaultData;

    [Inject]
    protected IUIManager _UIManager;

    protected UnityEngine.RectTransform RectTransform;

    private void Awake()
    {
        RectTransform = GetComponent<UnityEngine.RectTransform>();
    }
    public void SetDefaultData(UIData uiData)
    {
        defaultData = uiData;
    }
}
