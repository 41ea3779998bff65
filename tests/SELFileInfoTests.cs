/*
 * Checks each ErrorCode that OpenSEL returns for a wrong layout, a missing partition, a non-ZIP
 * file, an empty file and an oversized NVRAM.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace BackupBiosConfigurationTool.Tests
{
    public class SELFileInfoTests : TestData
    {
        [Fact]
        public void OpenSELReturnsTheCodeThatFormMainViewShows()
        {
            byte[] biosInfo = Encoding.ASCII.GetBytes("BiosVersion=1.0\nVariant=AB\n");
            byte[] nvram = Nvram(Variable("Lang", 0x3F, OtherGuid, 1));
            // The MMB archive contains only Partition0, so a request for partition 1 fails.
            string mmbSel = Sel(new Dictionary<string, byte[]>
            {
                { "MMB/BackupNvram.bin", new byte[262144] },
                { "MMB/Partition0/BiosInfo.txt", biosInfo },
                { "MMB/Partition0/Nvram.bin", nvram },
            }, DateTime.Now);
            string irmcSel = Sel(new Dictionary<string, byte[]>
            {
                { "iRMC/BiosInfo.txt", biosInfo },
                { "iRMC/Nvram.bin", new byte[131073] },
            }, DateTime.Now);

            // A non-E model looks for iRMC/, which the MMB archive lacks.
            Assert.Equal(ErrorCode.NOT_SEL_FILE, Open(new SELFileInfo(1), mmbSel));
            Assert.Equal(ErrorCode.NOT_SEL_FILE, Open(new SELFileInfo(0, 0), irmcSel));
            Assert.Equal(ErrorCode.PARTITION_NOT_FOUND, Open(new SELFileInfo(0, 1), mmbSel));
            // Plain text fails extraction, yielding EXTRACT_ERROR.
            Assert.Equal(ErrorCode.EXTRACT_ERROR, Open(new SELFileInfo(1), WriteFile("text.sel", Encoding.ASCII.GetBytes("not a zip archive"))));
            Assert.Equal(ErrorCode.FILE_SIZE_ZERO, Open(new SELFileInfo(1), WriteFile("empty.sel", new byte[0])));
            Assert.Equal(ErrorCode.INVALID_FILE_SIZE, Open(new SELFileInfo(1), irmcSel));
        }

        /// <summary>
        /// Always closes after opening, so a failed open still removes its extracted folder.
        /// </summary>
        static int Open(SELFileInfo selFileInfo, string selFilePath)
        {
            int result = selFileInfo.OpenSEL(selFilePath);
            selFileInfo.CloseSEL();
            return result;
        }
    }
}
