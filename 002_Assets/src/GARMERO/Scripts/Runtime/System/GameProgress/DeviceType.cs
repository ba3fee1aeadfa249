namespace GARMERO.GameProgress
{
    public enum DeviceType
    {
        Android,        // 安卓
        Windows,        // Windows（通常是台式机或笔记本电脑）
        iOS,            // 苹果移动设备
        MacOS,          // 苹果桌面设备
        Linux,          // Linux（通常是台式机或笔记本电脑）
        WebGL,          // WebGL（浏览器中的网页游戏）
        Unknown,         // 无法识别的设备类型
        Mobile = Android
    }

}
