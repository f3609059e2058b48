/*
 * Wraps one open registry key: it reads, writes and deletes named values, creates, opens and
 * deletes subkeys, and closes the key.
 */
namespace DeepL.ViewModels.Registry
{
    public interface IRegistryKey
    {
        void SetValue(string name, object value);

        object GetValue(string name);

        IRegistryKey CreateSubKey(string name);

        IRegistryKey OpenSubKey(string name);

        void DeleteSubKey(string name);

        void DeleteValue(string name);

        void Close();
    }
}
