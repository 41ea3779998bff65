namespace BackupBiosConfigurationTool
{
    /// <summary>
    /// Standard CRC-32 as a HashAlgorithm; ComputeHash returns the value least-significant byte
    /// first, as VariableInfo.SetSntciVariableData reads it.
    /// </summary>
    class CRC32 : Force.Crc32.Crc32Algorithm
    {
        public CRC32() : base(false)
        {
        }
    }
}
