// Stand-in for the Tencent Pandora SDK: src only imports the namespace com.tencent.pandora, so it holds a
// placeholder type that makes the namespace exist (an empty namespace is not visible from another assembly).
namespace com.tencent.pandora
{
    internal static class PandoraPlaceholder
    {
    }
}
