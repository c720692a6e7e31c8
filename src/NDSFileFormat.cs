/*
 * Reads a file's fixed-size header and banner blocks into two structs, which the getters return.
 * The constructor reads the header at offset 0 and then reads the banner at the header's
 * BannerAddress, so the header must be read first. Both reads go through ReadStruct, which takes
 * its byte count from each struct's marshaled layout.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace DiffExtract
{
    public class NDSFileFormat
    {
        /// <summary>
        /// The struct is returned by value, but its array fields are references, so writing into an
        /// array of the returned copy also changes the stored header.
        /// </summary>
        public NDSFileFormat.Header GetHeader()
        {
            return m_Header;
        }

        public NDSFileFormat.Banner GetBanner()
        {
            return m_Banner;
        }

        /// <summary>
        /// With Pack = 2 and every field on an even offset, the fields sit back to back with no
        /// padding: the first eight fields fill 32 bytes, ARM9Source starts at 32, BannerAddress at
        /// 104, and Dummy2 ends exactly at 512.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct Header
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] GameTitle;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] GameCode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] ManufacturerCode;

            public byte UnitCode;
            public byte DeviceCode;
            public byte CardCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] CardInformation;
            public byte Flag;
            public uint ARM9Source;
            public uint ARM9ExeAddress;
            public uint ARM9CopyAddress;
            public uint ARM9BinarySize;
            public uint ARM7Source;
            public uint ARM7ExeAddress;
            public uint ARM7CopyAddress;
            public uint ARM7BinarySize;
            public uint FileNameTableOffset;
            public uint FileNameTableSize;
            public uint FATOffset;
            public uint FATSize;
            public uint ARM9OverlaySource;
            public uint ARM9OverlaySize;
            public uint ARM7OverlaySource;
            public uint ARM7OverlaySize;
            public uint RegisterReadFlag;
            public uint RegisterInitializeFlag;
            public uint BannerAddress;
            public ushort SecureCRC16;
            public ushort ROMTimeOut;
            public uint ARM9UnkAddr;
            public uint ARM7UnkAddr;
            public ulong MagicNumber;
            public uint ROMSize;
            public uint HeaderSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public byte[] Dummy1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 156)]
            public byte[] GBALogo;
            public ushort LogoCRC16;
            public ushort HeaderCRC16;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 160)]
            public byte[] Dummy2;
        }

        /// <summary>
        /// CharSet.Unicode makes each ByValTStr field 128 two-byte characters, or 256 bytes, so the
        /// six strings take 1536 bytes after the 576 bytes of fixed fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Unicode)]
        public struct Banner
        {
            public ushort Version;
            public ushort BannerCRC16;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            public byte[] Dummy;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] TitleData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Palette;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string JapaneseString;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string EnglishString;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string FrenchString;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string GermanString;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string ItaliaString;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string SpanishString;
        }

        private NDSFileFormat.Header m_Header = new NDSFileFormat.Header();
        private NDSFileFormat.Banner m_Banner = new NDSFileFormat.Banner();

        public NDSFileFormat(string fileName)
        {
            // FileMode.Open throws if the file does not exist. The using block closes the stream
            // after both reads, even when marshaling throws.
            using (Stream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                m_Header = (NDSFileFormat.Header)ReadStruct(file, 0, typeof(NDSFileFormat.Header));
                // BannerAddress is taken as an absolute file offset. If it points past the end of
                // the file, the read gets no bytes and the banner comes back with all-zero fields.
                m_Banner = (NDSFileFormat.Banner)ReadStruct(file, m_Header.BannerAddress, typeof(NDSFileFormat.Banner));
            }
        }

        /// <summary>
        /// Marshals the bytes at the given file position into a struct of the given type.
        /// </summary>
        private static object ReadStruct(Stream file, long position, Type type)
        {
            // The buffer length comes from the struct layout (512 bytes for the header, 2112 for
            // the banner), so adding or resizing a field changes how much of the file is read.
            byte[] source = new byte[Marshal.SizeOf(type)];
            // Setting Position past the end of a FileStream is allowed, and the Read that follows
            // returns zero bytes instead of throwing.
            file.Position = position;
            // A file that ends early leaves the rest of the buffer zero.
            file.Read(source, 0, source.Length);

            // PtrToStructure reads from unmanaged memory, so the bytes are first copied into a
            // block of the same size.
            IntPtr pnt = Marshal.AllocHGlobal(source.Length);
            try
            {
                Marshal.Copy(source, 0, pnt, source.Length);
                return Marshal.PtrToStructure(pnt, type);
            }
            finally
            {
                // This runs even when PtrToStructure throws, so the unmanaged block is freed on
                // every path.
                Marshal.FreeHGlobal(pnt);
            }
        }
    }
}
