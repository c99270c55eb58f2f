// Namespaces that 014 imports (using directives only; no type of them is used). Each holds a marker
// class so that the namespace exists in this assembly's metadata.
namespace JalviNo.CalteNo.Infrastructure.Cross.Extend
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.Infrastructure.Extension
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.Infrastructure.Repositories.Base
{
    internal static class NamespaceMarker
    {
    }
}

