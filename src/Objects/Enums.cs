/*
 * Enumerations for how an option is shown, what type its value holds, and how a registry key is
 * typed.
 */
namespace TeldeVik.Objects
{
    public enum OptionUIType
    {
        RadioButton = 0,
        CheckBox = 1,
    }
    public enum OptionValueType
    {
        String = 0,
        Integer = 1,
    }
    public enum RegistryKeyType
    {
        None = 0,
        String = 1,
        Number = 2,
        Version = 3,
        Date = 4,
    }
}
