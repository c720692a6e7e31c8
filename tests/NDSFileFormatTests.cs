/*
 * Tests reading of the header and banner by writing a hand-built byte array to a temporary file
 * and opening it. Values are placed little-endian at chosen offsets and read back through the
 * typed Header and Banner fields.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace DiffExtract.Tests
{
    public class NDSFileFormatTests
    {
        private static NDSFileFormat Open(byte[] rom)
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, rom);
            try
            {
                // The file is deleted before GetHeader or GetBanner is called, so these tests rely
                // on the constructor having read everything they check.
                return new NDSFileFormat(fileName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        internal static byte[] RomWithBanner(int bannerAddress, params string[] titles)
        {
            // Each title slot is 256 bytes of UTF-16 text, starting 576 bytes into the banner;
            // with bannerAddress 512 the array is 2624 bytes and the second (English) title starts
            // at 1344.
            byte[] rom = new byte[bannerAddress + 2112];
            // Offset 0x68 is where the header's BannerAddress is read from.
            BitConverter.GetBytes(bannerAddress).CopyTo(rom, 0x68);
            for (int i = 0; i < titles.Length; i++)
            {
                Encoding.Unicode.GetBytes(titles[i]).CopyTo(rom, bannerAddress + 576 + 256 * i);
            }
            return rom;
        }

        [Fact]
        public void HeaderFieldsComeFromTheirFileOffsets()
        {
            byte[] rom = new byte[512];
            Encoding.ASCII.GetBytes("ABCE").CopyTo(rom, 12);
            BitConverter.GetBytes(0x4000u).CopyTo(rom, 0x20);
            BitConverter.GetBytes(0x1234u).CopyTo(rom, 0x68);
            // MagicNumber is eight bytes at offset 120.
            BitConverter.GetBytes(0x0123456789ABCDEFul).CopyTo(rom, 120);
            BitConverter.GetBytes(0x800000u).CopyTo(rom, 128);
            BitConverter.GetBytes((ushort)0xBEEF).CopyTo(rom, 350);

            NDSFileFormat.Header header = Open(rom).GetHeader();

            Assert.Equal("ABCE", Encoding.ASCII.GetString(header.GameCode));
            Assert.Equal(0x4000u, header.ARM9Source);
            Assert.Equal(0x1234u, header.BannerAddress);
            Assert.Equal(0x0123456789ABCDEFul, header.MagicNumber);
            Assert.Equal(0x800000u, header.ROMSize);
            Assert.Equal((ushort)0xBEEF, header.HeaderCRC16);
        }

        [Fact]
        public void BannerIsReadAtBannerAddress()
        {
            // Six titles in the order the Banner string fields are checked below.
            byte[] rom = RomWithBanner(0x400, "ja", "en", "fr", "de", "it", "es");
            BitConverter.GetBytes((ushort)1).CopyTo(rom, 0x400);
            BitConverter.GetBytes((ushort)0xCAFE).CopyTo(rom, 0x402);

            NDSFileFormat.Banner banner = Open(rom).GetBanner();

            Assert.Equal((ushort)1, banner.Version);
            Assert.Equal((ushort)0xCAFE, banner.BannerCRC16);
            Assert.Equal(new[] { "ja", "en", "fr", "de", "it", "es" }, new[] { banner.JapaneseString,
                banner.EnglishString, banner.FrenchString, banner.GermanString, banner.ItaliaString, banner.SpanishString });
        }

        [Fact]
        public void FileShorterThanHeaderLeavesTheRestZero()
        {
            // The array ends right after ARM9Source at 0x20, so later fields are expected to read
            // as zero rather than fail.
            byte[] rom = new byte[0x24];
            BitConverter.GetBytes(0x4000u).CopyTo(rom, 0x20);

            NDSFileFormat file = Open(rom);

            Assert.Equal(0x4000u, file.GetHeader().ARM9Source);
            Assert.Equal(0u, file.GetHeader().ARM9ExeAddress);
            Assert.Equal((ushort)0, file.GetHeader().HeaderCRC16);
        }
    }
}
