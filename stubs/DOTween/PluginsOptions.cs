// Stand-in for DOTween's DG.Tweening.Plugins.Options namespace: src only imports it, so it holds a
// placeholder type that makes the namespace exist.
namespace DG.Tweening.Plugins.Options
{
    internal static class OptionsPlaceholder
    {
    }
}
