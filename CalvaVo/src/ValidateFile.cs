using System;
using System.IO;

namespace CalvaVo
{
    internal static class ValidateFile
    {
        // A valid executable has a DOS header, a PE signature, a PE32/PE32+ optional header and sections that lie inside the file.
        internal static bool IsValidExe(string path)
        {
            try
            {
                using (var reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    long length = reader.BaseStream.Length;
                    // 64 bytes is the DOS header size. 0x5A4D is "MZ" read little-endian.
                    if (length < 64 || reader.ReadUInt16() != 0x5A4D)
                        return false;
                    // Offset 60 (0x3C) holds e_lfanew, the PE header offset.
                    reader.BaseStream.Position = 60;
                    int e_lfanew = reader.ReadInt32();
                    // The 4-byte signature and the 20-byte file header must fit inside the file.
                    if (e_lfanew < 64 || e_lfanew + 24 > length)
                        return false;
                    reader.BaseStream.Position = e_lfanew;
                    // 0x00004550 is "PE\0\0".
                    if (reader.ReadUInt32() != 0x00004550)
                        return false;
                    reader.ReadUInt16(); // Machine
                    int numberOfSections = reader.ReadUInt16();
                    // This skips the timestamp, the symbol table pointer and the symbol count.
                    reader.BaseStream.Position += 12;
                    int sizeOfOptionalHeader = reader.ReadUInt16();
                    reader.ReadUInt16(); // Characteristics
                    long optionalHeader = reader.BaseStream.Position;
                    // Each section header is 40 bytes. An optional header at 152 of size 240 with
                    // 5 sections needs 152 + 240 + 200 = 592 bytes.
                    if (numberOfSections == 0 || sizeOfOptionalHeader < 2 || optionalHeader + sizeOfOptionalHeader + numberOfSections * 40L > length)
                        return false;
                    ushort magic = reader.ReadUInt16();
                    if (magic != 0x10B && magic != 0x20B)
                        return false;
                    reader.BaseStream.Position = optionalHeader + sizeOfOptionalHeader;
                    for (int i = 0; i < numberOfSections; i++)
                    {
                        // This skips the name, VirtualSize and VirtualAddress. The later 16 bytes
                        // skip the rest of the 40.
                        reader.BaseStream.Position += 16;
                        uint sizeOfRawData = reader.ReadUInt32();
                        uint pointerToRawData = reader.ReadUInt32();
                        reader.BaseStream.Position += 16;
                        // Sections with no raw data are not checked. The cast to long keeps a
                        // large pointer plus size from wrapping.
                        if (sizeOfRawData > 0 && (long)pointerToRawData + sizeOfRawData > length)
                            return false;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // A short or locked file fails a read and gives false.
                return false;
            }
        }
    }
}
