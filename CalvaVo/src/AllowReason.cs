/*
 * Declares a two-value enum of reasons.
 */
namespace CalvaVo
{
    public enum AllowReason
    {
        /// <summary>
        /// Listed first, so it is zero and the enum's default.
        /// </summary>
        Blocked_NoAllowRule,
        RunDll32_64_Hardcoded
    }
}
