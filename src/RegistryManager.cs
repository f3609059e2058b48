/*
 * Keeps one key info per space and path. Each info is created on the first Get through the
 * injected factory and returned unchanged afterwards, so callers that share a path share its
 * cached key handle. Dispose closes every tracked info but keeps it listed, so it can be reopened
 * later.
 */
using System;
using System.Collections.Generic;
using DeepL.ViewModels.Registry;

namespace DeepL.Views.Registry
{
    internal class RegistryManager : IRegistryManager, IDisposable
    {
        private readonly Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory;
        private readonly Func<RegistrySpace, string, IRegistryKeyInfo> registryKeyInfoFactory;

        /// <summary>
        /// A live view of the tracked infos.
        /// </summary>
        public IEnumerable<IRegistryKeyInfo> All => this.registryKeyInfos.Values;

        private readonly IDictionary<Tuple<RegistrySpace, string>, IRegistryKeyInfo> registryKeyInfos =
            new Dictionary<Tuple<RegistrySpace, string>, IRegistryKeyInfo>();

        public RegistryManager(Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory, Func<RegistrySpace, string, IRegistryKeyInfo> registryKeyInfoFactory)
        {
            this.registryKeyFactory = registryKeyFactory;
            this.registryKeyInfoFactory = registryKeyInfoFactory;
        }

        public IRegistryKeyInfo Get(string name, RegistrySpace space = RegistrySpace.CurrentUser)
        {
            // Tuples compare by value, and the string part is case-sensitive, so paths that differ
            // only in case get separate infos.
            var key = Tuple.Create(space, name);
            if (!this.registryKeyInfos.ContainsKey(key))
            {
                var info = this.registryKeyInfoFactory(space, name);
                this.registryKeyInfos[key] = info;
            }

            return this.registryKeyInfos[key];
        }

        public void Remove(string name, RegistrySpace space = RegistrySpace.CurrentUser)
        {
            var key = Tuple.Create(space, name);
            // Only forgets the info: it is neither closed nor deleted, and Dispose no longer
            // reaches it.
            this.registryKeyInfos.Remove(key);
        }

        public IRegistryKey OpenRegistrySpaceKey(RegistrySpace space) { return this.registryKeyFactory(Constants.SpaceRegistryKeys[space]); }

        public void Dispose()
        {
            foreach (var item in this.registryKeyInfos.Values)
            {
                item.Close();
            }
        }
    }
}
