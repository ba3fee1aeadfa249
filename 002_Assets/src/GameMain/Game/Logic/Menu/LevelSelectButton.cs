/*
 * Shows one level's title, preview and background on a menu button and starts that level when
 * pressed; Init must run before SelectLevelEnterGame, which uses the stored level.
 */
using GARMERO.GameProgress;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进入关卡的按钮
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    private LevelData levelData;
    public Image BackGround;
    public Image Image;
    public TMP_Text Text;
    public void Init(LevelData levelData)
    {
        this.levelData = levelData;
        Image.sprite = levelData.SceneSprite;
        Text.text = levelData.LevelTitle;
        BackGround.sprite = levelData.SceneBackGround;
    }
    public void SelectLevelEnterGame()
    {
        levelData.BeginLevel();
    }
}
