using System;
using System.Runtime.InteropServices;

namespace App.Parsing
{
	/// <summary>
	/// Download-control flags (DLCTL_*) that DownloadControlHost hands to the browser through
	/// DISPID_AMBIENT_DLCONTROL.
	/// </summary>
	[Flags]
	public enum ComFlags : int
	{
		Value128 = 0x80,
		Value256 = 0x100,
		Value512 = 0x200,
		Value1024 = 0x400,
		Value4096 = 0x1000,
		Value8192 = 0x2000,
		Value1073741824 = 0x40000000
	}

	/// <summary>IOleClientSite, in vtable order.</summary>
	[ComImport, Guid("00000118-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IClientSite
	{
		void SaveState();
		void GetMoniker(int dwAssign, int dwWhichMoniker, [MarshalAs(UnmanagedType.Interface)] ref object ppmon);
		void GetContainer([MarshalAs(UnmanagedType.Interface)] ref object p);
		void ShowHost();
		void SetWindowVisible(bool fEnable);
		void RequestLayout();
	}

	/// <summary>IOleObject, up to SetClientSite (its first slot).</summary>
	[ComImport, Guid("00000112-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEmbeddedObject
	{
		void SetClientSite(IClientSite pClientSite);
	}

	/// <summary>IOleControl, up to OnAmbientPropertyChange (third slot, called SetCursor here).</summary>
	[ComImport, Guid("B196B288-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IObjectDataHost
	{
		void GetControlInfo(IntPtr pCI);
		void OnMnemonic(IntPtr pMsg);
		void SetCursor(int dispID);
	}
}
