/*
 * Static helpers that encrypt and decrypt strings with the RSA class from
 * Valnoria.Utils.Cryptography. Encryption loads a public-key XML document embedded in that RSA
 * assembly, and decryption loads a key-pair XML document from the same assembly. A
 * CryptographicException makes either method return an empty string. Any other exception reaches
 * the caller, and the RSA object is disposed in every case.
 */
using System.Security.Cryptography;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for clsCryptography.
	/// </summary>
	public class clsCryptography
	{
		/// <summary>
		/// Both methods are static, so no instance is needed.
		/// </summary>
		public clsCryptography()
		{
		}

		/// <summary>
		/// Encrypt text. 
		/// </summary>
		public static string EncryptedPassword(string text)
        {
            Valnoria.Utils.Cryptography.RSA rsa = null;
            string encryptedText;

            try
            {
                // The key resources are looked up in the assembly that defines RSA, not in this
                // one.
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(Valnoria.Utils.Cryptography.RSA));

                System.Xml.XmlDocument xmlDocPublicKey = null;
                // A missing resource yields a null stream. The failure that follows in Load is not
                // a CryptographicException, so it propagates to the caller.
                using (System.IO.Stream xmlStream = assembly.GetManifestResourceStream("Fenvevel.Utils.PublicKey.xml"))
                {
                    xmlDocPublicKey = new System.Xml.XmlDocument();
                    xmlDocPublicKey.Load(xmlStream);
                }

                rsa = new Valnoria.Utils.Cryptography.RSA();
                // InnerXml passes the whole key document to the RSA wrapper as a string.
                encryptedText = rsa.EncryptString(text, 1024, xmlDocPublicKey.InnerXml);
            }
            catch (CryptographicException)
            {
                // An empty string is the failure signal for callers.
                encryptedText = string.Empty;
            }
            catch
            {
                throw;
            }
            finally
            {
                // rsa is still null if the failure happened before it was constructed.
                if(rsa != null)
                    rsa.Dispose();
            }

			return encryptedText;
		}

		public static string DecryptPassword(string cryptedText)
        {
            Valnoria.Utils.Cryptography.RSA rsa = null;
            string plainText;

            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(Valnoria.Utils.Cryptography.RSA));

                System.Xml.XmlDocument xmlDocPublicPrivateKey = null;
                // Decryption needs the document holding both the public and private key.
                using (System.IO.Stream xmlStream = assembly.GetManifestResourceStream("Fenvevel.Utils.PublicPrivateKey.xml"))
                {
                    xmlDocPublicPrivateKey = new System.Xml.XmlDocument();
                    xmlDocPublicPrivateKey.Load(xmlStream);
                }

                rsa = new Valnoria.Utils.Cryptography.RSA();
                plainText = rsa.DecryptString(cryptedText, 1024, xmlDocPublicPrivateKey.InnerXml);
            }
            catch (CryptographicException)
            {
                // A CryptographicException raised while decrypting, for example on malformed
                // input, gives "" rather than an exception.
                plainText = string.Empty;
            }
            catch
            {
                throw;
            }
            finally
            {
                if(rsa != null) 
                    rsa.Dispose();
            }
 
			return plainText ;
		}
	}
}
