// Stand-in for System.Windows.Interactivity (not served). Its only caller, 099's TimeEditor, imports the namespace and
// calls none of its members, so the stand-in holds no public member: this internal type only makes the namespace exist.
namespace System.Windows.Interactivity
{
    internal static class NamespaceMarker
    {
    }
}
