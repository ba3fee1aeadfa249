/*
 * Shows a message according to its struct type: NormalTips opens a timed tip box, VersionData
 * opens the GameMessage panel, and any other type is only logged.
 */
using GARMERO.NetWork;
using GARMERO.UI;

namespace GARMERO.Frame
{
    public partial class GameMessageManager
    {
        /// <summary>
        /// 按消息类型展示:普通提示 / 游戏消息面板
        /// </summary>
        private void ShowMessage<T>(T data) where T : struct
        {
            // Matching on the generic struct boxes it; a type with no case here falls to default.
            switch (data)
            {
                case NormalTips tips:
                    MessageBox.ShowTips(new UIActiveData(null, tips.Message, uITimeData: new UITimeData(tips.Surtime, tips.Surtime, 0)));
                    break;
                case VersionData version:
                    uiManager.OpenUI(UIType.GameMessage, new UIActiveData(other: new UIGameMessageData
                    {
                        Title = version.Title,
                        Content = version.Content,
                        Surtime = version.ConnectSurtime
                    }));
                    break;
                default:
                    Debug_M.LogWorning($"没有对应的消息展示:{typeof(T).Name}");
                    break;
            }
        }
    }
}
