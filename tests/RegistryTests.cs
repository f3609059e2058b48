/*
 * Runs the registry wrappers against the real registry. Each test instance builds its own manager
 * with the same self-referencing key factory as the example, so the tests share no state. Teardown
 * disposes the manager and then deletes the test's key under both roots.
 */
using System;
using DeepL.ViewModels.Registry;
using DeepL.Views.Registry;
using Xunit;

namespace Registry.Tests
{
    /// <summary>
    /// One test a job, on Mono's real registry, under a key of the test's own that it deletes at the end.
    /// </summary>
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits with no hyphens, so each instance gets a key name of its
        /// own that no other run uses.
        /// </summary>
        private readonly string name = "Software\\RegistryTests" + Guid.NewGuid().ToString("N");
        private readonly RegistryManager manager;
        private readonly IRegistryManager registry;

        public RegistryTests()
        {
            Func<Microsoft.Win32.RegistryKey, IRegistryKey> keyFactory = null;
            keyFactory = key => new RegistryKey(key, keyFactory);
            this.manager = new RegistryManager(keyFactory, (space, name) => new RegistryKeyInfo(space, name, keyFactory));
            // The same object is seen through the interface, so tests use the interface while
            // Dispose stays reachable on the concrete type.
            this.registry = this.manager;
        }

        public void Dispose()
        {
            // Disposing first releases every key the manager holds before the tree under it is
            // deleted. It also runs after tests that have already disposed the manager, so a
            // second Dispose must not throw.
            this.manager.Dispose();
            // Passing false makes a missing key a no-op instead of an exception, since most tests
            // touch only one root.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(this.name, false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(this.name, false);
        }

        [Fact]
        public void GetGivesOneInfoForEachNameAndSpace()
        {
            var user = this.registry.Get(this.name);
            var machine = this.registry.Get(this.name, RegistrySpace.LocalMachine);

            // Get caches by name together with space: the same pair returns the same instance, and
            // a different space returns a different one.
            Assert.Same(user, this.registry.Get(this.name, RegistrySpace.CurrentUser));
            Assert.Same(machine, this.registry.Get(this.name, RegistrySpace.LocalMachine));
            Assert.NotSame(user, machine);
            // All lists the infos in the order they were first requested.
            Assert.Equal(new[] { user, machine }, this.registry.All);
        }

        [Fact]
        public void RemoveForgetsTheInfo()
        {
            var info = this.registry.Get(this.name, RegistrySpace.LocalMachine);
            var other = this.registry.Get(this.name);

            this.registry.Remove(this.name, RegistrySpace.LocalMachine);

            Assert.Equal(new[] { other }, this.registry.All);
            // After Remove, Get builds a new info instead of returning the forgotten one.
            Assert.NotSame(info, this.registry.Get(this.name, RegistrySpace.LocalMachine));
        }

        [Theory]
        [InlineData(RegistrySpace.CurrentUser)]
        [InlineData(RegistrySpace.LocalMachine)]
        public void SpaceKeyOpensTheKeysBelowIt(RegistrySpace space)
        {
            this.registry.Get(this.name, space).CreateOrOpenKey().SetValue("Language", "DE");

            // A key opened from the space's root reaches the same registry data that the info's
            // key wrote.
            var below = this.registry.OpenRegistrySpaceKey(space).OpenSubKey(this.name);

            Assert.Equal("DE", below.GetValue("Language"));
            below.Close();
        }

        [Fact]
        public void DisposeClosesEveryKeyAndTheInfosOpenThemAgain()
        {
            var user = this.registry.Get(this.name);
            var userKey = user.CreateOrOpenKey();
            var machineKey = this.registry.Get(this.name, RegistrySpace.LocalMachine).CreateOrOpenKey();
            userKey.SetValue("Theme", "dark");

            // After disposal the keys are dead, but the infos stay listed and can open their keys
            // again.
            this.manager.Dispose();

            Assert.Throws<ObjectDisposedException>(() => userKey.GetValue("Theme"));
            Assert.Throws<ObjectDisposedException>(() => machineKey.GetValue("Theme"));
            Assert.Contains(user, this.registry.All);
            Assert.Equal("dark", user.OpenKey().GetValue("Theme"));
        }

        [Fact]
        public void FullNameJoinsTheRootAndTheName()
        {
            // The full name is "HKEY_CURRENT_USER" joined by a backslash to the name. It is
            // available even for a key the test never created.
            Assert.Equal("HKEY_CURRENT_USER\\Software\\Example", this.registry.Get("Software\\Example").FullName);
            Assert.Equal("HKEY_LOCAL_MACHINE\\" + this.name, this.registry.Get(this.name, RegistrySpace.LocalMachine).FullName);
        }

        [Fact]
        public void OpenKeyFindsTheKeyOnceCreateOrOpenKeyMadeIt()
        {
            var info = this.registry.Get(this.name);

            // The name is unique to this run, so nothing exists yet and OpenKey returns null
            // instead of creating the key.
            Assert.Null(info.OpenKey());
            var key = info.CreateOrOpenKey();

            // Once the key is created, both OpenKey and CreateOrOpenKey return that cached
            // instance.
            Assert.Same(key, info.OpenKey());
            Assert.Same(key, info.CreateOrOpenKey());
            info.Close();
            // The key reopened after Close still accepts writes, unlike keys from OpenSubKey.
            info.OpenKey().SetValue("Language", "DE");
        }

        [Fact]
        public void DeleteKeyRemovesTheKeyWithItsSubkeys()
        {
            var info = this.registry.Get(this.name);
            var key = info.CreateOrOpenKey();
            key.CreateSubKey("Child").SetValue("Language", "DE");

            // DeleteKey closes the held key and removes the whole tree, including the Child
            // subkey.
            info.DeleteKey();

            Assert.Throws<ObjectDisposedException>(() => key.GetValue("Language"));
            Assert.Null(info.OpenKey());
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.name + "\\Child"));
        }

        [Fact]
        public void CloseClosesTheKeyAndTheInfoOpensItAgain()
        {
            var info = this.registry.Get(this.name);
            var key = info.CreateOrOpenKey();
            key.SetValue("Language", "DE");

            info.Close();

            Assert.Throws<ObjectDisposedException>(() => key.GetValue("Language"));
            var again = info.OpenKey();
            Assert.Equal("DE", again.GetValue("Language"));
            again.Close();
            // A reopened key is closed by its own Close just as by the info's Close.
            Assert.Throws<ObjectDisposedException>(() => again.GetValue("Language"));
        }

        [Fact]
        public void ValuesComeBackAsWrittenAndMissingOnesAsNull()
        {
            var key = this.registry.Get(this.name).CreateOrOpenKey();
            key.SetValue("Language", "DE");
            key.SetValue("Count", 42);

            Assert.Equal("DE", key.GetValue("Language"));
            // An int goes in and comes back as a boxed 42.
            Assert.Equal(42, key.GetValue("Count"));
            // Reading a missing value gives null rather than throwing.
            Assert.Null(key.GetValue("Missing"));
            key.DeleteValue("Language");
            Assert.Null(key.GetValue("Language"));
        }

        [Fact]
        public void SubkeysAreCreatedWritableOpenedReadOnlyAndDeletedWithWhatIsBeneath()
        {
            var key = this.registry.Get(this.name).CreateOrOpenKey();
            // CreateSubKey returns writable keys, so the calls can be chained down to the
            // grandchild.
            key.CreateSubKey("Child").CreateSubKey("Grandchild").SetValue("Language", "DE");

            var child = key.OpenSubKey("Child");
            Assert.Equal("DE", child.OpenSubKey("Grandchild").GetValue("Language"));
            // OpenSubKey opens read-only, so any write is refused.
            Assert.Throws<UnauthorizedAccessException>(() => child.SetValue("Theme", "dark"));
            Assert.Null(key.OpenSubKey("Missing"));

            // DeleteSubKey removes Child even though Grandchild still sits beneath it.
            key.DeleteSubKey("Child");
            Assert.Null(key.OpenSubKey("Child"));
        }
    }
}
