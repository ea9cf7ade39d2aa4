// Stand-in for iikoFront: loads the plugin only if the licence server grants its module, and unloads it on Enter.
using System;
using Plugin;
using Resto.Front.Api.Attributes;

namespace Front
{
    internal static class Program
    {
        private static void Main()
        {
            var license = (PluginLicenseModuleIdAttribute)Attribute.GetCustomAttribute(typeof(EntryPoint), typeof(PluginLicenseModuleIdAttribute));
            if (!LicenseServerGrants(license.ModuleId))
            {
                Console.WriteLine($"Licence module {license.ModuleId} is not granted: the plugin is not loaded.");
                return;
            }

            using (new EntryPoint())
            {
                Console.ReadLine();
            }
        }

        // Stand-in for the licence server: it grants no module.
        private static bool LicenseServerGrants(int moduleId) => false;
    }
}
