/*
 * Checks InitINIFile.GetPrivateProfileString on a temporary INI file. Section and key names match
 * despite case and surrounding spaces, and enclosing quotes are dropped. Text after the first
 * equals sign is kept. A missing section, key or file gives the default, and a short buffer cuts
 * the value and returns the copied length.
 */
using System.IO;
using System.Text;
using Xunit;

namespace SOLDARIA.Tests
{
    public class StringsTests
    {
        [Fact]
        public void GetPrivateProfileStringGivesTheKeysValueOrTheDefault()
        {
            string sPath = Path.GetTempFileName();
            // The same key sits in an earlier [Other] section, so the first result also proves
            // that only the asked section is read.
            File.WriteAllText(sPath, "; texts\n[Other]\nIDS_A=other\n[ strings ]\n ids_a = \"Quoted value\" \nIDS_B=a=b\n");
            StringBuilder value = new StringBuilder();
            try
            {
                InitINIFile.GetPrivateProfileString("STRINGS", "IDS_A", "default", value, 100, sPath);
                Assert.Equal("Quoted value", value.ToString());
                InitINIFile.GetPrivateProfileString("STRINGS", "IDS_B", "default", value, 100, sPath);
                Assert.Equal("a=b", value.ToString());
                InitINIFile.GetPrivateProfileString("STRINGS", "IDS_C", "default", value, 100, sPath);
                Assert.Equal("default", value.ToString());
                InitINIFile.GetPrivateProfileString("MISSING", "IDS_A", "default", value, 100, sPath);
                Assert.Equal("default", value.ToString());
                // A size of 4 leaves room for three characters and a terminator, so the result is
                // Quo with 3 returned.
                Assert.Equal(3, InitINIFile.GetPrivateProfileString("STRINGS", "IDS_A", "default", value, 4, sPath));
                Assert.Equal("Quo", value.ToString());
            }
            finally
            {
                File.Delete(sPath);
            }
            InitINIFile.GetPrivateProfileString("STRINGS", "IDS_A", "default", value, 100, sPath);
            Assert.Equal("default", value.ToString());
        }
    }
}
