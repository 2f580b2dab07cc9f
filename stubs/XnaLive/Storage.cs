// Stand-in for Microsoft.Xna.Framework.Storage (Xbox storage devices), which MonoGame does not have.
// The game only names the namespace; nothing in it is used.
namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// XNA's namespace has StorageDevice and StorageContainer; this stub has none.
    /// </summary>
    internal static class StorageNamespace { }
}
