/*
 * COM policy interface, reached through INetFwMgr.LocalPolicy, that exposes the current profile.
 */
namespace NetFwTypeLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), TypeIdentifier]
    public interface INetFwPolicy
    {
        /// <summary>
        /// Dispatch id 1; read-only, returns the profile interface.
        /// </summary>
        [DispId(1)]
        INetFwProfile CurrentProfile { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1)] get; }
    }
}
