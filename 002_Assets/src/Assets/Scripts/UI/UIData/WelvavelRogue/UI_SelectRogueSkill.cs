/*
 * Shows the rogue skill-pick panel. It pauses the game and background audio, then lays out one
 * button per randomly drawn skill. Picking a skill levels it up at once, then destroys its button
 * and publishes OnSelectRogueSkillSuccess after one second. Give-up publishes the same event and
 * closes the panel. OnHide destroys the remaining buttons and undoes the pauses.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Sound;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

public class UI_SelectRogueSkill : UI_Logic
{
    public GameObject UISelectSkillButton;
    public Transform container;
    [SerializeField] private Button giveUp;
    [SerializeField] private HorizontalLayoutGroup horizontalLayoutGroup;
    

    [Inject] private WelvavelRogueData rogueData;

    /// <summary>
    /// Buttons still on screen; OnHide destroys whatever is left in it.
    /// </summary>
    private List<UI_SelectSkillButton> buttonSkills;

    [Inject] private IPublisher<OnSelectRogueSkillSuccess> _publisher;

    protected override void OnInit()
    {
        base.OnInit();
        // Created once at init and cleared on each show, so the list is reused across openings.
        buttonSkills = new List<UI_SelectSkillButton>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Anonymous listener, so OnHide has to remove all listeners to detach it.
        giveUp.onClick.AddListener(()=>
        {
            _publisher.Publish(new OnSelectRogueSkillSuccess());
            UIManager.Instance.CloseUI("RogueSkill");
        } );
        buttonSkills.Clear();
        var infos = rogueData.GetRandomRogueDatas(baseCardAmount: 3);
        for (int i = 0; i < infos.Count; i++)
        {
            // Shrinks the layout as the card count moves away from 3. With 5 cards: scalevalue is
            // 0.2, spacing is 124.88 - 160 = -35.12, and each card is scaled to 0.8. With 3 cards:
            // spacing stays 124.88 and the scale stays 1.
            var scalevalue = Mathf.Abs(3 - infos.Count) * 0.1f;
            horizontalLayoutGroup.spacing = 124.88f-scalevalue*800;
            var skill = Instantiate(UISelectSkillButton, container).GetComponent<UI_SelectSkillButton>();
            var skillData = infos[i];
            skill.Init(skillData, () =>
            {
                // The picked button leaves the list right away so OnHide does not destroy it; the
                // timed action destroys it instead.
                buttonSkills.Remove(skill);
                TimeLineManager.AddTimingAction(1f, _ =>
                {
                    Destroy(skill.gameObject);
                    _publisher.Publish(new OnSelectRogueSkillSuccess());
                });
                // The level-up happens immediately, while destruction and the success event wait
                // one second.
                skillData.LevelUp(); 
                return true; }
            );
            skill.transform.localScale=Vector3.one*(1- scalevalue);
            buttonSkills.Add(skill);
            
        }

        // Pause key 3; OnHide releases it with the same key and resumes background audio.
        GameEntryBase.PauseGame(true,3);
        SoundManager.Instance.PauseAllBackGround();
    }

    protected override void OnHide()
    {
        base.OnHide();
        giveUp.onClick.RemoveAllListeners();
        foreach (var item in buttonSkills)
        {
            Destroy(item.gameObject);
        }
        buttonSkills.Clear();
        GameEntryBase.PauseGame(false,3);
        SoundManager.Instance.ResumeAllBackGround();
    }
}
