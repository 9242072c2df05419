/*
 * Embedded COM interop interface for a stage controller, bound by its GUID and called through the
 * listed dispatch ids. Axis, position, delta and range values cross as VARIANTs held in boxed
 * objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.PriorATXLib
{
    [ComImport]
    [TypeIdentifier]
    [Guid("B26C9782-8C13-11D0-ABE2-00A024BBB05E")]
    public interface IStageController
    {
        [DispId(1610743808)]
        void Connect();

        [DispId(1610743809)]
        void MoveTo([In] [MarshalAs(UnmanagedType.Struct)] ref object axis, [In] [MarshalAs(UnmanagedType.Struct)] ref object position);

        [DispId(1610743810)]
        void MoveDelta([In] [MarshalAs(UnmanagedType.Struct)] ref object axis, [In] [MarshalAs(UnmanagedType.Struct)] ref object delta);

        [DispId(1610743811)]
        void ZeroXyz();

        short Port { [DispId(1)] get; [DispId(1)][param: In] set; }

        /// <summary>
        /// Range takes an axis argument, which a C# property cannot, so its getter and setter are
        /// declared as SpecialName methods sharing dispatch id 5.
        /// </summary>
        [SpecialName]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Range([In] [MarshalAs(UnmanagedType.Struct)] ref object axis);

        [SpecialName]
        [DispId(5)]
        void set_Range([In] [MarshalAs(UnmanagedType.Struct)] ref object axis, [In] [MarshalAs(UnmanagedType.Struct)] ref object value);

        [IndexerName("position")]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object axis] { [DispId(12)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
