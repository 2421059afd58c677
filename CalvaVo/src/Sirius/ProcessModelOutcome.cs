namespace CalvaVo.Sirius
{
    // The outcome codes of the stored model predictions: Untrusted = 0, Trusted = 1, Any/Other = 2.
    internal enum ProcessModelOutcome
    {
        Untrusted = 0,
        Trusted = 1,
        Other = 2
    }
}
