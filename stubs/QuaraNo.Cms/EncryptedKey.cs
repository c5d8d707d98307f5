/*
 * Stand-in of the CMS's encrypted keys: an object serialised with Newtonsoft.Json and protected by
 * ASP.NET Core data protection, in a form that survives a URL segment.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;

namespace QuaraNo.Cms
{
    public class EncryptedKeyHelper
    {
        private readonly IDataProtector _protector;

        public EncryptedKeyHelper(IDataProtectionProvider provider)
        {
            _protector = provider.CreateProtector("QuaraNo.Cms.EncryptedKey");
        }

        public string EncryptObject(object value)
        {
            return WebEncoders.Base64UrlEncode(_protector.Protect(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value))));
        }

        /// <summary>The object of the key; default for a key that does not decrypt.</summary>
        public T DecryptObject<T>(string key)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(_protector.Unprotect(WebEncoders.Base64UrlDecode(key))));
            }
            catch (Exception e) when (e is FormatException or System.Security.Cryptography.CryptographicException or JsonException)
            {
                return default;
            }
        }
    }
}
