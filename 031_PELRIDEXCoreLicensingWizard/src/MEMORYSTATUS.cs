/*
 * Mirrors the Win32 MEMORYSTATUS layout in sequential field order so kernel32 can fill it; the
 * UIntPtr fields follow the process's pointer width.
 */
using System;
using System.Runtime.InteropServices;

namespace PELRIDEX.Core.Licensing.Wizard
{
	/// <summary>Memory figures filled in by kernel32's GlobalMemoryStatus.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MEMORYSTATUS
	{
		public uint dwLength;
		public uint dwMemoryLoad;
		public UIntPtr dwTotalPhys;
		public UIntPtr dwAvailPhys;
		public UIntPtr dwTotalPageFile;
		public UIntPtr dwAvailPageFile;
		public UIntPtr dwTotalVirtual;
		public UIntPtr dwAvailVirtual;
	}
}
