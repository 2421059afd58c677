/*
 * ParseLnkFile reads the whole file, checks the 76-byte header and the class id, then walks the
 * sections in file order as the flags announce them. These are the target ID list, LinkInfo, the
 * string entries and the extra data blocks. The target comes from LinkInfo, then from an
 * environment-variable block, then from the relative path. Arguments are appended to the quoted
 * target. Any exception becomes the Error text instead of reaching the caller.
 */
using System;
using System.IO;
using System.Text;

namespace CalvaVo
{
    // Reads a Windows shortcut (.lnk, the Shell Link binary format) without the shell.
    internal static class LnkParser
    {
        /// <summary>
        /// Bits of the header's flags field at offset 20. Their order is the order of the optional
        /// sections in the file.
        /// </summary>
        private const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8,
            HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        internal static LnkInfo ParseLnkFile(string path)
        {
            LnkInfo info = new LnkInfo();
            try
            {
                byte[] data = File.ReadAllBytes(path);
                // The first int is the header size and must be 76 (0x4C), followed by the 16-byte
                // class id at offset 4.
                if (data.Length < 76 || BitConverter.ToInt32(data, 0) != 0x4C || new Guid(Sub(data, 4, 16)) != LinkClsid)
                {
                    info.Error = "Not a shortcut file.";
                    return info;
                }
                int flags = BitConverter.ToInt32(data, 20);
                int pos = 76;
                if ((flags & HasLinkTargetIDList) != 0)
                    pos += 2 + BitConverter.ToUInt16(data, pos);

                string target = null;
                if ((flags & HasLinkInfo) != 0)
                {
                    target = ReadLinkInfo(data, pos);
                    // LinkInfo's first int is its total size, itself included, so pos skips the
                    // whole block.
                    pos += BitConverter.ToInt32(data, pos);
                }

                bool unicode = (flags & IsUnicode) != 0;
                string relativePath = null, arguments = null;
                // The name, working directory and icon location are read only to move pos past
                // them. Skipping one would misplace every later field.
                if ((flags & HasName) != 0) ReadStringData(data, ref pos, unicode);
                if ((flags & HasRelativePath) != 0) relativePath = ReadStringData(data, ref pos, unicode);
                if ((flags & HasWorkingDir) != 0) ReadStringData(data, ref pos, unicode);
                if ((flags & HasArguments) != 0) arguments = ReadStringData(data, ref pos, unicode);
                if ((flags & HasIconLocation) != 0) ReadStringData(data, ref pos, unicode);

                if (string.IsNullOrEmpty(target))
                    target = ReadEnvironmentTarget(data, pos);
                if (string.IsNullOrEmpty(target) && !string.IsNullOrEmpty(relativePath))
                    target = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), relativePath));
                if (string.IsNullOrEmpty(target))
                {
                    info.Error = "The shortcut has no target path.";
                    return info;
                }

                info.TargetPath = target;
                // The target is quoted so spaces survive: C:\Program Files\App\app.exe with -v
                // gives "C:\Program Files\App\app.exe" -v.
                info.FullCommandLineRaw = string.IsNullOrEmpty(arguments) ? "\"" + target + "\"" : "\"" + target + "\" " + arguments;
            }
            catch (Exception ex)
            {
                info.Error = ex.Message;
            }
            return info;
        }

        private static string ReadLinkInfo(byte[] data, int start)
        {
            int headerSize = BitConverter.ToInt32(data, start + 4);
            int linkInfoFlags = BitConverter.ToInt32(data, start + 8);
            int localBasePathOffset = BitConverter.ToInt32(data, start + 16);
            int networkLinkOffset = BitConverter.ToInt32(data, start + 20);
            int suffixOffset = BitConverter.ToInt32(data, start + 24);
            string suffix = ReadNullTerminated(data, start + suffixOffset, false);
            // Unicode offsets exist only in a header of at least 0x24 bytes, and a nonzero Unicode
            // value replaces the ANSI one.
            if (headerSize >= 0x24)
            {
                int unicodeSuffixOffset = BitConverter.ToInt32(data, start + 32);
                if (unicodeSuffixOffset > 0) suffix = ReadNullTerminated(data, start + unicodeSuffixOffset, true);
            }
            string basePath = null;
            // Flag 0x1 means a local base path; flag 0x2 means a network share whose name offset
            // is read from inside that sub-block.
            if ((linkInfoFlags & 0x1) != 0)
            {
                basePath = ReadNullTerminated(data, start + localBasePathOffset, false);
                if (headerSize >= 0x24)
                {
                    int unicodeBaseOffset = BitConverter.ToInt32(data, start + 28);
                    if (unicodeBaseOffset > 0) basePath = ReadNullTerminated(data, start + unicodeBaseOffset, true);
                }
            }
            else if ((linkInfoFlags & 0x2) != 0)
            {
                int netNameOffset = BitConverter.ToInt32(data, start + networkLinkOffset + 8);
                basePath = ReadNullTerminated(data, start + networkLinkOffset + netNameOffset, false);
                // A backslash is added so the share name and the suffix join as a path.
                if (!string.IsNullOrEmpty(suffix) && !basePath.EndsWith("\\")) basePath += "\\";
            }
            return string.IsNullOrEmpty(basePath) ? null : basePath + suffix;
        }

        // EnvironmentVariableDataBlock (signature 0xA0000001) of the extra data: a target such as %windir%\notepad.exe.
        private static string ReadEnvironmentTarget(byte[] data, int pos)
        {
            // Each block starts with a 4-byte size and a 4-byte signature. A size below 4 ends the
            // walk, so a zero-size terminator can't loop forever.
            while (pos + 8 <= data.Length)
            {
                int blockSize = BitConverter.ToInt32(data, pos);
                if (blockSize < 4) break;
                // The block holds 8 header bytes, a 260-byte ANSI target from +8 and a 520-byte
                // Unicode target from +268, 788 bytes in all. The Unicode target is preferred.
                if (BitConverter.ToUInt32(data, pos + 4) == 0xA0000001 && pos + 788 <= data.Length)
                {
                    string target = ReadNullTerminated(data, pos + 268, true);
                    if (string.IsNullOrEmpty(target)) target = ReadNullTerminated(data, pos + 8, false);
                    return Environment.ExpandEnvironmentVariables(target);
                }
                pos += blockSize;
            }
            return null;
        }

        private static string ReadStringData(byte[] data, ref int pos, bool unicode)
        {
            // The count is in characters: 5 Unicode characters take 10 bytes, and pos moves on by
            // 12.
            int count = BitConverter.ToUInt16(data, pos);
            int bytes = unicode ? count * 2 : count;
            string text = unicode ? Encoding.Unicode.GetString(data, pos + 2, bytes) : Encoding.Default.GetString(data, pos + 2, bytes);
            pos += 2 + bytes;
            return text;
        }

        private static string ReadNullTerminated(byte[] data, int start, bool unicode)
        {
            int end = start;
            if (unicode)
            {
                while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0)) end += 2;
                return Encoding.Unicode.GetString(data, start, end - start);
            }
            while (end < data.Length && data[end] != 0) end++;
            return Encoding.Default.GetString(data, start, end - start);
        }

        private static byte[] Sub(byte[] data, int start, int length)
        {
            // Copies exactly 16 bytes, because the Guid constructor needs a 16-byte array.
            byte[] part = new byte[length];
            Array.Copy(data, start, part, 0, length);
            return part;
        }
    }
}
