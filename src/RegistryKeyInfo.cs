/*
 * Describes one key by space and path, and hands out a single cached writable wrapper for it that
 * is opened on first use. OpenKey and CreateOrOpenKey share that cache, so whichever runs first
 * decides the instance. Close and DeleteKey clear the cache, so the next call reopens the key.
 */
using System;
using DeepL.ViewModels.Registry;

namespace DeepL.Views.Registry
{
    internal class RegistryKeyInfo : IRegistryKeyInfo
    {
        private readonly Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory;

        public string Name { get; }
        public RegistrySpace RegistrySpace { get; }

        /// <summary>
        /// For example, CurrentUser with Name Software\App gives HKEY_CURRENT_USER\Software\App.
        /// </summary>
        public string FullName => Constants.SpaceRegistryKeys[this.RegistrySpace].Name + "\\" + this.Name;

        private IRegistryKey key;

        public RegistryKeyInfo(RegistrySpace space, string name, Func<Microsoft.Win32.RegistryKey, IRegistryKey> registryKeyFactory)
        {
            this.Name = name;
            this.RegistrySpace = space;
            this.registryKeyFactory = registryKeyFactory;
        }

        public IRegistryKey OpenKey()
        {
            if (this.key == null)
            {
                var key = Constants.SpaceRegistryKeys[this.RegistrySpace].OpenSubKey(this.Name, true);
                // A missing key is not cached, so a later call tries to open it again.
                this.key = key == null ? null : this.registryKeyFactory(key);
            }

            return this.key;
        }

        public IRegistryKey CreateOrOpenKey()
        {
            if (this.key == null)
            {
                // Creates any missing part of the path.
                var key = Constants.SpaceRegistryKeys[this.RegistrySpace].CreateSubKey(this.Name, true);
                this.key = this.registryKeyFactory(key);
            }

            return this.key;
        }

        /// <summary>
        /// Closes and drops the cached wrapper, so the next open call reopens the key.
        /// </summary>
        public void DeleteKey()
        {
            // Deletes the key tree from the root before the cached handle is released.
            Constants.SpaceRegistryKeys[this.RegistrySpace].DeleteSubKeyTree(this.Name);
            this.key?.Close();
            this.key = null;
        }

        public void Close()
        {
            this.key?.Close();
            this.key = null;
        }
    }
}
