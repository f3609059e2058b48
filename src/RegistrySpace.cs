/*
 * Chooses the registry root that a key lives under: the current user or the local machine.
 */
namespace DeepL.ViewModels.Registry
{
    public enum RegistrySpace
    {
        CurrentUser,
        LocalMachine
    }
}
