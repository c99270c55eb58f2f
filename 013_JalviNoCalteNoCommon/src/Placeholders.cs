// Namespaces that other parts import (016: Data, Log; 014 and 021: the rest) and that hold no types of their own.
// A namespace exists for a referencing assembly only through a type in it, hence one internal marker each.
// (JalviNo.CalteNo.Common.Exception and .Common are left out: inside JalviNo.CalteNo.Common they would hide System.Exception
// and the JalviNo.CalteNo.Common namespace itself.)
namespace JalviNo.CalteNo.Common.Data
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Log
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Define
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Enums
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Filter
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Helper
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Logging
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Properties
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Resources
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Utility
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Utils
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Constant.AdCodes
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Exceptions
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.ExcelGenerator
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Interface.BLL.ProCode.Prc.Model
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Nuts
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Policy
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.UI
{
    internal static class NamespaceMarker
    {
    }
}
namespace JalviNo.CalteNo.Common.Util
{
    internal static class NamespaceMarker
    {
    }
}
