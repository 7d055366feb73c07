/*
 * Opens, on first use, a per-user registry key whose path ends with Config.Instance.Title, so
 * gadgets with different titles keep separate settings; the first access also loads the config.
 */
using Microsoft.Win32;

namespace Search_Gadget
{
    internal class MyRegistry
    {
        private static MyRegistry _instance;

        public RegistryKey Key;

        protected MyRegistry()
        {
            // CreateSubKey opens the key if it already exists or creates it if not, and returns it
            // writable.
            Key = Registry.CurrentUser.CreateSubKey(string.Format("Software\\Solritia Dalnovik\\Search Gadget\\{0}", Config.Instance.Title));
        }

        public static MyRegistry Instance
        {
            get
            {
                return _instance ?? (_instance = new MyRegistry());
            }
        }
    }
}
