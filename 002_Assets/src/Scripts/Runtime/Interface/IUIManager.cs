/*
 * Generic UI manager that opens panels by name with optional struct data and a repeat flag
 * defaulting to false; the non-generic form fixes that data to UIActiveData.
 */
using GARMERO.UI;

public interface IUIManager<T> : IInterface where T : struct
{
    UI_Logic OpenUI(string panelName, T? uiActiveData = null, bool repeat = false);
    void CloseUI(string uiPanelType);
}

public interface IUIManager : IUIManager<UIActiveData>
{
}
