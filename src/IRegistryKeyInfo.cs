/*
 * Names a key inside one registry space, and opens, creates, deletes or closes the key it names.
 */
namespace DeepL.ViewModels.Registry
{
    public interface IRegistryKeyInfo
    {
        string Name { get; }

        RegistrySpace RegistrySpace { get; }

        string FullName { get; }

        IRegistryKey OpenKey();

        IRegistryKey CreateOrOpenKey();

        void DeleteKey();

        void Close();
    }
}
