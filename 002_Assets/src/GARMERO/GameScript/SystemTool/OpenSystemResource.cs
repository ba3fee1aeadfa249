/*
 * Holds a static helper that reads Unity's persistent data path into a local.
 */
using UnityEngine;

namespace GARMERO.SystemTool
{
    /// <summary>
    /// 这是一个用于打开系统资源的类。
    /// </summary>
    public class OpenSystemResource
    {

        public static void OpenSaveFolder()
        {
            string path = Application.persistentDataPath;
        }
    }
}
