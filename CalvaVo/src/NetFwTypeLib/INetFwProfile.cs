/*
 * COM profile interface whose FirewallEnabled flag can be read and written.
 */
namespace NetFwTypeLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), TypeIdentifier]
    public interface INetFwProfile
    {
        /// <summary>
        /// Holds one vtable slot; removing it misaligns FirewallEnabled's accessors.
        /// </summary>
        void _VtblGap1_1();

        [DispId(2)]
        bool FirewallEnabled { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [DispId(2)] set; }
    }
}
