/*
 * Declares a COM interop view of a shell shortcut object. Each property reaches the COM object
 * through a fixed dispatch id, string values cross the boundary as BSTRs, and Save is called after
 * the properties are set. The ComImport and TypeIdentifier attributes together with the GUID let
 * the runtime match this interface to the COM type by its identity, without a referenced interop
 * assembly.
 */
namespace IWshRuntimeLibrary{
 
	/// <summary>
	/// The runtime asks the COM object for this interface by this GUID, so the casts fail unless it
	/// stays exactly as written.
	/// </summary>
	[System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
	[System.Runtime.InteropServices.TypeIdentifier]
    [System.Reflection.DefaultMember("FullName")]
	[System.Runtime.InteropServices.ComImport]
	public interface IWshShortcut
	{
		/// <summary>
		/// The dispatch ids 1001, 1003, 1005, 1006, 1007 and 2001 belong to the COM type, and calls
		/// are routed by them, so they must not be renumbered.
		/// </summary>
		string Description
		{
			[System.Runtime.InteropServices.DispId(1001)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get; 
			[System.Runtime.InteropServices.DispId(1001)]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[param: System.Runtime.InteropServices.In]
			set; 
		}

		string IconLocation
		{
			[System.Runtime.InteropServices.DispId(1003)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get; 
			[System.Runtime.InteropServices.DispId(1003)]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[param: System.Runtime.InteropServices.In]
			set; 
		}

		string TargetPath
		{
			[System.Runtime.InteropServices.DispId(1005)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get; 
			[System.Runtime.InteropServices.DispId(1005)]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[param: System.Runtime.InteropServices.In]
			set; 
		}

		/// <summary>
		/// WindowStyle has no marshalling attribute and crosses as a 32-bit integer.
		/// </summary>
		int WindowStyle
		{
			[System.Runtime.InteropServices.DispId(1006)]
			get; 
			[System.Runtime.InteropServices.DispId(1006)]
			[param: System.Runtime.InteropServices.In]
			set; 
		}

		string WorkingDirectory
		{
			[System.Runtime.InteropServices.DispId(1007)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get; 
			[System.Runtime.InteropServices.DispId(1007)]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[param: System.Runtime.InteropServices.In]
			set; 
		}

        [System.Runtime.InteropServices.DispId(2001)]
		void Save();

	}
}
