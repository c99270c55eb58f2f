// Namespaces that 014 imports (using directives only; no type of them is used). Each holds a marker
// class so that the namespace exists in this assembly's metadata.
namespace JalviNo.CalteNo.PublicComponent.DataPermission
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.PublicComponent.OrderNoGenerate
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.PublicComponent.PageHelper
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.PublicComponent.Security
{
    internal static class NamespaceMarker
    {
    }
}

