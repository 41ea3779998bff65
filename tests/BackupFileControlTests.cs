/*
 * Builds SEL archives for both layouts, runs a full backup job through SELFileInfo and
 * BackupFileControl, and checks the backup file's bytes at fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BackupBiosConfigurationTool.Tests
{
    // Each job as FormMainView joins it: OpenSEL, CreateBackupFileName, CreateBackupFile, CloseSEL.
    public class BackupFileControlTests : TestData
    {
        [Fact]
        public void EModelBackupFromMmbSel()
        {
            // 256 KiB of varying bytes, so a copied slice can be matched to its source offset.
            byte[] mmbBackupNvram = Enumerable.Range(0, 262144).Select(i => (byte)(i * 7 + i / 256)).ToArray();
            string selFilePath = Sel(new Dictionary<string, byte[]>
            {
                { "MMB/BackupNvram.bin", mmbBackupNvram },
                { "MMB/Partition2/BiosInfo.txt", Encoding.ASCII.GetBytes("PartitionName=Part2\r\nBiosVersion=1.23\r\nVariant=AB\r\n") },
                { "MMB/Partition2/Nvram.bin", Nvram(Variable("Lang", 0x3F, OtherGuid, 1, 2, 3, 4), Variable("Setup", 0x3E, OtherGuid, 5, 6)) },
            }, DateTime.Now);

            // Model 0 with partition 2 selects MMB/Partition2, as the archive layout requires.
            SELFileInfo selFileInfo = new SELFileInfo(0, 2);
            Assert.Equal(ErrorCode.SUCCESS, selFileInfo.OpenSEL(selFilePath));
            BackupFileControl backupFileControl = new BackupFileControl(selFileInfo.Model);
            string backupFileName = backupFileControl.CreateBackupFileName(selFileInfo);
            // The name combines the partition folder, today's date and the version digits, with
            // "1.23" becoming "123".
            Assert.Equal("Partition2_" + DateTime.Now.ToString("yyyyMMdd") + "_123.dat", backupFileName);
            string backupFilePath = Path.Combine(Folder, backupFileName);
            Assert.Equal(ErrorCode.SUCCESS, backupFileControl.CreateBackupFile(selFileInfo, backupFilePath));
            selFileInfo.CloseSEL();
            Assert.False(File.Exists(selFileInfo.NvramFilePath));

            byte[] backup = File.ReadAllBytes(backupFilePath);
            Assert.Equal(new byte[] { 0x00, 0x05, 0x00, 0x02 }, backup.Take(4));
            uint saveTime = (uint)((backup[4] << 24) | (backup[5] << 16) | (backup[6] << 8) | backup[7]);
            Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - saveTime, 0, 60);
            // Two length-prefixed strings: 4 then "1.23", 5 then "Part2", 11 bytes from offset 8.
            Assert.Equal("\u0004" + "1.23" + "\u0005" + "Part2", Encoding.ASCII.GetString(backup, 8, 11));
            Assert.Equal(new byte[] { 0x00, 0x04, 0x00, 0x00 }, backup.Skip(19).Take(4));
            // The block starts after 4 + 4 + 11 + 4 header bytes.
            int sntci = 23;
            Assert.Equal(3, backup[sntci]);
            // Expects 2, matching the two variables in the partition's NVRAM image.
            Assert.Equal(2, BitConverter.ToUInt16(backup, sntci + 28));
            // The last 64 KiB of the MMB backup NVRAM appears at the same offset inside the block.
            Assert.Equal(mmbBackupNvram.Skip(196608), backup.Skip(sntci + 196608).Take(65536));
            Assert.Equal("BIOSConfig", Encoding.ASCII.GetString(backup, sntci + 262144, 10));
            // Block of 262144 bytes plus a 128-byte trailer.
            Assert.Equal(sntci + 262144 + 128, backup.Length);
            // The byte sum of the whole file must be 0 modulo 256.
            Assert.Equal(0, backup.Sum(b => b) % 256);
        }

        [Fact]
        public void BModelBackupFromIrmcSel()
        {
            // Even seconds, because ZIP entry times have two-second resolution; 10 survives
            // exactly.
            DateTime nvramTime = new DateTime(2024, 5, 6, 7, 8, 10);
            string selFilePath = Sel(new Dictionary<string, byte[]>
            {
                { "iRMC/BiosInfo.txt", Encoding.ASCII.GetBytes("BiosVersion=2.5\nVariant=XY\n") },
                { "iRMC/Nvram.bin", Nvram(Variable("Boot", 0x3F, OtherGuid, 9, 8, 7), Variable("Mtc", 0x3F, MtcGuid, 1)) },
            }, nvramTime);

            // Model 1 takes the iRMC layout and needs no partition.
            SELFileInfo selFileInfo = new SELFileInfo(1);
            Assert.Equal(ErrorCode.SUCCESS, selFileInfo.OpenSEL(selFilePath));
            BackupFileControl backupFileControl = new BackupFileControl(selFileInfo.Model);
            string backupFilePath = Path.Combine(Folder, backupFileControl.CreateBackupFileName(selFileInfo));
            Assert.Equal(ErrorCode.SUCCESS, backupFileControl.CreateBackupFile(selFileInfo, backupFilePath));
            selFileInfo.CloseSEL();

            byte[] backup = File.ReadAllBytes(backupFilePath);
            Assert.Equal(131072, backup.Length);
            Assert.Equal(0, backup.Take(16).Sum(b => b) % 256);
            // 0xE8, 0x07 is 2024 little-endian, followed by month, day, hour, minute and second
            // from the entry time, after version bytes 2 and 5.
            Assert.Equal(new byte[] { 3, 0x58, 0x38, 2, 5, 0xE8, 0x07, 5, 6, 7, 8, 10, 2, 1, 0 }, backup.Take(15));
            // NVRAM descriptor: type 1, aux 1, start 3, one variable, 48 bytes (3 units).
            Assert.Equal(new byte[] { 1, 1, 3, 0, 1, 0, 3, 0 }, backup.Skip(24).Take(8));
            // Only "Boot" is stored; the "Mtc" variable with MtcGuid is left out.
            var records = Records(backup, 0x30, 1);
            Assert.Equal("Boot", records[0].name);
            Assert.Equal(records[0].storedCrc, BitConverter.ToUInt32(backup, 16));
            // The variant "XY" is stored reversed and null-terminated.
            Assert.Equal(new byte[] { (byte)'Y', (byte)'X', 0 }, backup.Skip(0x60).Take(3));
            // All remaining bytes of the 128 KiB file are 0xFF.
            Assert.All(backup.Skip(0x70), b => Assert.Equal(0xFF, b));
        }
    }
}
