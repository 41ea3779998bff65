/*
 * Drives the main window. Each tab collects a SEL file path, either from a dialog or by drag and
 * drop, and the E-model tab also collects a partition. A Backup click builds a SELFileInfo for
 * that model and passes it to CreateBackupFile. CreateBackupFile checks the input, opens the SEL
 * file, asks for a save path using the name BackupFileControl suggests, writes the backup, and
 * calls CloseSEL on every exit once the file has been opened. Each user step appends a timestamped
 * line to the log box through AddLog.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BackupBiosConfigurationTool.Properties;

namespace BackupBiosConfigurationTool
{
    // メインビューのクラス
    public partial class FormMainView : Form
    {
        public FormMainView()
        {
            InitializeComponent();
        }

        #region メインビューload時の処理

        private void FormMainView_Load(object sender, System.EventArgs e)
        {
            // タイトル表記設定
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            this.Text = "PRIMEQUEST Backup BIOS Configuration Tool version " + version.Major + "." + version.Minor;
        }

        #endregion

        #region メインビューボタン押下時の処理
        /// <summary>
        /// Only an OK result replaces the path. Cancelling leaves the text box as it was and writes
        /// nothing to the log.
        /// </summary>
        private void buttonSelSelectE_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select a SEL file";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            textBoxSelFilePathE.Text = openFileDialog.FileName;

            AddLog("Selected SEL file");
        }

        /// <summary>
        /// Follows the same flow as the E-model selector, but fills the path box on the B-model
        /// tab.
        /// </summary>
        private void buttonSelSelectB_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select a SEL file";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            textBoxSelFilePathB.Text = openFileDialog.FileName;

            AddLog("Selected SEL file");
        }

        /// <summary>
        /// Only drags that carry a file list get the Copy effect. Any other data keeps the default
        /// effect, so Windows Forms refuses the drop and DragDrop is not raised.
        /// </summary>
        private void textBoxSelFilePathE_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void textBoxSelFilePathE_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                // When several files are dropped, only the first one is used and the rest are
                // ignored.
                textBoxSelFilePathE.Text = files[0];

                AddLog("Selected SEL file");
            }
        }

        private void textBoxSelFilePathB_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Mirrors the E-model drop handler, but writes to the B-model path box.
        /// </summary>
        private void textBoxSelFilePathB_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                textBoxSelFilePathB.Text = files[0];

                AddLog("Selected SEL file");
            }
        }

        /// <summary>
        /// Only records that a choice was made. The index itself is read when Backup is clicked.
        /// </summary>
        private void comboBoxPartitionSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            AddLog("Selected Partition");
        }

        private void buttonConvertE_Click(object sender, EventArgs e)
        {
            string selFilePath = textBoxSelFilePathE.Text;
            // When no item is chosen, SelectedIndex is -1 and the cast turns it into 0xFFFF, which
            // CreateBackupFile treats as "no partition". Choosing "Partition#3" gives 3.
            ushort partitionId = (ushort)comboBoxPartitionSelect.SelectedIndex;

            SELFileInfo selFileInfo = new SELFileInfo(ModelInfo.E_MODEL, partitionId);

            CreateBackupFile(selFileInfo, selFilePath, partitionId);
        }

        private void buttonConvertB_Click(object sender, EventArgs e)
        {
            string selFilePath = textBoxSelFilePathB.Text;

            SELFileInfo selFileInfo = new SELFileInfo(ModelInfo.B_MODEL);

            // B-model has no partition selector, so the 0xFFFF "none" value is passed. The
            // partition check in CreateBackupFile applies only to E-model.
            CreateBackupFile(selFileInfo, selFilePath, 0xFFFF);
        }

        /// <summary>
        /// Both input checks run before OpenSEL, so an empty path or a missing partition returns
        /// without touching the file. After OpenSEL, every return path calls CloseSEL first.
        /// </summary>
        private void CreateBackupFile(SELFileInfo selFileInfo, string selFilePath, ushort partitionId)
        {
            int model = selFileInfo.Model;

            // Only an empty string is rejected here. A path that does not exist is reported later,
            // through the error code from OpenSEL.
            if (selFilePath == "")
            {
                MessageBox.Show("Please select a SEL file", "Error");
                return;
            }

            if ((model == ModelInfo.E_MODEL) && (partitionId == 0xFFFF))
            {
                MessageBox.Show("Please select target partition", "Error");
                return;
            }

            // SELファイルを開く
            int result = selFileInfo.OpenSEL(selFilePath);
            // Each error code is shown to the user as a message box. Nothing is written to the log
            // when opening fails.
            if (result != ErrorCode.SUCCESS)
            {
                switch (result)
                {
                    case ErrorCode.NOT_SEL_FILE:
                        // For a file that is not a SEL file, the wording depends on the model. Any
                        // model other than the two known ones gets the generic text.
                        if (model == ModelInfo.E_MODEL)
                        {
                            MessageBox.Show("Please select a SEL file of MMB", "Error");
                        }
                        else if (model == ModelInfo.B_MODEL)
                        {
                            MessageBox.Show("Please select a SEL file of iRMC", "Error");
                        }
                        else
                        {
                            MessageBox.Show("Please select a SEL file", "Error");
                        }
                        break;
                    case ErrorCode.PARTITION_NOT_FOUND:
                        MessageBox.Show("Partition#" + partitionId + " is not found", "Error");
                        break;
                    // Size, extraction, missing-file and missing-directory codes all produce the
                    // same "corrupted" message. Any code not listed falls through to the generic
                    // parse failure.
                    case ErrorCode.INVALID_FILE_SIZE:
                    case ErrorCode.FILE_SIZE_ZERO:
                    case ErrorCode.EXTRACT_ERROR:
                    case ErrorCode.FILE_NOT_FOUND:
                    case ErrorCode.DIRECTORY_NOT_FOUND:
                        MessageBox.Show("SEL file is corrupted", "Error");
                        break;
                    default:
                        MessageBox.Show("Failed to parse SEL file", "Error");
                        break;
                }

                // SELファイルを閉じる
                selFileInfo.CloseSEL();
                return;
            }

            BackupFileControl backupFileControl = new BackupFileControl(model);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The save dialog opens in the SEL file's folder, with a file name that
            // BackupFileControl derives from the opened SEL file.
            saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(selFilePath);
            saveFileDialog.FileName = backupFileControl.CreateBackupFileName(selFileInfo);
            saveFileDialog.Filter = "All Files(*.*)|*.*";

            // Cancelling here still closes the SEL file, and no backup is written.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                // SELファイルを閉じる
                selFileInfo.CloseSEL();
                return;
            }

            // Backupファイル作成
            result = backupFileControl.CreateBackupFile(selFileInfo, saveFileDialog.FileName);
            // A failed write shows one generic message, whatever code was returned.
            if (result != ErrorCode.SUCCESS)
            {
                MessageBox.Show("Failed to create backup file", "Error");

                // SELファイルを閉じる
                selFileInfo.CloseSEL();
                return;
            }

            // SELファイルを閉じる
            selFileInfo.CloseSEL();

            // The log entry is added only after a successful write and close.
            AddLog("Created backup file");
        }

        /// <summary>
        /// Each entry is the local time in yyyy/MM/dd HH:mm:ss form, then " : ", the message and a
        /// newline. AppendText keeps earlier entries and adds the new one at the end.
        /// </summary>
        private void AddLog(string message)
        {
            DateTime currentTime = DateTime.Now;
            textBoxLog.AppendText(currentTime.ToString("yyyy/MM/dd HH:mm:ss") + " : " + message + Environment.NewLine);
        }

        #endregion
    }
}
