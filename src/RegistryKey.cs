/*
 * Adapts a Win32 registry key to IRegistryKey by passing each call straight through and wrapping
 * every opened or created sub key with the injected factory, so callers never handle the raw key.
 */
using System;
using DeepL.ViewModels.Registry;

namespace DeepL.Views.Registry
{
    internal class RegistryKey : IRegistryKey
    {
        private readonly Microsoft.Win32.RegistryKey key;
        private readonly Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory;

        public RegistryKey(Microsoft.Win32.RegistryKey key, Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory)
        {
            this.key = key;
            this.registryKeyFactory = registryKeyFactory;
        }

        public void SetValue(string name, object value) { this.key.SetValue(name, value); }

        public object GetValue(string name) { return this.key.GetValue(name); }

        /// <summary>
        /// The true argument opens or creates the sub key as writable.
        /// </summary>
        public IRegistryKey CreateSubKey(string name) { return this.registryKeyFactory(this.key.CreateSubKey(name, true)); }

        public IRegistryKey OpenSubKey(string name)
        {
            var subKey = this.key.OpenSubKey(name);
            // A missing sub key yields null instead of a wrapper; an existing one is opened
            // read-only.
            return subKey == null ? null : this.registryKeyFactory(subKey);
        }

        /// <summary>
        /// Removes the whole subtree, not just an empty key.
        /// </summary>
        public void DeleteSubKey(string name) { this.key.DeleteSubKeyTree(name); }

        public void DeleteValue(string name) { this.key.DeleteValue(name); }

        public void Close() { this.key.Dispose(); }

    }
}
