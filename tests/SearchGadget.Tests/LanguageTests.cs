/*
 * Writes a small languages file with two languages into a fresh working folder, has the language
 * singleton read it, then loads each id in turn to check the lookups.
 */
using System.IO;
using Search_Gadget;
using Xunit;

namespace SearchGadget.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time, because WorkingFolder changes the current
    /// directory, which the whole process shares.
    /// </summary>
    [Collection("WorkingFolder")]
    public class LanguageTests
    {
        [Fact]
        public void Load_GivesEntriesOfTheId_AndNotDefinedLanguageOtherwise()
        {
            using (new WorkingFolder())
            {
                File.WriteAllText("languages.xml",
                    "<Languages>"
                    + "<Language><Id>en</Id><Entries><Entry><Key>User</Key><Value>User</Value></Entry></Entries></Language>"
                    + "<Language><Id>es</Id><Entries><Entry><Key>User</Key><Value>Usuario</Value></Entry>"
                    + "<Entry><Key>Password</Key><Value>Clave</Value></Entry></Entries></Language>"
                    + "</Languages>");
                Language.Instance.Create();

                Language.Instance.Load("en");
                Assert.Equal("User", Language.Instance.Entries.Value("User"));
                // A key that the loaded language lacks gives the fallback text, even when another
                // language defines it.
                Assert.Equal("Not Defined Language", Language.Instance.Entries.Value("Password"));

                Language.Instance.Load("es");
                Assert.Equal("Usuario", Language.Instance.Entries.Value("User"));
                Assert.Equal("Clave", Language.Instance.Entries.Value("Password"));

                Language.Instance.Load("fr");
                // An id missing from the file also falls back, so the entries from the earlier es
                // load are not kept.
                Assert.Equal("Not Defined Language", Language.Instance.Entries.Value("User"));
            }
        }
    }
}
