// Stand-in for the InControl plugin: the game only names the namespace in a `using` line, and a namespace exists only with a type in it, so this empty one holds it.
namespace InControl
{
    internal static class NamespaceHolder
    {
    }
}
