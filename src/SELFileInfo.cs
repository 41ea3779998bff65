/*
 * Unpacks a SEL archive into a new randomly named folder under the temp path, finds the BIOS
 * folder for the model, and fills the properties from BiosInfo.txt and the NVRAM path. For E_MODEL
 * the files are under MMB/Partition<PartitionId> and MMB/BackupNvram.bin must also exist; for any
 * other model they are under iRMC. OpenSEL reports failures as ErrorCode values, and the extracted
 * folder can exist even after an error return. CloseSEL removes that folder, so callers pair every
 * OpenSEL with CloseSEL, as the tests do.
 */
using System.IO;
using System.IO.Compression;

namespace BackupBiosConfigurationTool
{
    /// <summary>
    /// Unpacks a SEL file (a ZIP archive) into a folder under the temp path and reads the BIOS
    /// version, variant and NVRAM paths of one model out of it. CloseSEL deletes that folder.
    /// </summary>
    internal class SELFileInfo
    {
        public int Model { get; set; }
        /// <summary>
        /// Appended in decimal to the folder prefix, so 2 gives "Partition2"; the 0xFFFF default
        /// would look for "Partition65535" if used with E_MODEL.
        /// </summary>
        public ushort PartitionId { get; set; }
        /// <summary>
        /// Set only when BiosInfo.txt has the matching key; otherwise it keeps its earlier value.
        /// </summary>
        public string PartitionName { get; set; }
        public byte MajorBiosVersion { get; set; }
        public byte MinorBiosVersion { get; set; }
        public string VariantString { get; set; }
        /// <summary>
        /// Points into the extracted folder, so the file is gone after CloseSEL.
        /// </summary>
        public string NvramFilePath { get; set; }
        /// <summary>
        /// Assigned only on the E_MODEL path.
        /// </summary>
        public string MmbBackupNvramFilePath { get; set; }

        private string MMB_DIRECTORY_NAME = "MMB";
        private string IRMC_DIRECTORY_NAME = "iRMC";
        private string PARTITION_DIRECTORY_PREFIX = "Partition";
        private string BIOS_INFO_FILE_NAME = "BiosInfo.txt";
        private string NVRAM_FILE_NAME = "Nvram.bin";
        private string MMB_BACKUP_NVRAM_FILE_NAME = "BackupNvram.bin";
        /// <summary>
        /// 196608 = 3 × 65536, the NVRAM ceiling for E_MODEL.
        /// </summary>
        private long SIZE_192KB = 196608;
        /// <summary>
        /// 131072 = 2 × 65536, the NVRAM ceiling for other models.
        /// </summary>
        private long SIZE_128KB = 131072;

        // 展開先フォルダ
        private string extractDirectoryPath;

        // コンストラクタ
        public SELFileInfo(int model, ushort partitionId = 0xFFFF)
        {
            Model = model;
            PartitionId = partitionId;
        }

        // SELファイルを開く
        public int OpenSEL(string selFilePath)
        {
            // Only the three caught exception types become codes; others, such as a
            // FormatException from a bad BiosVersion, propagate to the caller.
            try
            {
                // Checked before extraction, so an empty file yields FILE_SIZE_ZERO rather than
                // EXTRACT_ERROR; a missing file throws FileNotFoundException and yields
                // FILE_NOT_FOUND.
                if (new FileInfo(selFilePath).Length == 0)
                {
                    return ErrorCode.FILE_SIZE_ZERO;
                }

                extractDirectoryPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // An archive that is not a valid ZIP throws InvalidDataException, mapped to
                // EXTRACT_ERROR below.
                ZipFile.ExtractToDirectory(selFilePath, extractDirectoryPath);

                // MMB SEL: MMB/Partition<N>/ holds the BIOS files, MMB/ the MMB's NVRAM backup.
                // iRMC SEL: iRMC/ holds the BIOS files.
                string biosDirectoryPath;
                long maxNvramSize;
                if (Model == ModelInfo.E_MODEL)
                {
                    string mmbDirectoryPath = Path.Combine(extractDirectoryPath, MMB_DIRECTORY_NAME);
                    if (!Directory.Exists(mmbDirectoryPath))
                    {
                        return ErrorCode.NOT_SEL_FILE;
                    }

                    biosDirectoryPath = Path.Combine(mmbDirectoryPath, PARTITION_DIRECTORY_PREFIX + PartitionId);
                    if (!Directory.Exists(biosDirectoryPath))
                    {
                        return ErrorCode.PARTITION_NOT_FOUND;
                    }

                    // The backup NVRAM is only checked for existence here; its size is not
                    // checked.
                    MmbBackupNvramFilePath = Path.Combine(mmbDirectoryPath, MMB_BACKUP_NVRAM_FILE_NAME);
                    if (!File.Exists(MmbBackupNvramFilePath))
                    {
                        return ErrorCode.FILE_NOT_FOUND;
                    }
                    maxNvramSize = SIZE_192KB;
                }
                else
                {
                    biosDirectoryPath = Path.Combine(extractDirectoryPath, IRMC_DIRECTORY_NAME);
                    if (!Directory.Exists(biosDirectoryPath))
                    {
                        return ErrorCode.NOT_SEL_FILE;
                    }
                    maxNvramSize = SIZE_128KB;
                }

                // A missing BiosInfo.txt throws FileNotFoundException, giving FILE_NOT_FOUND
                // before the NVRAM is examined.
                ReadBiosInfoFile(Path.Combine(biosDirectoryPath, BIOS_INFO_FILE_NAME));

                NvramFilePath = Path.Combine(biosDirectoryPath, NVRAM_FILE_NAME);
                // Reading Length also detects a missing Nvram.bin, through the
                // FileNotFoundException handler.
                long nvramFileSize = new FileInfo(NvramFilePath).Length;
                if (nvramFileSize == 0)
                {
                    return ErrorCode.FILE_SIZE_ZERO;
                }

                // A larger NVRAM does not fit in the model's SNTCI block.
                if (nvramFileSize > maxNvramSize)
                {
                    // For example, a 131073-byte iRMC NVRAM exceeds 131072 by one byte and is
                    // rejected.
                    return ErrorCode.INVALID_FILE_SIZE;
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
            catch (InvalidDataException)
            {
                return ErrorCode.EXTRACT_ERROR;
            }

            return ErrorCode.SUCCESS;
        }

        // SELファイルを閉じる
        public void CloseSEL()
        {
            // The null check makes CloseSEL a no-op before any OpenSEL or when called twice.
            if ((extractDirectoryPath != null) && Directory.Exists(extractDirectoryPath))
            {
                Directory.Delete(extractDirectoryPath, true);
            }
            extractDirectoryPath = null;
        }

        /// <summary>
        /// Lines are "key=value": PartitionName=name, BiosVersion=major.minor (1.23 gives 1 and
        /// 23), Variant=two letters. Other lines are ignored.
        /// </summary>
        void ReadBiosInfoFile(string biosInfoFilePath)
        {
            foreach (string line in File.ReadAllLines(biosInfoFilePath))
            {
                // A limit of 2 keeps any further '=' inside the value.
                string[] item = line.Split(new char[] { '=' }, 2);
                // Lines without '=' are skipped.
                if (item.Length != 2)
                {
                    continue;
                }

                string value = item[1].Trim();
                // Keys and values are trimmed, so "BiosVersion = 1.23" matches; keys are
                // case-sensitive, and a repeated key overwrites the earlier value.
                switch (item[0].Trim())
                {
                    case "PartitionName":
                        PartitionName = value;
                        break;
                    case "BiosVersion":
                        // The value needs at least two dot-separated parts, each 0–255, or an
                        // exception leaves OpenSEL.
                        string[] version = value.Split('.');
                        MajorBiosVersion = byte.Parse(version[0]);
                        MinorBiosVersion = byte.Parse(version[1]);
                        break;
                    case "Variant":
                        VariantString = value;
                        break;
                }
            }
        }
    }
}
