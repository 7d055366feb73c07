/*
 * Checks the configuration and languages files that ship with the build: it copies both into a
 * fresh working folder, creates the config and language singletons from them, and loads the
 * language the config names.
 */
using System;
using System.IO;
using Search_Gadget;
using Xunit;

namespace SearchGadget.Tests
{
    [Collection("WorkingFolder")]
    public class StartupTests
    {
        /// <summary>
        /// Text keys that the shipped languages file must define for the configured language, since
        /// a missing key returns the fallback text.
        /// </summary>
        private static readonly string[] Keys =
        {
            "ToolTipLogin", "ToolTipSearch", "ToolTipSettings", "ToolTipHelp", "ToolTipClose", "ToolTipMinimize", "Help",
            "User", "Password", "InsertLogin", "LoginIP", "ToolTipLoginIP", "EmptyLogin",
            "ButtonSearch", "ToolTipButtonSearch", "EmptySearch", "ToolTipComboModule", "LabelModule",
            "AlwaysVisible", "ToolTipAlwaysVisible", "UseSynonyms", "ToolTipUseSynonyms"
        };

        // The only test that reads Config.Instance, which stays cached for the whole process.
        [Fact]
        public void ShippedFiles_GiveTheModulesAndDefinedTexts()
        {
            using (new WorkingFolder())
            {
                // BaseDirectory is the test output folder, so the build must place both shipped
                // files there.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), "config.xml");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "languages.xml"), "languages.xml");
                Config.Create();
                Language.Instance.Create();

                Language.Instance.Load(Config.Instance.Language);

                // Module names are compared in order, so reordering the modules in config.xml
                // fails this test.
                Assert.Equal(new[] { "Legislation", "Case law" }, Config.Instance.Modules.ConvertAll(m => m.Name));
                Assert.All(Keys, key => Assert.NotEqual("Not Defined Language", Language.Instance.Entries.Value(key)));
            }
        }
    }
}
