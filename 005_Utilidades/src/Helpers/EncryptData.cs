using System.Security.Cryptography;
using System.Text;

namespace Utilidades.Helpers
{
    public class EncryptData
    {
        /// <summary>
        /// Cifra el texto con SHA-256 (en hexadecimal); el mismo texto da siempre el mismo resultado, así el ingreso puede compararlo.
        /// </summary>
        public static string EncryptText(string texto)
        {
            return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(texto)));
        }
    }
}
