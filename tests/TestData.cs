using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace BackupBiosConfigurationTool.Tests
{
    /// <summary>
    /// Builds NVRAM images and SEL archives in a temp folder that is deleted after each test.
    /// </summary>
    public abstract class TestData : IDisposable
    {
        public static readonly byte[] OtherGuid = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
        public static readonly byte[] MtcGuid = { 0x11, 0x40, 0x70, 0xeb, 0x02, 0x14, 0xd3, 0x11, 0x8e, 0x77, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b };
        public static readonly byte[] ExcludedGuid = { 0x51, 0x57, 0xA5, 0x51, 0xFB, 0x66, 0xD8, 0x45, 0x79, 0xB4, 0x71, 0x97, 0x09, 0x8A, 0x08, 0x3F };

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected TestData()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        // One variable: 60-byte header (0x55AA, state, attributes 7, name and data sizes, GUID),
        // UTF-16 name with its null, data, padded to 4 bytes.
        protected static byte[] Variable(string name, byte state, byte[] guid, params byte[] data)
        {
            byte[] nameBytes = Encoding.Unicode.GetBytes(name + "\0");
            byte[] variable = new byte[(60 + nameBytes.Length + data.Length + 3) & ~3];
            variable[0] = 0xAA;
            variable[1] = 0x55;
            variable[2] = state;
            variable[4] = 7;
            BitConverter.GetBytes(nameBytes.Length).CopyTo(variable, 36);
            BitConverter.GetBytes(data.Length).CopyTo(variable, 40);
            guid.CopyTo(variable, 44);
            nameBytes.CopyTo(variable, 60);
            data.CopyTo(variable, 60 + nameBytes.Length);
            return variable;
        }

        // 72-byte firmware volume header, 28-byte store header with the store size at offset 16,
        // the variables, then 0xFF to the end of the store and over an area after it.
        protected static byte[] Nvram(params byte[][] variables)
        {
            byte[] variableBytes = variables.SelectMany(v => v).ToArray();
            int storeSize = 28 + variableBytes.Length + 64;
            byte[] image = Enumerable.Repeat((byte)0xFF, 72 + storeSize + 128).ToArray();
            Array.Clear(image, 0, 100);
            BitConverter.GetBytes(storeSize).CopyTo(image, 72 + 16);
            variableBytes.CopyTo(image, 100);
            return image;
        }

        protected string WriteFile(string name, byte[] content)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        // A SEL archive holding the given entries; each entry's time is nvramTime.
        protected string Sel(Dictionary<string, byte[]> entries, DateTime nvramTime)
        {
            string path = Path.Combine(Folder, Path.GetRandomFileName() + ".sel");
            using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    ZipArchiveEntry zipEntry = archive.CreateEntry(entry.Key);
                    zipEntry.LastWriteTime = nvramTime;
                    using (Stream stream = zipEntry.Open())
                    {
                        stream.Write(entry.Value, 0, entry.Value.Length);
                    }
                }
            }
            return path;
        }

        // Walks the packed records: CRC, GUID, attributes, 2-byte name and data sizes, name, data.
        protected static List<(string name, uint storedCrc, uint computedCrc)> Records(byte[] data, int offset, int count)
        {
            var records = new List<(string, uint, uint)>();
            for (int i = 0; i < count; i++)
            {
                int nameSize = BitConverter.ToUInt16(data, offset + 24);
                int dataSize = BitConverter.ToUInt16(data, offset + 26);
                string name = Encoding.Unicode.GetString(data, offset + 28, nameSize).TrimEnd('\0');
                records.Add((name, BitConverter.ToUInt32(data, offset), Crc32(data, offset + 4, 24 + nameSize + dataSize)));
                offset += 28 + nameSize + dataSize;
            }
            return records;
        }

        // Reference CRC-32 (reflected, polynomial 0xEDB88320).
        static uint Crc32(byte[] data, int offset, int length)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
