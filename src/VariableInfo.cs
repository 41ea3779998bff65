/*
 * Parses a variable store image. It skips a 72-byte firmware volume header and reads the store
 * size from the 28-byte store header. It then walks variable records until it reaches that size or
 * finds a header without the start marker. Records that pass the state, GUID and name filters are
 * repacked into SntciVariableData, each with its own CRC, and the output is finally padded to a
 * multiple of 16 bytes. VariableCount, SntciVariableDataSize and SntciDataCrc32Sum describe that
 * output; they are meaningful only after ReadNvramFile succeeds, and only the constructor zeroes
 * them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace BackupBiosConfigurationTool
{
    internal class VariableInfo
    {
        /// <summary>
        /// Counts the records copied into SntciVariableData, not every variable found in the store.
        /// </summary>
        public ushort VariableCount { get; set; }
        /// <summary>
        /// Stays null until ReadNvramFile passes its size check. Its length is the store size, but
        /// only the first SntciVariableDataSize bytes hold output.
        /// </summary>
        public byte[] SntciVariableData { get; set; }
        public uint SntciVariableDataSize { get; set; }
        /// <summary>
        /// Holds the sum of the CRC32 values of all copied records, added as uint.
        /// </summary>
        public uint SntciDataCrc32Sum { get; set; }

        /// <summary>
        /// These are sizes and byte offsets in the image. The header fields used are the start id
        /// at 0, state at 2, attributes at 4, name size at 36, data size at 40 and GUID at 44.
        /// Every multi-byte field is read little-endian.
        /// </summary>
        private int FIRMWARE_VOLUME_HEADER_SIZE = 72;
        private int VARIABLE_STORE_HEADER_SIZE = 28;
        private int VARIABLE_STORE_HEADER_OFFSET_SIZE = 16;
        private int VARIABLE_HEADER_SIZE = 60;
        private int VARIABLE_HEADER_OFFSET_START_ID = 0;
        private int VARIABLE_HEADER_OFFSET_STATE = 2;
        private int VARIABLE_HEADER_OFFSET_ATTRIBUTES = 4;
        private int VARIABLE_HEADER_OFFSET_NAME_SIZE = 36;
        private int VARIABLE_HEADER_OFFSET_DATA_SIZE = 40;
        private int VARIABLE_HEADER_OFFSET_GUID = 44;
        /// <summary>
        /// On disk this is the byte 0xAA followed by 0x55 at the start of each header. Any other
        /// value ends the walk.
        /// </summary>
        private ushort VARIABLE_STARTID = 0x55AA;
        /// <summary>
        /// A record can be copied only if its state byte equals one of these two values.
        /// </summary>
        private byte VARIABLE_STATE_ADDED = 0x3F;
        private byte VARIABLE_STATE_DELETING = 0x3E;
        /// <summary>
        /// A record with this vendor GUID is never copied, whatever its name.
        /// </summary>
        private byte[] NON_SNTCI_VARIABLE_GUID = { 0x51, 0x57, 0xA5, 0x51, 0xFB, 0x66, 0xD8, 0x45, 0x79, 0xB4, 0x71, 0x97, 0x09, 0x8A, 0x08, 0x3F };
        /// <summary>
        /// Pairs a GUID with a name. A record is excluded only when both its GUID and its name
        /// match the same entry.
        /// </summary>
        struct BlackList 
        {
            public byte[] guid;
            public string name;
        };

        // コンストラクタ
        public VariableInfo()
        {
            VariableCount = 0;
            SntciVariableDataSize = 0;
            SntciDataCrc32Sum = 0;
        }

        // nvramファイルを読み込む
        public int ReadNvramFile(string nvramFilePath)
        {
            // Used only for the file length in the size check below. Constructing a FileInfo does
            // not open the file.
            FileInfo fileInfo = new FileInfo(nvramFilePath);

            FileStream fs = null;
            try
            {
                // A missing directory or file surfaces here as one of the two exceptions caught
                // below. Other I/O exceptions are not caught and reach the caller.
                fs = new FileStream(nvramFilePath, System.IO.FileMode.Open, FileAccess.Read);

                using (BinaryReader binaryReader = new BinaryReader(fs))
                {
                    byte[] firmwareVolumeHeader = new byte[FIRMWARE_VOLUME_HEADER_SIZE];
                    // The firmware volume header is read only to move past it. Its contents are
                    // never checked.
                    binaryReader.Read(firmwareVolumeHeader, 0, FIRMWARE_VOLUME_HEADER_SIZE);

                    byte[] variableStoreHeader = new byte[VARIABLE_STORE_HEADER_SIZE];
                    binaryReader.Read(variableStoreHeader, 0, VARIABLE_STORE_HEADER_SIZE);

                    // Assembles a little-endian 32-bit value from offset 16 of the store header.
                    // For example, the bytes 00 40 00 00 give 0x4000 (16384).
                    uint variableStoreSize = (uint)((variableStoreHeader[VARIABLE_STORE_HEADER_OFFSET_SIZE])
                                                    + (variableStoreHeader[VARIABLE_STORE_HEADER_OFFSET_SIZE + 1] << 8)
                                                    + (variableStoreHeader[VARIABLE_STORE_HEADER_OFFSET_SIZE + 2] << 16)
                                                    + (variableStoreHeader[VARIABLE_STORE_HEADER_OFFSET_SIZE + 3] << 24));

                    // The size must be smaller than the bytes left after both headers, otherwise
                    // INVALID_VARIABLE_FORMAT is returned and nothing is parsed.
                    if (variableStoreSize >= (fileInfo.Length - (FIRMWARE_VOLUME_HEADER_SIZE + VARIABLE_STORE_HEADER_SIZE)))
                    {
                        return ErrorCode.INVALID_VARIABLE_FORMAT;
                    }

                    // At this point the reader sits just past the store header, so the walk begins
                    // at the first variable header.
                    CreateSntciVariableData(binaryReader, variableStoreSize);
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
                // This finally block runs on every exit, including the early return and the caught
                // exceptions, so the stream is always closed.
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return ErrorCode.SUCCESS;
        }

        // Sntci variable dataを作成する
        void CreateSntciVariableData(BinaryReader reader, uint variableStoreSize)
        {
            // The output buffer is sized to the store size, and repacked records are written into
            // it from offset 0.
            SntciVariableData = new byte[variableStoreSize];

            List<BlackList> blackList = CreateBlackList();

            // Starts at 28 rather than 0 because readLength is compared with variableStoreSize and
            // already counts the store header that has been read.
            uint readLength = (uint)VARIABLE_STORE_HEADER_SIZE;
            uint sntciVariableDataOffset = 0;

            // The loop ends when readLength reaches the store size. It also ends early at the
            // first header without the start marker.
            while (readLength < variableStoreSize)
            {
                byte[] variableHeaderBuffer = new byte[VARIABLE_HEADER_SIZE];
                readLength += (uint)reader.Read(variableHeaderBuffer, 0, VARIABLE_HEADER_SIZE);

                if (((ushort)((variableHeaderBuffer[VARIABLE_HEADER_OFFSET_START_ID]) + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_START_ID+1] << 8))) != VARIABLE_STARTID)
                {
                    break;
                }

                byte state = variableHeaderBuffer[VARIABLE_HEADER_OFFSET_STATE];
                // Name and data sizes are little-endian 32-bit values, read from offsets 36 and 40
                // of the header.
                uint nameSize = (uint)((variableHeaderBuffer[VARIABLE_HEADER_OFFSET_NAME_SIZE])
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_NAME_SIZE + 1] << 8)
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_NAME_SIZE + 2] << 16)
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_NAME_SIZE + 3] << 24));
                uint dataSize = (uint)((variableHeaderBuffer[VARIABLE_HEADER_OFFSET_DATA_SIZE])
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_DATA_SIZE + 1] << 8)
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_DATA_SIZE + 2] << 16)
                                        + (variableHeaderBuffer[VARIABLE_HEADER_OFFSET_DATA_SIZE + 3] << 24));

                byte[] guid = new byte[16];
                Array.ConstrainedCopy(variableHeaderBuffer, VARIABLE_HEADER_OFFSET_GUID, guid, 0, 16);

                byte[] nameBuffer = new byte[nameSize];
                // readLength grows by the count that Read actually returned. A short read near the
                // end of the file therefore advances it only by the bytes obtained.
                readLength += (uint)reader.Read(nameBuffer, 0, (int)nameSize);

                byte[] dataBuffer = new byte[dataSize];
                readLength += (uint)reader.Read(dataBuffer, 0, (int)dataSize);

                // aligndat 4
                if ((readLength & 0x03) != 0)
                {
                    uint alignLength = (4 - (readLength & 0x03));
                    for (int i = 0; i < alignLength; i++)
                    {
                        reader.ReadByte();
                    }
                    readLength += alignLength;
                }

                // Sntci variable dataとして扱うかをチェック
                if (!IsBackupVariable(state, nameBuffer, guid, blackList))
                {
                   // A skipped record has already been fully read and aligned, so the next header
                   // is still read from the right position.
                   continue;
                }

                // The output offset advances by the record length that SetSntciVariableData
                // returns. VariableCount counts copied records only.
                sntciVariableDataOffset += SetSntciVariableData(sntciVariableDataOffset, variableHeaderBuffer, nameSize, nameBuffer, dataSize, dataBuffer);
                VariableCount++;
            }

            // aligndat 16
            uint sntciVariableDataAlignLength = 16 - (sntciVariableDataOffset & 0x0F);
            if (sntciVariableDataAlignLength != 16)
            {
                for (uint i = 0; i < sntciVariableDataAlignLength; i++)
                {
                    SntciVariableData[sntciVariableDataOffset++] = 0x00;
                }
            }

            // The reported size includes the trailing padding.
            SntciVariableDataSize = sntciVariableDataOffset;
        }

        // Sntci variable dataとして出力しないデータをリストアップ
        List<BlackList> CreateBlackList()
        {
            // The list is rebuilt on every call. Name matching is exact and case-sensitive, which
            // is why "Mtc" and "MTC" are listed separately. Several names also appear under two
            // different GUIDs.
            List<BlackList> blackList = new List<BlackList>();

            // Mtc
            AddToBlackList(blackList, "Mtc", new byte[] { 0x11, 0x40, 0x70, 0xeb, 0x02, 0x14, 0xd3, 0x11, 0x8e, 0x77, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "MTC", new byte[] { 0x11, 0x40, 0x70, 0xeb, 0x02, 0x14, 0xd3, 0x11, 0x8e, 0x77, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });

            // MonotonicCounter
            AddToBlackList(blackList, "MonotonicCounter", new byte[] { 0x61, 0xdf, 0xe4, 0x8b, 0xca, 0x93, 0xd2, 0x11, 0xaa, 0x0d, 0x00, 0xe0, 0x98, 0x03, 0x2b, 0x8c });
            AddToBlackList(blackList, "MonotonicCounter", new byte[] { 0x81, 0x88, 0x36, 0x01, 0xad, 0xc4, 0x1d, 0x4b, 0xb6, 0x31, 0xd5, 0x7a, 0x8e, 0xc8, 0xdb, 0x6b });

            // PostProblem
            AddToBlackList(blackList, "FJ_POST_PROBLEM", new byte[] { 0xe2, 0x5e, 0x9e, 0xd8, 0x80, 0xa4, 0x01, 0x4e, 0xae, 0x48, 0xaf, 0x2e, 0x1e, 0x72, 0xf0, 0xcb });

            // MrcNvramData
            AddToBlackList(blackList, "MrcNvramData", new byte[] { 0x86, 0xa6, 0x98, 0x43, 0xa6, 0x20, 0x5b, 0x4a, 0x9c, 0xc3, 0x91, 0x48, 0x64, 0x76, 0x15, 0xd9 });

            // PostSystemStaus
            AddToBlackList(blackList, "fjCpuHandleDB", new byte[] { 0x54, 0x7f, 0x8a, 0x07, 0x72, 0xd4, 0x74, 0x4f, 0x97, 0x69, 0x66, 0x83, 0xe2, 0x5c, 0xd8, 0x0c });
            AddToBlackList(blackList, "fjCpuMismatch", new byte[] { 0xfd, 0x14, 0x09, 0xa0, 0x0a, 0xc7, 0x45, 0x42, 0xbe, 0x86, 0xff, 0x20, 0x2c, 0xd6, 0x55, 0xb1 });
            AddToBlackList(blackList, "fjMemorySizeCheckVar", new byte[] { 0xde, 0x9f, 0x0e, 0x4c, 0xa5, 0x23, 0x14, 0x42, 0x9e, 0xec, 0xaa, 0x56, 0x09, 0xa5, 0x9c, 0x69 });
            AddToBlackList(blackList, "fjWakeCause", new byte[] { 0xc3, 0xaf, 0x6e, 0xd3, 0x17, 0xa9, 0xae, 0x4c, 0x94, 0x17, 0x44, 0x80, 0x72, 0xf2, 0xf9, 0x3c });

            // PostBootOptions
            AddToBlackList(blackList, "RetryCounterMmioIo", new byte[] { 0xf0, 0x8f, 0x94, 0xa1, 0x5d, 0x8c, 0xe0, 0x11, 0x83, 0xf2, 0x08, 0x00, 0x20, 0x0c, 0x9a, 0x66 });
            AddToBlackList(blackList, "CpuS3Resume", new byte[] { 0x95, 0x8b, 0xb9, 0x30, 0xa3, 0xdf, 0x01, 0x45, 0xa3, 0xce, 0xe3, 0x8c, 0x18, 0x63, 0x84, 0xa0 });

            // UEFI Shell
            AddToBlackList(blackList, "copy", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "del", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "dir", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "md", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "rd", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });
            AddToBlackList(blackList, "cr", new byte[] { 0x27, 0xb2, 0xc7, 0x47, 0x2a, 0xc4, 0xd2, 0x11, 0x8e, 0x57, 0x00, 0xa0, 0xc9, 0x69, 0x72, 0x3b });

            AddToBlackList(blackList, "copy", new byte[] { 0xd6, 0xd9, 0x53, 0x00, 0x59, 0x26, 0x99, 0x45, 0xa2, 0x6b, 0xef, 0x45, 0x36, 0xe6, 0x31, 0xa9 });
            AddToBlackList(blackList, "del", new byte[] { 0xd6, 0xd9, 0x53, 0x00, 0x59, 0x26, 0x99, 0x45, 0xa2, 0x6b, 0xef, 0x45, 0x36, 0xe6, 0x31, 0xa9 });
            AddToBlackList(blackList, "dir", new byte[] { 0xd6, 0xd9, 0x53, 0x00, 0x59, 0x26, 0x99, 0x45, 0xa2, 0x6b, 0xef, 0x45, 0x36, 0xe6, 0x31, 0xa9 });
            AddToBlackList(blackList, "md", new byte[] { 0xd6, 0xd9, 0x53, 0x00, 0x59, 0x26, 0x99, 0x45, 0xa2, 0x6b, 0xef, 0x45, 0x36, 0xe6, 0x31, 0xa9 });

            // PchInit
            AddToBlackList(blackList, "PchInit", new byte[] { 0x0a, 0xf7, 0xc2, 0xe6, 0x04, 0xb6, 0x77, 0x48, 0x85, 0xba, 0xde, 0xec, 0x89, 0xe1, 0x17, 0xeb });

            // MemoryOverwriteRequest
            AddToBlackList(blackList, "MemoryOverwriteRequestControl", new byte[] { 0xbe, 0x39, 0x09, 0xe2, 0xd4, 0x32, 0xbe, 0x41, 0xa1, 0x50, 0x89, 0x7f, 0x85, 0xd4, 0x98, 0x29 });
            AddToBlackList(blackList, "MemoryOverwriteRequestControlLock", new byte[] { 0xcf, 0x3c, 0x98, 0xbb, 0x1d, 0x15, 0xe1, 0x40, 0xa0, 0x7b, 0x4a, 0x17, 0xbe, 0x16, 0x82, 0x92 });
          
            return blackList;
        }

        void AddToBlackList(List<BlackList> blackList, string name, byte[] guid)
        {
            // Copies the first 16 bytes of guid into a new array, so an entry never shares the
            // caller's array.
            BlackList b;
            b.name = name;
            b.guid = new byte[16];
            System.Array.Copy(guid, b.guid, 16);

            blackList.Add(b);
        }

        // Sntci variable dataとして扱うかをチェックする
        bool IsBackupVariable(byte state, byte[] nameBuffer, byte[] guid, List<BlackList> blackList)
        {
            // Any state byte other than the two accepted values rejects the record before its GUID
            // or name is examined.
            if ((state != VARIABLE_STATE_ADDED) && (state != VARIABLE_STATE_DELETING))
            {
                return false;
            }

            if(guid.SequenceEqual(NON_SNTCI_VARIABLE_GUID))
            {
                return false;
            }

            // Names are decoded as UTF-16LE. Trailing NUL characters are trimmed so that a
            // terminated name compares equal to a list entry such as "Mtc".
            string name = System.Text.Encoding.Unicode.GetString(nameBuffer);
            name = name.TrimEnd('\0');

            // A linear scan over the list. A matching GUID with a different name, or a matching
            // name under a different GUID, does not exclude the record.
            foreach (var b in blackList)
            {
                if ((guid.SequenceEqual(b.guid)) && (name == b.name))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one record at offset and returns its length, 28 + nameSize + dataSize; a 10-byte
        /// name with 3 bytes of data gives 41. The layout is a 4-byte CRC, 16-byte GUID, 4-byte
        /// attributes, 2-byte name size, 2-byte data size, then the name and the data.
        /// </summary>
        uint SetSntciVariableData(uint offset, byte[] variableHeaderBuffer, uint nameSize, byte[] nameBuffer, uint dataSize, byte[] dataBuffer)
        {
            uint sntciVariableDataOffset = offset;

            // Crc32 area (set below)
            SntciVariableData[sntciVariableDataOffset++] = 0x00;
            SntciVariableData[sntciVariableDataOffset++] = 0x00;
            SntciVariableData[sntciVariableDataOffset++] = 0x00;
            SntciVariableData[sntciVariableDataOffset++] = 0x00;

            // VendorGuid
            Array.ConstrainedCopy(variableHeaderBuffer, VARIABLE_HEADER_OFFSET_GUID, SntciVariableData, (int)sntciVariableDataOffset, 16);
            sntciVariableDataOffset += 16;

            // Attributes
            Array.ConstrainedCopy(variableHeaderBuffer, VARIABLE_HEADER_OFFSET_ATTRIBUTES, SntciVariableData, (int)sntciVariableDataOffset, 4);
            sntciVariableDataOffset += 4;

            // Name size
            Array.ConstrainedCopy(variableHeaderBuffer, VARIABLE_HEADER_OFFSET_NAME_SIZE, SntciVariableData, (int)sntciVariableDataOffset, 2);
            // Only the low two bytes of each 32-bit size field are copied, still in little-endian
            // order.
            sntciVariableDataOffset += 2;

            // Data size
            Array.ConstrainedCopy(variableHeaderBuffer, VARIABLE_HEADER_OFFSET_DATA_SIZE, SntciVariableData, (int)sntciVariableDataOffset, 2);
            sntciVariableDataOffset += 2;

            // Name data
            Array.ConstrainedCopy(nameBuffer, 0, SntciVariableData, (int)sntciVariableDataOffset, (int)nameSize);
            sntciVariableDataOffset += nameSize;

            // Data
            Array.ConstrainedCopy(dataBuffer, 0, SntciVariableData, (int)sntciVariableDataOffset, (int)dataSize);
            sntciVariableDataOffset += dataSize;

            CRC32 crc32 = new CRC32();
            // The CRC covers the 24 header bytes after the CRC slot, plus the name and the data,
            // which is the whole record except the CRC itself. The slot was zeroed earlier only to
            // reserve its space.
            byte[] crc32Sum = crc32.ComputeHash(SntciVariableData, (int)offset + 4, 24 + (int)nameSize + (int)dataSize);
            // The four returned bytes are read as a little-endian value for the running sum, and
            // are stored in the record in the same byte order.
            uint sntciVariableDataCrc32Sum = (uint)(crc32Sum[0] | (crc32Sum[1] << 8) | (crc32Sum[2] << 16) | (crc32Sum[3] << 24));

            // Crc32
            SntciVariableData[offset] = crc32Sum[0];
            SntciVariableData[offset + 1] = crc32Sum[1];
            SntciVariableData[offset + 2] = crc32Sum[2];
            SntciVariableData[offset + 3] = crc32Sum[3];
            // The sum accumulates across every record this instance copies.
            SntciDataCrc32Sum += sntciVariableDataCrc32Sum;

            return sntciVariableDataOffset - offset;
        }
    }
}
