/*
 * Lists the current rogue run's stats and one entry per skill whenever the panel is enabled. Rows
 * are built asynchronously once the injected run data is available and destroyed again on disable.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;
using VContainer;

public class UI_RogueInfoContainer : UI_Logic
{
    [SerializeField] private GameObject uiInfoPrefab;
    [SerializeField]private Transform containerTra;
    [SerializeField] private TMP_Text otherInfo;

    private List<GameObject> infos;
    [Inject] private WelvavelRogueData _rogueData;
    /// <summary>
    /// Set by OnDisable so a ShowData still waiting for data stops without building rows.
    /// </summary>
    private bool iscance;
    private void OnEnable()
    {
        // The flag is reset before each fresh ShowData so re-enabling the panel shows it again.
        iscance = false;
        ShowData().Forget();
    }

    private async UniTask ShowData()
    {
        List<RogueSkillData> skillDatas = null;
        // Waits one frame at a time until injection fills _rogueData or the panel is disabled. The
        // yield uses the current scene's cancellation token.
        while (_rogueData==null && !iscance)
        {
            await UniTask.Yield(GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }
        if (iscance)
        {
            return;
        }
        skillDatas = _rogueData.GetAllSkillDatas();
        otherInfo.text = "游玩时间:" + _rogueData.GetPlayTimeInfo() + "      经验:" + _rogueData.GetLevelInfo() + "\n";
        otherInfo.text += $"关卡:{_rogueData.currentStageLevel}       等级:{_rogueData.currentPlayerLevel}";
        // With no skills, only the stat text is filled and infos stays as it was.
        if (skillDatas==null|| skillDatas.Count<=0)
        {
            return;
        }

        infos = new List<GameObject>();
        foreach (var item in skillDatas)
        {
            var info = Instantiate(uiInfoPrefab, containerTra);
            // Each row shows the skill title plus its level and result value.
            info.GetComponent<UI_RogueInfo>().SetInfo(item.Title,$"level:{item.NowLevel}——Add:{item.GetResultValue()}");
            infos.Add(info);
        }
    }

    private void OnDisable()
    {
        iscance = true;
        // Nothing to destroy if ShowData never built rows.
        if (infos==null|| infos.Count<=0)
        {
            return;
        }
        foreach (var item in infos)
        {
            Destroy(item.gameObject);
        }
        
        infos.Clear();
    }
}
