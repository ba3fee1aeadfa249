// Stand-in for DOTween's plugin options (DG.Tweening.Plugins.Options): the option types that tag each tweener.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }
}
