/*
 * Checks that a license key written by the first manager on a path is read back by a later manager
 * on the same path. The second manager can only decrypt if the key lives in that file.
 */
using System.IO;
using NanoTwitchLeafs.Common;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    public class LicenseManagerTests
    {
        [Fact]
        public void ManagerOnTheSameKeyFileDecryptsWhatTheFirstEncrypted()
        {
            // A random name means no key file exists yet, so the first Build has to create one.
            var keyPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var factory = new LicenseManagerFactory();
            string encrypted;
            // The first manager is disposed before the second is built on the same file.
            using (var first = factory.Build(keyPath))
            {
                encrypted = first.Encrypt("streamerchannel;Pro;2027-12-11");
            }
            using var second = factory.Build(keyPath);
            Assert.Equal("streamerchannel;Pro;2027-12-11", second.Decrypt(encrypted));
        }
    }
}
