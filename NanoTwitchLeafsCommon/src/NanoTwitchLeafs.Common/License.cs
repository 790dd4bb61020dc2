/*
 * Holds one license that ties an email and Twitch channel to a license type, a validity window and
 * permission strings. The constructor rejects null for each reference argument, but the public
 * setters allow later changes that are not checked.
 */
using System;
using System.Collections.Generic;

namespace NanoTwitchLeafs.Common {
    public class License {
        public int Id { get; set; }
        public string Email { get; set; }
        public string TwitchChannel { get; set; }
        public string LicenseType { get; set; }
        public DateTimeOffset ValidFrom { get; set; }
        public DateTimeOffset ValidTo { get; set; }
        public List<string> Permissions { get; set; }
        public License(int       id,
                       string    email,
                       string    twitchChannel,
                       string    licenseType,
                       DateTimeOffset    validFrom,
                       DateTimeOffset    validTo,
                       List<string> permissions) {
            Id            = id;
            Email         = email ?? throw new ArgumentNullException(nameof(email));
            // The channel is stored lower-cased, so "SomeChannel" becomes "somechannel". A null
            // channel still reaches the throw, because ?. yields null before ToLower runs.
            TwitchChannel = twitchChannel?.ToLower() ?? throw new ArgumentNullException(nameof(twitchChannel));
            LicenseType   = licenseType ?? throw new ArgumentNullException(nameof(licenseType));
            ValidFrom     = validFrom;
            ValidTo   = validTo;
            Permissions   = permissions ?? throw new ArgumentNullException(nameof(permissions));
        }
    }
}
