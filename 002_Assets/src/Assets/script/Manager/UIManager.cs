using System.Collections.Generic;
using System.Linq;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using VContainer;

public class UIType
{
    public const string Pause = "Pause";
    public const string Tips = "Tips";
    public const string MessageBox = "MessageBox";
    public const string SunData = "SunData";
    public const string PlayerBloodShow= "PlayerBloodShow";
    public const string ControllInfo = "ControllInfo";
    public const string CoinData= "CoinData";
    public const string GameMessage = "GameMessage";
    public const string AnimButton = "AnimButton";
    public const string SelectRogue = "RogueSkill";
    public const string GamePass = "GamePass";
    public const string ExpBar = "ExpBar";
    public const string RoguePause = "UIData_RoguePause";
    public const string RogueComplete = "RogueComplete";
}

[CreateAssetMenu(fileName = "UIManager", menuName = "GARMEROFrame/Manager/UIManager")]
public class UIManager : ManagerBase<UIManager>, IUIManager, IUIManager<UIActiveData>, IInterface
{
    [Inject] LevelManager _levelManager;
    [Inject] private InputManager _inputManager;
    public UIData_MessageBoxUI DefaultMessageBox;
    public UIData_Tips DefaultTips;
    public UIData_PauseUI DefaultPause;
    public UIData_AndroidUI AndroidUI;
    public UIData SunData;
    public UIData CoinData;
    public UIData_BloodShow BloodShow;
    public UIData ControllInfo;
    public UIData GameMessage;
    public UIData AnimButton;
    public UIData UIData_SelectRogue;
    public UIData GamePass;
    public UIData ExpBar;
    public UIData RoguePause;
    public UIData RogueComplete;
    [Inject] private GameEntry _gameEntry;
    [Inject] private LogicManager _logicManager; 

    [Inject]
    private IPublisher<OnBeginSelectRogueSkill> _selectSkill;

    private Dictionary<string, GameObject> spawendUI;


    public void OpenAndroid(GameState gameState)
    {
        try
        {

            if (gameState == GameState.Running)
            {

                if (AndroidUI.IsCanShow(_levelManager.NowLevel.sceneType))
                {
                    Debug_M.Log($"NowDevice:{GameEntryBase.Instance.NowDevice},levelType:{_levelManager.NowLevel.sceneType}");

                    AndroidUI.Show();

                }
                if (GameSetting.GetSetting<bool>(GameSettingKey.IsShowControllInfo))
                {
                    OpenUI(UIType.ControllInfo);

                }
            }
            else
            {
                AndroidUI.Close();
            }

        }

        catch (System.Exception) { Debug_M.Log("不支持的设备"); }

       
    }

    public void CloseAndroid()
    {
        AndroidUI.Close();
    }

    public override void Initialize()
    {
        base.Initialize();

        spawendUI = new Dictionary<string, GameObject>();
    }

    public UI_Logic OpenUI(string panelName, UIActiveData? uiActiveData = null, bool repeat = false)
    {
        Debug_M.Log($"请求打开{panelName}");
        if (!spawendUI.ContainsKey(panelName))
        {
            spawendUI[panelName] = null;
        }
        if (spawendUI[panelName] != null)
        {
            CloseUI(panelName);
            if (!repeat)
            {
                return null;
            }
        }
        
        GameObject go = null;
        switch (panelName)
        {
            case UIType.Pause:
                if (!DefaultPause.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = DefaultPause.SpawnUI(uiActiveData);
                break;            
            case UIType.MessageBox:
                if (!DefaultMessageBox.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = DefaultMessageBox.SpawnUI(uiActiveData);
                break;           
            case UIType.Tips:
                if (!DefaultTips.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = DefaultTips.SpawnUI(uiActiveData);
                break;
            case UIType.SunData:
                if (!SunData.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = SunData.SpawnUI(uiActiveData);
                break;
            case UIType.PlayerBloodShow:
                if (!BloodShow.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = BloodShow.SpawnUI(uiActiveData);
                break;
            case UIType.ControllInfo:
                if (!ControllInfo.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = ControllInfo.SpawnUI(uiActiveData);
                break;
            case UIType.CoinData:
                if (!CoinData.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = CoinData.SpawnUI(uiActiveData);
                break;           
            case UIType.GameMessage:
                if (!GameMessage.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = GameMessage.SpawnUI(uiActiveData);
                break;   
            case UIType.AnimButton:
                if (!AnimButton.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = AnimButton.SpawnUI(uiActiveData);
                break; 
            case UIType.SelectRogue:
                if (!UIData_SelectRogue.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = UIData_SelectRogue.SpawnUI(uiActiveData);
                break; 
            case UIType.GamePass:
                if (!GamePass.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = GamePass.SpawnUI(uiActiveData);
                break; 
            case UIType.ExpBar:
                if (!ExpBar.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = ExpBar.SpawnUI(uiActiveData);
                break;
            case UIType.RoguePause:
                if (!RoguePause.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = RoguePause.SpawnUI(uiActiveData);
                break;
            case UIType.RogueComplete:
                if (!RogueComplete.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return null;
                }
                go = RogueComplete.SpawnUI(uiActiveData);
                break; 
        }
        Debug_M.Log($"打开UI:{panelName}");
        spawendUI[panelName] = go;
        return go.GetComponent<UI_Logic>();
    }

    public void CloseUI(string uiPanelType)
    {
        if (!spawendUI.ContainsKey(uiPanelType))
        {
            return;
        }
        if (spawendUI[uiPanelType] == null)
        {
            
            return;
        }

        GameObject ui = spawendUI[uiPanelType];

        Debug_M.Log($"关闭UI:{uiPanelType}");

        ui.gameObject.SetActive(false);


        _logicManager.BackToLogicPool(ui);

        spawendUI[uiPanelType] = null;
    }

    public static GameObject GetUI(string uiPanelType)
    {
        if (Instance.spawendUI.ContainsKey(uiPanelType))
        {
            return Instance.spawendUI[uiPanelType];
        }
        else
        {
            return null;
        }
    }

    public void CloseAll()
    {
        if (spawendUI == null)
        {
            return;
        }
        var titles = spawendUI.Where(s => s.Value != null).Select(k => k.Key).ToList();
        foreach (var title in titles)
            CloseUI(title);
        spawendUI.Clear();

    }

  



    public override void OnEnterScene()
    {
        base.OnEnterScene();
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.UI);
        GlobalCancel.ResetTocken( GlobalCancel.TockenType.UI);
    
        _inputManager.PlayerInput.onUICancleStart += () =>
        {
            Debug_M.Log("PauseGame");
            if(LevelManager.Instance.NowLevel is WelvavelRogue)
            {
                OpenUI(UIType.RoguePause);
            }
            else
            {
                OpenUI(UIType.Pause);
            }
        };

        _gameEntry.OnGameStateChange += OpenAndroid;
#if UNITY_ANDROID
        AndroidUI.Show();
#endif
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.UI);
        GlobalCancel.Cancel(GlobalCancel.TockenType.UI);
        if (_gameEntry != null)
        {
            _gameEntry.OnGameStateChange -= OpenAndroid;
        }
        CloseAll();

    }

    public override void Tick()
    {
        base.Tick();
        if (Debug_M.IsDebug)
        {
            if (Input.GetKeyDown(KeyCode.K))
            {
                _selectSkill.Publish(new OnBeginSelectRogueSkill(""));
            }
        }
    }
}
