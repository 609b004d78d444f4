// Stands in for XNA 3.1's Media and Net namespaces, which the game only imports: one internal
// type each, since an empty namespace does not reach a referencing assembly.
namespace Microsoft.Xna.Framework.Media
{
    internal class Placeholder
    {
    }
}

namespace Microsoft.Xna.Framework.Net
{
    internal class Placeholder
    {
    }
}
