// Namespaces that 014 imports (using directives only; no type of them is used). Each holds a marker
// class so that the namespace exists in this assembly's metadata.
namespace JalviNo.CalteNo.Domain.Core.Contract
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.Domain.Core.Error
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.Domain.Core.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace JalviNo.CalteNo.Domain.Core.SQLSugar
{
    internal static class NamespaceMarker
    {
    }
}

