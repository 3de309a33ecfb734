/*
 * Exercises the INI parameter calls, the string encryption round trip and the D3 card reader
 * through the program's own calls. Each test works on its own temporary file and deletes it in a
 * finally block, so runs don't share state.
 */
using System;
using System.IO;
using Xunit;

namespace PubVIP.Tests
{
    // The native stand-ins of stubs/native (kernel32 INI files, des.dll, dcrf32.dll) reached through the code's own calls.
    public class NativeStandInTests
    {
        [Fact]
        public void IniFileGivesTheDefaultUntilTheKeyIsWritten()
        {
            // A fresh GUID name means the key can't exist yet, so the first read must fall back to
            // the default "NONE".
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".INI");
            try
            {
                Assert.Equal("NONE", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", ini));
                GFunc.SIIniFile.SetLocalSysParam("vip", "vip_com", "COM3", ini);
                // The second write replaces the first, so the read that follows sees COM4, not
                // COM3.
                GFunc.SIIniFile.SetLocalSysParam("vip", "vip_com", "COM4", ini);
                Assert.Equal("COM4", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", ini));
            }
            finally { File.Delete(ini); }
        }

        [Fact]
        public void StrDecryptUndoesStrEncrypt()
        {
            string enc = GFunc.StrEncrypt("密码123");
            // Encryption must yield some text that differs from the plain input, or the round trip
            // below would prove nothing.
            Assert.NotEqual("", enc);
            Assert.NotEqual("密码123", enc);
            Assert.Equal("密码123", GFunc.StrDecrypt(enc));
        }

        [Fact]
        public void D3ReaderReadsBackTheCardIdItWrote()
        {
            string card = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".card");
            // The card file path is passed through PUBVIP_CARD_FILE, which is process-wide. The
            // finally block clears it so it doesn't reach other tests.
            Environment.SetEnvironmentVariable("PUBVIP_CARD_FILE", card);
            try
            {
                var reader = new D3_M1();
                // Port "1" at 115200 baud.
                reader.Init("1", 115200, "");
                Assert.True(reader.SetCardId("8800123"));
                Assert.Equal("8800123", reader.GetCardId());
            }
            finally { File.Delete(card); Environment.SetEnvironmentVariable("PUBVIP_CARD_FILE", null); }
        }
    }
}
