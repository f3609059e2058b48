/*
 * Hands out one key info for each name and space, lists them, forgets them, and opens a space's
 * root key. Get and Remove work in the current-user space unless told otherwise.
 */
using System.Collections.Generic;

namespace DeepL.ViewModels.Registry
{
    public interface IRegistryManager
    {
        IEnumerable<IRegistryKeyInfo> All { get; }

        IRegistryKeyInfo Get(string name, RegistrySpace space = RegistrySpace.CurrentUser);

        void Remove(string name, RegistrySpace space = RegistrySpace.CurrentUser);

        IRegistryKey OpenRegistrySpaceKey(RegistrySpace space);
    }
}
