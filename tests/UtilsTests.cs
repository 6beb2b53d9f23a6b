/*
 * Tests three utilities: string encryption with an RSA key pair from RSACryptoServiceProvider, the
 * Evaluator path from ParseIt's ExecutionQueue to CalcIt, and the assembly explorer's listing of
 * reflection flags. Evaluator names are read from the static Evaluator.Variables table, so each
 * formula test resets it before use.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Fenvevel.Evaluator;
using Xunit;

namespace Valnoria.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PasswordsEncryptedWithThePublicKeyDecryptWithThePrivateOne()
        {
            string publicKey, privateKey;
            // The same 1024 bit size is passed to EncryptString and DecryptString below.
            using (RSACryptoServiceProvider keys = new RSACryptoServiceProvider(1024))
            {
                // ToXmlString(false) exports only the public parameters, and true also includes
                // the private ones.
                publicKey = keys.ToXmlString(false);
                privateKey = keys.ToXmlString(true);
            }
            // Longer than one block of a 1024 bit key.
            string password = new string('p', 150) + "-é";
            string encrypted;
            using (Valnoria.Utils.Cryptography.RSA rsa = new Valnoria.Utils.Cryptography.RSA())
                encrypted = rsa.EncryptString(password, 1024, publicKey);
            Assert.NotEqual(password, encrypted);

            // A new RSA instance decrypts, so only the private key string links the two steps.
            using (Valnoria.Utils.Cryptography.RSA rsa = new Valnoria.Utils.Cryptography.RSA())
            {
                Assert.Equal(password, rsa.DecryptString(encrypted, 1024, privateKey));
                // The login treats a text that does not decrypt as a wrong password.
                Assert.Throws<CryptographicException>(() => rsa.DecryptString("not encrypted", 1024, privateKey));
            }
        }

        [Fact]
        public void FormulaWithParametersAndFunctionsCalculates()
        {
            // As the formula windows do: parse, put the values of known names in place of them
            // and leave the others to Evaluator.Variables, then calculate.
            Evaluator.Variables = new Hashtable();
            // Flow is known before parsing, but Temp is added only after it, so names are looked
            // up when CalcIt runs.
            Evaluator.Variables.Add("Flow", 2.5);
            ExecutionQueue parsed = Evaluator.ParseIt("MAX(Temp, Flow * 2) + -Flow / (1 + 4)");
            ExecutionQueue resolved = new ExecutionQueue();
            // Items go into resolved in their parsed order, and a function item keeps its
            // arguments as raw text.
            while (parsed.Count > 0)
            {
                ExecutionItem item = parsed.Dequeue();
                if (item.ItemType == ItemType.Function)
                    Assert.Equal(new[] { "Temp", "Flow * 2" }, new[] { item.ItemParams[0], item.ItemParams[1] });
                resolved.Enqueue(item);
            }
            Evaluator.Variables.Add("Temp", 4);
            // MAX(4, 2.5 * 2) = 5 and -2.5 / 5 = -0.5, so the result is 4.5, compared to 10
            // decimals.
            Assert.Equal(4.5, (double)Evaluator.CalcIt(resolved).oValue, 10);

            // 3 * 4 binds first, giving 14 >= 14, and a true comparison yields 1.0.
            Assert.Equal(1.0, Evaluator.CalcIt(Evaluator.ParseIt("2 + 3 * 4 >= 14")).oValue);
            // Flow == 2.5 is true, and ! turns it into 0.0.
            Assert.Equal(0.0, Evaluator.CalcIt(Evaluator.ParseIt("!(Flow == 2.5)")).oValue);
        }

        [Fact]
        public void BrokenFormulasAndUnknownNamesAreRefused()
        {
            // Parse errors surface as FormatException, but an unset name fails only at CalcIt,
            // with ArgumentException.
            Assert.Throws<FormatException>(() => Evaluator.ParseIt("A +"));
            Assert.Throws<FormatException>(() => Evaluator.ParseIt("(A + B"));
            Assert.Throws<FormatException>(() => Evaluator.ParseIt("NOSUCH(A)"));
            Assert.Throws<FormatException>(() => Evaluator.ParseIt("MAX(A,)"));
            Evaluator.Variables = new Hashtable();
            Assert.Throws<ArgumentException>(() => Evaluator.CalcIt(Evaluator.ParseIt("Unset * 2")));
        }

        /// <summary>The assembly explorer lists a field's or method's access as the one value it is.</summary>
        [Fact]
        public void AssemblyExplorerListsTheAccessOfAFieldOrMethodOnce()
        {
            // The comma list is sorted so the asserts do not depend on the listing order.
            Func<Type, int, string[]> list = (type, value) => Valnoria.CodeEditor.AssemblyExplorer.Utils.ListAttributes(type, value).Split(',').OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Public", "Static" }, list(typeof(FieldAttributes), (int)(FieldAttributes.Public | FieldAttributes.Static)));
            Assert.Equal(new[] { "Family" }, list(typeof(FieldAttributes), (int)FieldAttributes.Family));
            // Zero lists as PrivateScope, the enum's zero value.
            Assert.Equal(new[] { "PrivateScope" }, list(typeof(FieldAttributes), 0));
            Assert.Equal(new[] { "HideBySig", "Public", "Virtual" }, list(typeof(MethodAttributes), (int)(MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig)));
        }
    }
}
