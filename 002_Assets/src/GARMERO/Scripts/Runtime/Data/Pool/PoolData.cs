/*
 * Lists the three load modes an asset source can use: Editor, Resouces and AssetsBundle.
 */
namespace GARMERO.Data
{
    public enum LoadMode
    {
        Editor,
        Resouces,
        AssetsBundle
    }
}
