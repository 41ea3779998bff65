/*
 * Feeds built NVRAM images to VariableInfo.ReadNvramFile and checks which variables are packed,
 * each record's CRC, the size alignment and the CRC sum, as well as rejection of an enlarged store
 * size.
 */
using System;
using System.Linq;
using Xunit;

namespace BackupBiosConfigurationTool.Tests
{
    public class VariableInfoTests : TestData
    {
        [Fact]
        public void KeepsAddedAndDeletingVariablesThatAreNotExcluded()
        {
            // States 0x3F and 0x3E should be kept and 0x3C dropped; "Mtc" counts as excluded only
            // with MtcGuid, and any name counts as excluded with ExcludedGuid.
            string nvramFilePath = WriteFile("Nvram.bin", Nvram(
                Variable("Lang", 0x3F, OtherGuid, 1, 2),
                Variable("Setup", 0x3E, OtherGuid, 3),
                Variable("Old", 0x3C, OtherGuid, 4),
                Variable("Mtc", 0x3F, MtcGuid, 5),
                Variable("Mtc", 0x3F, OtherGuid, 6),
                Variable("Any", 0x3F, ExcludedGuid, 7)));

            VariableInfo variableInfo = new VariableInfo();
            Assert.Equal(ErrorCode.SUCCESS, variableInfo.ReadNvramFile(nvramFilePath));

            // Three of the six variables remain, in image order.
            Assert.Equal(3, variableInfo.VariableCount);
            var records = Records(variableInfo.SntciVariableData, 0, 3);
            Assert.Equal(new[] { "Lang", "Setup", "Mtc" }, records.Select(r => r.name));
            // The packed data is padded to a multiple of 16 bytes.
            Assert.Equal(0u, variableInfo.SntciVariableDataSize % 16);
            // Each record's CRC-32, stored least-significant byte first, and their sum.
            Assert.All(records, r => Assert.Equal(r.computedCrc, r.storedCrc));
            // The sum is summed as long and then cast, so it wraps to 32 bits.
            Assert.Equal((uint)records.Sum(r => (long)r.storedCrc), variableInfo.SntciDataCrc32Sum);
        }

        [Fact]
        public void RejectsAStoreSizeLargerThanTheFile()
        {
            byte[] nvram = Nvram(Variable("Lang", 0x3F, OtherGuid, 1));
            // For a store of S bytes the image is S + 200, so this writes S + 100, 100 more than
            // the real store.
            BitConverter.GetBytes(nvram.Length - 100).CopyTo(nvram, 72 + 16);

            Assert.Equal(ErrorCode.INVALID_VARIABLE_FORMAT, new VariableInfo().ReadNvramFile(WriteFile("Nvram.bin", nvram)));
        }
    }
}
