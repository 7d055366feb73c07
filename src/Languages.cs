/*
 * UI text for each language is stored as XML encrypted into languages.bin. Language.Create
 * encrypts languages.xml into that file. Load(id) decrypts and deserializes every Language, then
 * keeps the one whose Id matches as the shared instance. Entries.Value looks up a text by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Search_Gadget
{
    [Serializable]
    public class Entry
    {
        public string Key { get; set; }
        public string Value { get; set; }

    }

    [Serializable]
    [XmlRoot(ElementName = "Entries")]
    public class Entries : List<Entry>
    {
        private const string NOT_DEFINED_LANGUAGE = "Not Defined Language";

        /// <summary>
        /// A linear search that returns the first entry whose Key matches; a missing key, including
        /// a null one, gives the fixed text "Not Defined Language" rather than null.
        /// </summary>
        public string Value(string key)
        {
            Entry e = this.FirstOrDefault(a => a.Key == key);
            if (e != null) return e.Value;
            
            return NOT_DEFINED_LANGUAGE;

        }
    }

    [Serializable]
    [XmlRoot(ElementName = "Languages")]
    public class Languages : List<Language>
    {

    }

    [Serializable]
    public class Language
    {
        private static Language _instance;

        public string Id { get; set; }
        public Entries Entries { get; set; }

        public Language()
        {
            Entries = new Entries();
        }

        /// <summary>
        /// An instance method that reads and writes files only and never touches this object's Id
        /// or Entries.
        /// </summary>
        public void Create()
        {
            string text = File.ReadAllText("languages.xml");
            var sr = new StreamWriter("languages.bin");
            sr.Write(CryptorEngine.Encriptar(text));
            sr.Close();
        }

        public void Load(string id)
        {
            var serializer = new XmlSerializer(typeof(Languages));

            string decryptText = CryptorEngine.Desencriptar(File.ReadAllText("languages.bin"));
            var ch = Encoding.UTF8.GetBytes(decryptText);
            var chStream = new MemoryStream(ch);
            var languages = (Languages)serializer.Deserialize(chStream);
            chStream.Close();
            // If no language has this id, _instance becomes null, so the next Instance access
            // creates an empty Language and every lookup returns the "Not Defined Language" text.
            _instance = languages.FirstOrDefault(a => a.Id == id);
        }

        public static Language Instance
        {
            get
            {
                // Until Load runs, this is an empty Language, so lookups made before then return
                // the fallback text.
                return _instance ?? (_instance = new Language());
            }
        }
    }

    /// <summary>
    /// Encrypts text to Base64 and decrypts it back with the same key. Encriptar output is valid
    /// input for Desencriptar.
    /// </summary>
    class CryptorEngine
    {
        private const string KEY = "<ENCRYPTION_KEY>";

        public static string Encriptar(string texto)
        {
            var toEncryptArray = Encoding.UTF8.GetBytes(texto);
            var hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // MD5 gives a 16-byte hash, which TripleDES accepts as a two-part key; both methods
            // derive it the same way, so their results match.
            var keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(KEY));
            hashmd5.Clear();

            var tdes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
            tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            var cTransform = tdes.CreateEncryptor();
            // With PKCS7 padding, a 10-byte input pads to one 16-byte block, which Base64 turns
            // into 24 characters.
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Desencriptar(string textoEncriptado)
        {
            // Throws FormatException if the file text is not Base64; a wrong key or damaged data
            // makes TransformFinalBlock throw a CryptographicException because of bad padding.
            var toEncryptArray = Convert.FromBase64String(textoEncriptado);
            var hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            var keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(KEY));
            hashmd5.Clear();

            var tdes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
            tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            var cTransform = tdes.CreateDecryptor();
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Encoding.UTF8.GetString(resultArray);
        }


    }
}
