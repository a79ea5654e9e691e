// Stand-in for the UI.Controller plugin: the game only names the namespace in a `using` line, and a namespace exists only with a type in it, so this empty one holds it.
namespace UI.Controller
{
    internal static class NamespaceHolder
    {
    }
}
