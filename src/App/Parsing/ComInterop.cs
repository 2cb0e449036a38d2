/*
 * Declares COM interop types for hosting a browser control: flag values for its download-control
 * ambient property, and IUnknown-based interfaces whose method order maps to native vtable slots
 * by position, so IOleObject and IOleControl expose only their leading slots.
 */
using System;
using System.Runtime.InteropServices;

namespace App.Parsing
{
	/// <summary>
	/// Download-control flags that DownloadControlHost hands to the browser through
	/// DISPID_AMBIENT_DLCONTROL.
	/// </summary>
	[Flags]
	public enum DLCTL : int
	{
		/// <summary>
		/// Flags combine with bitwise OR, so NO_SCRIPTS | NO_JAVA gives 0x180.
		/// </summary>
		NO_SCRIPTS = 0x80,
		NO_JAVA = 0x100,
		NO_RUNACTIVEXCTLS = 0x200,
		NO_DLACTIVEXCTLS = 0x400,
		NO_FRAMEDOWNLOAD = 0x1000,
		RESYNCHRONIZE = 0x2000,
		SILENT = 0x40000000
	}

	/// <summary>In vtable order.</summary>
	[ComImport, Guid("00000118-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleClientSite
	{
		/// <summary>
		/// Reordering or removing these declarations shifts every later slot, sending calls to the
		/// wrong native method.
		/// </summary>
		void SaveObject();
		void GetMoniker(int dwAssign, int dwWhichMoniker, [MarshalAs(UnmanagedType.Interface)] ref object ppmon);
		void GetContainer([MarshalAs(UnmanagedType.Interface)] ref object ppContainer);
		void ShowObject();
		void OnShowWindow(bool fShow);
		void RequestNewObjectLayout();
	}

	/// <summary>Up to SetClientSite (its first slot).</summary>
	[ComImport, Guid("00000112-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleObject
	{
		void SetClientSite(IOleClientSite pClientSite);
	}

	/// <summary>Up to OnAmbientPropertyChange (its third slot).</summary>
	[ComImport, Guid("B196B288-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleControl
	{
		void GetControlInfo(IntPtr pCI);
		void OnMnemonic(IntPtr pMsg);
		void OnAmbientPropertyChange(int dispID);
	}
}
