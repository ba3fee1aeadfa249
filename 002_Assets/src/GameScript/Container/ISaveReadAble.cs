/// <summary>
/// 可存档的数据：放进 SaveData 里由 SaveDataContainer 经 FileHelper 写入存档文件，
/// SaveLoaderManager.SaveData / LoadData 只接受实现了它的类
/// </summary>
public interface ISaveReadAble
{
}
