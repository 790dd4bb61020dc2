/*
 * Encrypts and decrypts strings with one RSA key pair kept as XML at keyPath. If the file exists
 * the pair is loaded from it; otherwise the newly generated pair is written there, private part
 * included. Decrypt reverses Encrypt's UTF-8, OAEP-SHA512 and Base64 steps, so it needs the same
 * key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NanoTwitchLeafs.Common {
    public class LicenseManager : IDisposable {
        private readonly RSA _rsa;

        public LicenseManager(string keyPath) {
            _rsa         = RSA.Create();
            _rsa.KeySize = 4096;

            if (File.Exists(keyPath)) {
                Console.WriteLine("Read private key from file");
                var xmlString = File.ReadAllText(keyPath);
                _rsa.FromXmlString(xmlString);
            }
            else {
                Console.WriteLine("Write private key to file");
                File.WriteAllText(keyPath, _rsa.ToXmlString(true));
            }
        }

        public string Encrypt(string data) {
            // With a 4096-bit key and OAEP-SHA512, at most 512 − 2×64 − 2 = 382 bytes of UTF-8
            // input fit, and longer data makes Encrypt throw.
            var bytes = _rsa.Encrypt(Encoding.UTF8.GetBytes(data), RSAEncryptionPadding.OaepSHA512);
            return Convert.ToBase64String(bytes);
        }

        public string Decrypt(string data) {
            var bytes = _rsa.Decrypt(Convert.FromBase64String(data), RSAEncryptionPadding.OaepSHA512);
            return Encoding.UTF8.GetString(bytes);
        }

        public void Dispose() {
            _rsa?.Dispose();
        }
    }
}
