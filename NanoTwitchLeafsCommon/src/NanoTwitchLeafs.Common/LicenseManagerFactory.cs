/*
 * Builds a LicenseManager for a key path, and each call loads or creates that key file anew.
 */
namespace NanoTwitchLeafs.Common {
    public class LicenseManagerFactory {
        public LicenseManager Build(string keyPath) {
            return new LicenseManager(keyPath);
        }
    }
}
