using System.Security.Cryptography;

namespace Valnoria.Utils.Cryptography
{
	/// <summary>
	/// Encrypts and decrypts the passwords that the options file and the login keep, with the
	/// RSA key pair embedded in this assembly (Fenvevel.Utils.PublicKey.xml and
	/// Fenvevel.Utils.PublicPrivateKey.xml), 1024-bit keys.
	/// </summary>
	public class CryptographyUtils
	{
		/// <summary>
		/// Encrypts text with the public key; a cryptographic failure gives an empty string.
		/// </summary>
		public static string EncryptedPassword(string text)
		{
			try
			{
				using (RSA rsa = new RSA())
					return rsa.EncryptString(text, 1024, LoadKey("Fenvevel.Utils.PublicKey.xml"));
			}
			catch (CryptographicException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Decrypts with the public/private key pair. A text that does not decrypt gives an empty
		/// string rather than throwing.
		/// </summary>
		public static string DecryptPassword(string cryptedText)
		{
			try
			{
				using (RSA rsa = new RSA())
					return rsa.DecryptString(cryptedText, 1024, LoadKey("Fenvevel.Utils.PublicPrivateKey.xml"));
			}
			catch (CryptographicException)
			{
				return string.Empty;
			}
		}

		private static string LoadKey(string resourceName)
		{
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			using (System.IO.Stream xmlStream = typeof(RSA).Assembly.GetManifestResourceStream(resourceName))
				xmlDoc.Load(xmlStream);
			return xmlDoc.InnerXml;
		}
	}
}
