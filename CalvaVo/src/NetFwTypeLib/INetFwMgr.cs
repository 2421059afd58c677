/*
 * COM manager interface whose read-only LocalPolicy property leads on to the current firewall
 * profile.
 */
namespace NetFwTypeLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bound by GUID; type-equivalent across assemblies.
    /// </summary>
    [ComImport, Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), TypeIdentifier]
    public interface INetFwMgr
    {
        [DispId(1)]
        INetFwPolicy LocalPolicy { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
