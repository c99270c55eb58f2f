// COM interop declarations of the Windows Script Host shell object (WScript.Shell, wshom.ocx) used by ShortcutHelper,
// in the same hand-made form as IWshShortcut.cs. Windows only: the COM class does not exist under Mono.
namespace IWshRuntimeLibrary
{
	[System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.CoClass(typeof(WshShellClass))]
	public interface WshShell : IWshShell3
	{
	}

	[System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWshShell3
	{
		[System.Runtime.InteropServices.DispId(1002)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object CreateShortcut([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PathLink);
	}

	[System.Runtime.InteropServices.Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class WshShellClass
	{
	}
}
