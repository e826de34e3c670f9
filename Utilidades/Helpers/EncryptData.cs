using System.Security.Cryptography;
using System.Text;

namespace Utilidades.Helpers
{
    public class EncryptData
    {
        /// <summary>
        /// Not stored in the hash string, so changing it makes every existing hash fail VerifyText.
        /// </summary>
        private const int Iteraciones = 600000;

        /// <summary>
        /// Cifra la clave con PBKDF2 (SHA-256) y una sal aleatoria; devuelve "sal:cifra" en Base64, así que la misma clave da cada vez otro resultado y el ingreso la compara con VerifyText.
        /// </summary>
        public static string EncryptText(string texto)
        {
            byte[] sal = RandomNumberGenerator.GetBytes(16);
            return Convert.ToBase64String(sal) + ":" + Convert.ToBase64String(Cifrar(texto, sal));
        }

        /// <summary>
        /// Indica si el texto es la clave guardada por EncryptText; lee también las claves guardadas antes como SHA-256 en hexadecimal.
        /// </summary>
        public static bool VerifyText(string texto, string cifrado)
        {
            // Base64 never contains ':', so exactly two parts means the salted format; anything
            // else is read as a legacy lowercase hex digest.
            string[] partes = cifrado.Split(':');
            if (partes.Length != 2)
            {
                return cifrado.Equals(Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(texto))));
            }
            // Compares in time independent of where the bytes differ.
            return CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(partes[1]), Cifrar(texto, Convert.FromBase64String(partes[0])));
        }

        private static byte[] Cifrar(string texto, byte[] sal)
        {
            return Rfc2898DeriveBytes.Pbkdf2(texto, sal, Iteraciones, HashAlgorithmName.SHA256, 32);
        }
    }
}
