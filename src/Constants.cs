/*
 * Maps each registry space to its root hive, from which the other classes open keys; a space
 * absent here makes the indexer throw KeyNotFoundException.
 */
using System.Collections.Generic;
using DeepL.ViewModels.Registry;

namespace DeepL.Views.Registry
{
    public static class Constants
    {
        public static readonly IReadOnlyDictionary<RegistrySpace, Microsoft.Win32.RegistryKey> SpaceRegistryKeys =
            new Dictionary<RegistrySpace, Microsoft.Win32.RegistryKey>
            {
                [RegistrySpace.CurrentUser] = Microsoft.Win32.Registry.CurrentUser,
                [RegistrySpace.LocalMachine] = Microsoft.Win32.Registry.LocalMachine
            };
    }
}
