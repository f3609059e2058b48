/*
 * Takes a key path and optional NAME=VALUE arguments and wires a registry manager from two
 * factories. It reports the key's full name and whether the key exists yet under the current user.
 * Then it writes each pair into that key, closes it, reopens it and prints each value back.
 */
using System;
using System.Linq;
using DeepL.ViewModels.Registry;
using DeepL.Views.Registry;

namespace Registry.Example
{
    /// <summary>
    /// Writes name=value pairs into a key under the current user and reads them back.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Registry.Example KEY-PATH [NAME=VALUE ...]");
                return;
            }

            // The factory is declared as null first so that the lambda can refer to itself and
            // pass itself to every key it wraps.
            Func<Microsoft.Win32.RegistryKey, IRegistryKey> keyFactory = null;
            keyFactory = key => new RegistryKey(key, keyFactory);
            using (var manager = new RegistryManager(keyFactory, (space, name) => new RegistryKeyInfo(space, name, keyFactory)))
            {
                IRegistryKeyInfo info = manager.Get(args[0]);
                Console.WriteLine(info.FullName);
                Console.WriteLine(info.OpenKey() == null ? "not there yet" : "already there");

                // A split limit of 2 keeps any later '=' in the value, so "A=B=C" writes name A
                // with value "B=C".
                var pairs = args.Skip(1).Select(pair => pair.Split(new[] { '=' }, 2)).ToList();
                foreach (var pair in pairs)
                {
                    // CreateOrOpenKey returns the same key once it exists, so the loop does not
                    // open a new key for each pair.
                    info.CreateOrOpenKey().SetValue(pair[0], pair[1]);
                }

                // Closing and then reopening means the values are read through a fresh key, not
                // through the key that wrote them.
                info.Close();
                var reopened = info.OpenKey();
                foreach (var pair in pairs)
                {
                    Console.WriteLine(pair[0] + "=" + reopened.GetValue(pair[0]));
                }
            }
        }
    }
}
