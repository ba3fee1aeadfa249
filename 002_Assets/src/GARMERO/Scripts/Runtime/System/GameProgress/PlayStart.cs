using GARMERO.FSM;
using VContainer;

namespace GARMERO.GameProgress
{
   public enum PlayState
   {
      /// <summary>
      /// 开始加载的时机
      /// </summary>
      Start,
      
      /// <summary>
      /// 操作的时机
      /// </summary>
      Running,
      
      /// <summary>
      /// 关闭时间
      /// </summary>
      End
   }
}
