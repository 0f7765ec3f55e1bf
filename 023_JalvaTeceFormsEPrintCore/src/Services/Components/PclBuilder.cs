/*
 * Declares P/Invoke bindings to the native PCLBuilder.dll with the Cdecl calling convention.
 * CreateJob returns a handle that the other four functions take as their first argument.
 * AddCommand and AddFormulary pass managed byte arrays together with explicit lengths. GetBytes
 * returns a native pointer and writes its size into the ref argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#pragma warning disable IDE1006 // Estilos de Nomenclatura

namespace JalvaTec.eForms.EPrint.Core.Services.Components
{
    [ExcludeFromCodeCoverage]
    public static class PclBuilder
    {
        [DllImport("PCLBuilder.dll", EntryPoint = "Job_Create", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateJob();

        [DllImport("PCLBuilder.dll", EntryPoint = "Job_AddPCLCommand", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddCommand(IntPtr job, byte[] pclCommand, int commandLength);

        /// <summary>
        /// The lengths are passed separately because the native side receives only raw array
        /// pointers. The bool return uses the default P/Invoke marshalling as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("PCLBuilder.dll", EntryPoint = "Job_AddFormulary", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool AddFormulary(IntPtr job, byte[] pclFormBytes, int pclFormBytesLength, byte[] xmlRegistersBytes, int xmlRegistersLength);

        /// <summary>
        /// sizeBuffer is written by the native code. The returned pointer refers to unmanaged
        /// memory, so its bytes must be copied out, for example with Marshal.Copy and that size.
        /// </summary>
        [DllImport("PCLBuilder.dll", EntryPoint = "Job_GetPCLBytes", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetBytes(IntPtr job, ref int sizeBuffer);

        [DllImport("PCLBuilder.dll", EntryPoint = "Job_Delete", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DeleteJob(IntPtr job);
    }

    #pragma warning restore IDE1006 // Estilos de Nomenclatura
}
