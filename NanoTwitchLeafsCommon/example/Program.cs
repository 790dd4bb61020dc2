// Encrypts a licence's channel, type and end date with the RSA key at the path given, then decrypts it.
// The first run writes a new key to that path; later runs read it from there.
using NanoTwitchLeafs.Common;

// Exactly one argument, the key path, is accepted; anything else prints the usage and exits with
// 1.
if (args.Length != 1)
{
    Console.WriteLine("usage: NanoTwitchLeafs.Common.Example keyPath");
    return 1;
}
var license = new License(1, "streamer@example.com", "StreamerChannel", "Pro", DateTimeOffset.Now, DateTimeOffset.Now.AddYears(1), new List<string>());
using var licenseManager = new LicenseManagerFactory().Build(args[0]);
// Only the channel, the type and the end date as yyyy-MM-dd are encrypted, joined by semicolons;
// the id, email and start date are left out.
var encrypted = licenseManager.Encrypt($"{license.TwitchChannel};{license.LicenseType};{license.ValidTo:yyyy-MM-dd}");
Console.WriteLine("Encrypted: " + encrypted);
Console.WriteLine("Decrypted: " + licenseManager.Decrypt(encrypted));
return 0;
