using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Valnoria.Utils.Cryptography
{
    /// <summary>
    /// Encrypts text with the public key of an RSA key given as XML and decrypts it with the
    /// private key. The text is cut into blocks that fit the key, each block is encrypted with
    /// OAEP padding, and the blocks together are kept as Base64.
    /// </summary>
    public class RSA : IDisposable
    {
        private RSACryptoServiceProvider _provider;

        public RSA()
        {
        }

        public string EncryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider provider = Provider(dwKeySize, xmlString);
            int keySize = dwKeySize / 8;
            // OAEP with SHA-1 takes 42 bytes of every block.
            int blockSize = keySize - 42;
            byte[] bytes = Encoding.UTF8.GetBytes(inputString);
            List<byte> result = new List<byte>();
            for (int i = 0; i < bytes.Length; i += blockSize)
            {
                byte[] block = new byte[Math.Min(blockSize, bytes.Length - i)];
                Array.Copy(bytes, i, block, 0, block.Length);
                result.AddRange(provider.Encrypt(block, true));
            }
            return Convert.ToBase64String(result.ToArray());
        }

        public string DecryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider provider = Provider(dwKeySize, xmlString);
            int keySize = dwKeySize / 8;
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(inputString);
            }
            catch (FormatException ex)
            {
                throw new CryptographicException(ex.Message);
            }
            if (bytes.Length % keySize != 0)
                throw new CryptographicException("The encrypted text does not fit the key size.");
            List<byte> result = new List<byte>();
            for (int i = 0; i < bytes.Length; i += keySize)
            {
                byte[] block = new byte[keySize];
                Array.Copy(bytes, i, block, 0, keySize);
                result.AddRange(provider.Decrypt(block, true));
            }
            return Encoding.UTF8.GetString(result.ToArray());
        }

        private RSACryptoServiceProvider Provider(int dwKeySize, string xmlString)
        {
            if (_provider != null)
                _provider.Clear();
            _provider = new RSACryptoServiceProvider(dwKeySize);
            _provider.FromXmlString(xmlString);
            return _provider;
        }

        public void Dispose()
        {
            if (_provider != null)
            {
                _provider.Clear();
                _provider = null;
            }
        }
    }
}
