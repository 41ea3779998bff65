/*
 * Builds a BIOS configuration backup file from NVRAM data, in one of two layouts chosen by the
 * model in SELFileInfo. For E_MODEL, CreateBackupFile writes a header region, then a data region,
 * then a 128-byte footer, and then reopens the closed file to store a whole-file checksum in its
 * last byte. The data region holds a 192KB SNTCI image of the BIOS NVRAM followed by 64KB copied
 * from the MMB backup NVRAM file. For any other model it writes only the SNTCI image, padded to
 * 128KB. The SNTCI writers must run in a fixed order, because the descriptors encode offsets that
 * assume a 48-byte header area, then the variable data, then one 16-byte variant block.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace BackupBiosConfigurationTool
{
    /// <summary>
    /// Holds only the model number; every backup call takes its inputs from the SELFileInfo
    /// argument.
    /// </summary>
    class BackupFileControl
    {
        /// <summary>
        /// Eight-byte packed chunk descriptor; Pack = 1 keeps the two-byte fields at offsets 2, 4
        /// and 6 with no alignment gaps, so the marshalled bytes match the positions in the field
        /// comments.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SntciDescriptor
        {
            public byte         type;                   // Byte 0 : Chunk type: 0:None, 1: NVRAM, 4: Variant
            public byte         aux;                    // Byte 1 : Auxiliar value; 0: None, 1: Fixed variable Offset
            public ushort       dataStartAddr;          // Byte 2-3 :Actual offset in SNTCI for this chunk, measured in 16-byte units
            public ushort       variableCount;          // Byte 4-5 : Actual variable count in this chunk
            public ushort       dataSize;               // Byte 6-7: Actual data chunk size in this chunk, measured in 16-byte units
        }

        /// <summary>
        /// Packed 24-byte SNTCI header. Marshal writes it in host byte order, unlike the MMB header
        /// fields, which are byte-swapped before writing.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SntciHeader
        {
            public byte         version;                // Byte 0 : 3
            public ushort       dNumber;                // Byte 1-2
            public byte         majorBiosVersion;       // Byte 3 : BIOS version major number
            public byte         minorBiosVersion;       // Byte 4 : BIOS version minor number
            public ushort       year;                   // Byte 5-6 : BIOS save year  
            public byte         month;                  // Byte 7 : BIOS save month 
            public byte         day;                    // Byte 8 : BIOS save day 
            public byte         hour;                   // Byte 9 BIOS save hour 
            public byte         minute;                 // Byte 10 : BIOS saveminute 
            public byte         second;                 // Byte 11 : BIOS savesecond
            public byte         saveAreas;              // Byte 12 : 2
            public ushort       saveCycle;              // Byte 13-14 : 1
            public byte         headerCheckSum;         // Byte 15 : Sum of bytes 0..14, two complement 
            public uint         dataCrc32Sum;           // Byte 16-19 : CRC32 sum of exacted NVRAM data
            public uint         reserved;               // Byte 20-23 : All 0
        }

        const ushort MMB_BACKUP_BIOS_CONF_VERSION_ALBIREO = 5;
        const string MMB_BACKUP_BIOS_CONF_SIGNATURE = "BIOSConfig";
        /// <summary>
        /// Footer length in bytes: the 10 signature bytes, a checksum byte, 116 zero bytes and the
        /// final file checksum byte add up to this.
        /// </summary>
        const int MMB_BACKUP_FOOTER_SIZE = 128;

        const byte  SNTCI_VERSION = 3;
        const ushort SNTCI_DNUMBER = 14424;

        const byte SNTCI_DESCRIPTOR_TYPE_NVRAM = 1;
        const byte SNTCI_DESCRIPTOR_TYPE_VARIANT = 4;

        const byte SNTCI_DESCRIPTOR_AUX_FIXED = 1;
        const byte SNTCI_DESCRIPTOR_AUX_NONE = 0;

        /// <summary>
        /// Also the SNTCI unit size: descriptor addresses and sizes divide byte counts by it, and
        /// the header checksum loop covers this many bytes.
        /// </summary>
        const int SNTCI_VARIANT_SIZE = 16;

        /// <summary>
        /// The E_MODEL data region is declared as 256KB and is filled with 192KB of SNTCI data plus
        /// 64KB from the MMB backup file; other models use a 128KB SNTCI image.
        /// </summary>
        const uint SIZE_256KB = 262144;
        const uint SIZE_192KB = 196608;
        const uint SIZE_128KB = 131072;
        const uint SIZE_64KB = 65536;

        public int Model { get; set; }

        public BackupFileControl(int model)
        {
            Model = model;
        }

        /// <summary>
        /// Builds the name from the current local date. For E_MODEL with partition 2 and BIOS 1.5
        /// it gives Partition2_yyyyMMdd_15.dat; major and minor are joined with no separator, so
        /// 1.23 and 12.3 both give 123. Other models get nvram_backup_ plus the date, with no
        /// extension.
        /// </summary>
        public string CreateBackupFileName(SELFileInfo selFileInfo)
        {
            string backupFileName = null;

            if (selFileInfo.Model == ModelInfo.E_MODEL)
            {
                // create backup fil name
                DateTime dateTime = DateTime.Now;
                ushort partitionId = selFileInfo.PartitionId;
                byte majorBiosVersion = selFileInfo.MajorBiosVersion;
                byte minorBiosVersion = selFileInfo.MinorBiosVersion;

                StringBuilder backupFileNameBuilder = new StringBuilder();
                backupFileNameBuilder.Append("Partition" + partitionId);
                backupFileNameBuilder.Append("_");
                backupFileNameBuilder.Append(dateTime.ToString("yyyyMMdd"));
                backupFileNameBuilder.Append("_");
                backupFileNameBuilder.Append(majorBiosVersion.ToString() + minorBiosVersion.ToString());
                backupFileNameBuilder.Append(".dat");

                backupFileName = backupFileNameBuilder.ToString();
            }
            else
            {
                DateTime dateTime = DateTime.Now;
                backupFileName = "nvram_backup_" + dateTime.ToString("yyyyMMdd");
            }
            return backupFileName;
        }

        /// <summary>
        /// Returns ErrorCode.SUCCESS or the first failure code. FileMode.Create truncates any
        /// existing file. On an early return the using blocks still close the stream, which leaves
        /// a partial file and skips the checksum update. Errors from opening backupFilePath itself
        /// are not caught here.
        /// </summary>
        public int CreateBackupFile(SELFileInfo selFileInfo, string backupFilePath)
        {
            using (FileStream fileStream = new FileStream(backupFilePath, System.IO.FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    // write backup file
                    if (selFileInfo.Model == ModelInfo.E_MODEL)
                    {
                        ushort partitionId = selFileInfo.PartitionId;
                        string partitionName = selFileInfo.PartitionName;
                        byte majorBiosVersion = selFileInfo.MajorBiosVersion;
                        byte minorBiosVersion = selFileInfo.MinorBiosVersion;
                        string variantString = selFileInfo.VariantString;
                        string nvramFilePath = selFileInfo.NvramFilePath;
                        string mmbBackupNvramFilePath = selFileInfo.MmbBackupNvramFilePath;

                        WriteBackupFileHeaderRegion(writer, partitionId, partitionName, majorBiosVersion, minorBiosVersion);

                        int ret = WriteBackupFileDataRegion(writer, majorBiosVersion, minorBiosVersion, variantString, nvramFilePath, mmbBackupNvramFilePath);
                        if (ret != ErrorCode.SUCCESS)
                        {
                            return ret;
                        }

                        WriteBackupFileFooterRegion(writer);
                    }
                    else
                    {
                        byte majorBiosVersion = selFileInfo.MajorBiosVersion;
                        byte minorBiosVersion = selFileInfo.MinorBiosVersion;
                        string variantString = selFileInfo.VariantString;
                        string nvramFilePath = selFileInfo.NvramFilePath;

                        int ret = WriteBackupFileBiosNvramData(writer, majorBiosVersion, minorBiosVersion, variantString, nvramFilePath, SIZE_128KB);
                        if (ret != ErrorCode.SUCCESS)
                        {
                            return ret;
                        }
                    }
                }
            }

            // The checksum pass runs only after the using blocks have closed the writer, so every
            // byte is flushed before UpdateBackupFileCheckSum rereads the file. The footer's last
            // byte is still 0 here, so it adds nothing to the sum.
            if (selFileInfo.Model == ModelInfo.E_MODEL)
            {
                // update checksum
                int ret = UpdateBackupFileCheckSum(backupFilePath);
                if (ret != ErrorCode.SUCCESS)
                {
                    return ret;
                }
            }

            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Writes version 5 and the partition ID as big-endian ushorts, then the current time as a
        /// big-endian 32-bit Unix timestamp, then the BIOS version text such as "1.5", then the
        /// partition name. Write(string) prefixes each string with its UTF-8 byte length in 7-bit
        /// encoded form, so the region's length varies with the name.
        /// </summary>
        void WriteBackupFileHeaderRegion(BinaryWriter writer, ushort partitionId, string partitionName, byte majorBiosVersion, byte minorBiosVersion)
        {
            writer.Write(ToBigEndian(MMB_BACKUP_BIOS_CONF_VERSION_ALBIREO));            // MMB backup version
            writer.Write(ToBigEndian(partitionId));                                     // partition ID

            DateTime dateTime = DateTime.Now;
            uint saveTime = GetSaveTime(dateTime);                                      // save time
            writer.Write(ToBigEndian(saveTime));

            string version = majorBiosVersion + "." + minorBiosVersion;
            writer.Write(version);                                                      // bios version
            writer.Write(partitionName);                                                // partition name
        }

        int WriteBackupFileDataRegion(BinaryWriter writer, byte majorBiosVersion, byte minorBiosVersion, string variantString, string nvramFilePath, string mmbBackupNvramFilePath)
        {
            // Region length field: 256KB, big-endian, matching the 192KB SNTCI image plus the 64KB
            // block written after it.
            writer.Write(ToBigEndian(SIZE_256KB));

            int ret = WriteBackupFileBiosNvramData(writer, majorBiosVersion, minorBiosVersion, variantString, nvramFilePath, SIZE_192KB);
            if (ret != ErrorCode.SUCCESS)
            {
                return ret;
            }

            ret = WriteBackupFileIrmcNvramData(writer, mmbBackupNvramFilePath, SIZE_64KB);
            if (ret != ErrorCode.SUCCESS)
            {
                return ret;
            }

            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Both checksum bytes are written as 0. Only the last one is later replaced by
        /// UpdateBackupFileCheckSum; the byte after the signature stays 0. Write(char[]) uses the
        /// writer's UTF-8 encoding, so the ASCII signature takes 10 bytes and the zero fill is 128
        /// - 10 - 2 = 116 bytes.
        /// </summary>
        void WriteBackupFileFooterRegion(BinaryWriter writer)
        {
            char[] footer = MMB_BACKUP_BIOS_CONF_SIGNATURE.ToCharArray();
            writer.Write(footer);                                                                                           // signature

            byte checkSum = 0;
            writer.Write(checkSum);

            byte[] fileBody = new byte[MMB_BACKUP_FOOTER_SIZE - footer.Length - 2];
            writer.Write(fileBody);

            byte fileCheckSum = 0;
            writer.Write(fileCheckSum);
        }

        /// <summary>
        /// Produces one SNTCI image of maxNvramSize bytes: header (24), NVRAM descriptor (8),
        /// variant descriptor (8), 8 zero bytes, the variable data, a 16-byte variant block and
        /// 0xFF fill. The header time is the NVRAM file's last write time, not the current time. If
        /// ReadNvramFile fails, nothing has been written to writer yet.
        /// </summary>
        int WriteBackupFileBiosNvramData(BinaryWriter writer, byte majorBiosVersion, byte minorBiosVersion, string variantString, string nvramFilePath, uint maxNvramSize)
        {
            VariableInfo variableInfo = new VariableInfo();
            int ret = variableInfo.ReadNvramFile(nvramFilePath);
            if (ret != ErrorCode.SUCCESS)
            {
                return ret;
            }

            FileInfo fileInfo = new FileInfo(nvramFilePath);
            DateTime dateTime = fileInfo.LastWriteTime;

            WriteSntciHeader(writer, variableInfo, majorBiosVersion, minorBiosVersion, dateTime);
            WriteSntciNvramDescriptor(writer, variableInfo);
            WriteSntciVariantDescriptor(writer, variableInfo);
            WriteSntciHeaderPadding(writer);
            WriteSntciVariableData(writer, variableInfo);
            WriteSntciVariantData(writer, variantString);
            WriteSntciPaddingData(writer, variableInfo, maxNvramSize);

            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Copies maxNvramSize bytes starting at offset 192KB of the MMB backup file. If fewer
        /// bytes remain, Read returns short and the rest of the array stays zero, so exactly
        /// maxNvramSize bytes are still written. Only missing-directory and missing-file errors map
        /// to codes; other I/O exceptions propagate after the finally block closes the stream.
        /// </summary>
        public int WriteBackupFileIrmcNvramData(BinaryWriter writer, string mmbBackupNvramFilePath, uint maxNvramSize)
        {
            FileStream fileStream = null;
            try
            {
                fileStream= new FileStream(mmbBackupNvramFilePath, System.IO.FileMode.Open, FileAccess.Read);
                using (BinaryReader reader = new BinaryReader(fileStream))
                {
                    fileStream.Seek(SIZE_192KB, System.IO.SeekOrigin.Begin);
                    byte[] irmcNvramData = new byte[(int)maxNvramSize];
                    reader.Read(irmcNvramData, 0, (int)maxNvramSize);
                    writer.Write(irmcNvramData);
                }
            }
            catch (DirectoryNotFoundException)
            {
                return ErrorCode.DIRECTORY_NOT_FOUND;
            }
            catch (FileNotFoundException)
            {
                return ErrorCode.FILE_NOT_FOUND;
            }
            finally
            {
                // perform cleaning
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return ErrorCode.SUCCESS;
        }

        void WriteSntciHeader(BinaryWriter writer, VariableInfo variableInfo, byte majorBiosVersion, byte minorBiosVersion, DateTime dateTime)
        {
            SntciHeader sntciHeader = new SntciHeader();
            sntciHeader.version = SNTCI_VERSION;
            sntciHeader.dNumber = SNTCI_DNUMBER;
            sntciHeader.majorBiosVersion = majorBiosVersion;
            sntciHeader.minorBiosVersion = minorBiosVersion;
            sntciHeader.year = (ushort)dateTime.Year;
            sntciHeader.month = (byte)dateTime.Month;
            sntciHeader.day = (byte)dateTime.Day;
            sntciHeader.hour = (byte)dateTime.Hour;
            sntciHeader.minute = (byte)dateTime.Minute;
            sntciHeader.second = (byte)dateTime.Second;
            sntciHeader.saveAreas = 2;
            sntciHeader.saveCycle = 1;
            sntciHeader.headerCheckSum = 0;
            sntciHeader.dataCrc32Sum = variableInfo.SntciDataCrc32Sum;
            sntciHeader.reserved = 0;

            byte[] buffer = StructureToByteArray(sntciHeader);

            // Sums the first 16 marshalled bytes; byte 15 is still 0, so this in effect sums bytes
            // 0..14. For example, a sum of 0x1A3 keeps 0xA3, and 256 - 163 = 93 (0x5D) is stored,
            // so bytes 0..15 total 0x200, which is 0 mod 256. A low byte of 0 gives 256, which the
            // byte cast turns into 0.
            uint sum = 0;
            for (int i = 0; i < SNTCI_VARIANT_SIZE; i++)
            {
                sum += buffer[i];
            }
            sum = sum & 0xFF;

            byte headerCheckSum = (byte)(256 - sum);

            // Offset 15 is headerCheckSum in the packed layout, since the fields before it take
            // 1+2+1+1+2+1+1+1+1+1+1+2 = 15 bytes.
            buffer[15] = headerCheckSum;

            writer.Write(buffer);
        }

        void WriteSntciNvramDescriptor(BinaryWriter writer, VariableInfo variableInfo)
        {
            // Size in 16-byte units, truncated: a data size of 0x1230 bytes gives 0x123.
            ushort dataSize = (ushort)(variableInfo.SntciVariableDataSize / SNTCI_VARIANT_SIZE);

            SntciDescriptor sntciDesc = new SntciDescriptor();
            sntciDesc.type = SNTCI_DESCRIPTOR_TYPE_NVRAM;
            sntciDesc.aux = SNTCI_DESCRIPTOR_AUX_FIXED;
            // The variable data starts right after the 48-byte header area, at 0x30 / 16 = 3.
            sntciDesc.dataStartAddr = 3;
            sntciDesc.variableCount = variableInfo.VariableCount;
            sntciDesc.dataSize = dataSize;

            byte[] buffer = StructureToByteArray(sntciDesc);

            writer.Write(buffer);
        }

        void WriteSntciVariantDescriptor(BinaryWriter writer, VariableInfo variableInfo)
        {
            // The variant block follows the variable data: with 0x1230 data bytes, (0x30 + 0x1230)
            // / 16 = 0x126.
            ushort dataStartAddr = (ushort)((0x30 + variableInfo.SntciVariableDataSize) / SNTCI_VARIANT_SIZE);

            SntciDescriptor sntciDesc = new SntciDescriptor();
            sntciDesc.type = SNTCI_DESCRIPTOR_TYPE_VARIANT;
            sntciDesc.aux = SNTCI_DESCRIPTOR_AUX_NONE;
            sntciDesc.dataStartAddr = dataStartAddr;
            sntciDesc.variableCount = 1;
            // One variant entry, taking one 16-byte unit.
            sntciDesc.dataSize = 1;

            byte[] buffer = StructureToByteArray(sntciDesc);

            writer.Write(buffer);
        }

        /// <summary>
        /// Eight zero bytes bring 24 + 8 + 8 up to 48 (0x30), the offset that both descriptors and
        /// the padding size assume.
        /// </summary>
        void WriteSntciHeaderPadding(BinaryWriter writer)
        {
            byte zero = 0;
            for (int i = 0; i < SNTCI_VARIANT_SIZE - 8; i++)
            {
                writer.Write(zero);
            }
        }

        /// <summary>
        /// Writes only SntciVariableDataSize bytes of the array, so the array must hold at least
        /// that many.
        /// </summary>
        void WriteSntciVariableData(BinaryWriter writer, VariableInfo variableInfo)
        {
            byte[] data = variableInfo.SntciVariableData;
            int length = (int)variableInfo.SntciVariableDataSize;
            writer.Write(data, 0, length);
        }

        void WriteSntciVariantData(BinaryWriter writer, string variantString)
        {
            byte[] buffer = new byte[SNTCI_VARIANT_SIZE];
            // Only the first two ASCII bytes are used: "AB" yields 'B', 'A', followed by 14 zero
            // bytes. A string shorter than two characters throws IndexOutOfRangeException, and
            // non-ASCII characters encode as '?'.
            byte[] variantByte = Encoding.ASCII.GetBytes(variantString);

            // Set values in reverse order
            buffer[0] = variantByte[1];
            buffer[1] = variantByte[0];

            writer.Write(buffer);
        }

        void WriteSntciPaddingData(BinaryWriter writer, VariableInfo variableInfo, uint maxNvramSize)
        {
            // Fills the image up to maxNvramSize with 0xFF bytes. For example, 128KB with 0x8000
            // data bytes gives 0x20000 - 0x30 - 0x8000 - 0x10 = 0x17FC0 fill bytes.
            uint paddingSize = maxNvramSize - 0x30 - variableInfo.SntciVariableDataSize - SNTCI_VARIANT_SIZE;
            byte padding = 0xFF;
            for (uint i = 0; i < paddingSize; i++)
            {
                writer.Write(padding);
            }
        }

        /// <summary>
        /// Reads every byte of the finished file, including the zero placeholder at its end, and
        /// stores 256 minus the low byte of the sum in that last byte, so all file bytes then add
        /// up to 0 mod 256. The reader and writer share one stream: after the reader reaches the
        /// end, Seek(-1, End) moves back onto the placeholder.
        /// </summary>
        int UpdateBackupFileCheckSum(string backupFilePath)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(backupFilePath, System.IO.FileMode.Open, FileAccess.ReadWrite);
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    using (BinaryReader reader = new BinaryReader(fileStream))
                    {
                        uint sum = 0;
                        for (long i = 0; i < reader.BaseStream.Length; i++)
                        {
                            byte buffer = reader.ReadByte();
                            sum += buffer;
                        }

                        sum = sum & 0xFF;
                        byte checkSum = (byte)(256 - sum);

                        writer.Seek(-1, System.IO.SeekOrigin.End);
                        writer.Write(checkSum);
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                return ErrorCode.DIRECTORY_NOT_FOUND;
            }
            catch (FileNotFoundException)
            {
                return ErrorCode.FILE_NOT_FOUND;
            }
            finally
            {
                // perform cleaning
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return ErrorCode.SUCCESS;
        }

        // convert struct to byte array
        byte[] StructureToByteArray(SntciHeader sntciHeader)
        {
            // Marshal.SizeOf gives 24 for the packed header. The struct is copied into unmanaged
            // memory and back into a managed array, and the unmanaged block is freed before
            // returning.
            int length = Marshal.SizeOf(sntciHeader);

            byte[] buffer = new byte[length];
            IntPtr pointer = Marshal.AllocHGlobal(length);
            Marshal.StructureToPtr(sntciHeader, pointer, false);
            Marshal.Copy(pointer, buffer, 0, length);
            Marshal.FreeHGlobal(pointer);

            return buffer;
        }

        // convert struct to byte array
        byte[] StructureToByteArray(SntciDescriptor sntciDesc)
        {
            // Same copy for the descriptor, which marshals to 8 bytes.
            int length = Marshal.SizeOf(sntciDesc);

            byte[] buffer = new byte[length];
            IntPtr pointer = Marshal.AllocHGlobal(length);
            Marshal.StructureToPtr(sntciDesc, pointer, false);
            Marshal.Copy(pointer, buffer, 0, length);
            Marshal.FreeHGlobal(pointer);

            return buffer;
        }

        /// <summary>
        /// Seconds since the Unix epoch, counted after converting dateTime to UTC; the uint cast
        /// drops the fraction.
        /// </summary>
        uint GetSaveTime(DateTime dateTime)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan span = dateTime.ToUniversalTime() - epoch;
            return (uint)span.TotalSeconds;
        }

        /// <summary>
        /// Swaps the two bytes, so 0x0005 becomes 0x0500. Since BinaryWriter always writes
        /// little-endian, the file then holds 00 05, which is big-endian.
        /// </summary>
        ushort ToBigEndian(ushort value)
        {
            return (ushort)(((value & 0xFF) << 8) | ((value >> 8) & 0xFF));
        }

        /// <summary>
        /// Reverses all four bytes: 0x00040000 (256KB) becomes 0x00000400, which is written as 00
        /// 04 00 00.
        /// </summary>
        uint ToBigEndian(uint value)
        {
            return ((value & 0x000000FF) << 24) |
                    ((value & 0x0000FF00) <<  8) |
                    ((value & 0x00FF0000) >>  8) |
                    ((value & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Reverses all eight bytes in the same way.
        /// </summary>
        ulong ToBigEndian(ulong value)
        {
            return (((value) & 0x00000000000000FF) << 56) |
                   (((value) & 0x000000000000FF00) << 40) |
                   (((value) & 0x0000000000FF0000) << 24) |
                   (((value) & 0x00000000FF000000) << 8) |
                   (((value) & 0x000000FF00000000) >> 8) |
                   (((value) & 0x0000FF0000000000) >> 24) |
                   (((value) & 0x00FF000000000000) >> 40) |
                   (((value) & 0xFF00000000000000) >> 56);
        }
    }

    /// <summary>
    /// Status codes returned by the backup methods: zero means success, and each failure is a
    /// distinct negative value.
    /// </summary>
    class ErrorCode
    {
        public const int SUCCESS = 0;
        public const int DIRECTORY_NOT_FOUND = -1;
        public const int FILE_NOT_FOUND = -2;
        public const int EXTRACT_ERROR = -3;
        public const int PARTITION_NOT_FOUND = -4;
        public const int FILE_SIZE_ZERO = -5;
        public const int INVALID_FILE_SIZE = -6;
        public const int NOT_SEL_FILE = -7;
        public const int INVALID_VARIABLE_FORMAT = -8;
    }

    /// <summary>
    /// Model numbers compared against SELFileInfo.Model. CreateBackupFileName and CreateBackupFile
    /// give E_MODEL its own layout and treat every other value, B_MODEL included, alike.
    /// </summary>
    class ModelInfo
    {
        public const int UNDEFINED_MODEL = -1;
        public const int E_MODEL = 0;
        public const int B_MODEL = 1;
    }
}
