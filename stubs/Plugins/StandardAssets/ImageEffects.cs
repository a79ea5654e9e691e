// Stand-in for Standard Assets' ImageEffects: the game only names the namespace in `using` lines, and a namespace exists only with a type in it, so this empty one holds it.
namespace UnityStandardAssets.ImageEffects
{
    internal static class NamespaceHolder
    {
    }
}
