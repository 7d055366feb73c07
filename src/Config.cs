/*
 * Application settings are stored as XML encrypted into config.bin: Create encrypts config.xml
 * into that file, and Instance decrypts and deserializes it on first access, then caches the
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Search_Gadget
{
    [Serializable]
    public class Config
    {
        private static Config _instance;

        /// <summary>
        /// A public field, which XmlSerializer reads and writes like a property; the constructor
        /// gives it an empty list to start with.
        /// </summary>
        public List<Module> Modules;

        public string SearchPage { get; set; }

        /// <summary>
        /// Gadget title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Windows title
        /// </summary>
        public string WindowTitle { get; set; }

        public string Url { get; set; }

        public string Language { get; set; }

        public Config()
        {
            Modules = new List<Module>();
        }

        /// <summary>
        /// Lazy and not locked; if Load throws, for example because config.bin is missing,
        /// _instance stays null and the next access tries again.
        /// </summary>
        public static Config Instance => _instance ?? (_instance = Load());

        public static void Create()
        {
            string text = File.ReadAllText("config.xml");
            // StreamWriter overwrites any existing config.bin and writes one line of Base64 text.
            var sr = new StreamWriter("config.bin");
            sr.Write(CryptorEngine.Encriptar(text));
            sr.Close();
        }

        private static Config Load()
        {
            var serializer = new XmlSerializer(typeof(Config));

            string decryptText = CryptorEngine.Desencriptar(File.ReadAllText("config.bin"));
            var ch = Encoding.UTF8.GetBytes(decryptText);
            var chStream = new MemoryStream(ch);
            var config = (Config)serializer.Deserialize(chStream);
            chStream.Close();
            return config;
        }
    }
}
