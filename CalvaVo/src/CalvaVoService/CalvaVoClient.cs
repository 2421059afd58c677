namespace CalvaVo.CalvaVoService
{
    public partial class CalvaVoClient
    {
        // The form the callers use: the value kind as the enum the contract sends as an int.
        public object ReadHKLMRegistryValue(string subkey, string value, Microsoft.Win32.RegistryValueKind valuekind)
        {
            return ReadHKLMRegistryValue(subkey, value, (int)valuekind);
        }
    }
}
