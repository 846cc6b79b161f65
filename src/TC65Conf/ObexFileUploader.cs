/*
 * A Windows Forms dialog that uploads local files over an OBEX client session on a
 * BackgroundWorker and shows progress. The constructor stores the file list and session, and the
 * worker starts once the form is shown. DoWork sends each file in chunks through Session.Put and
 * reports a percentage, at most every 250 ms. On completion the form sets DialogResult.OK on
 * success, or puts the failure or cancellation in Result, and then closes. Closing early asks the
 * worker to cancel and keeps the form open until the worker stops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brecham.Obex;

namespace TC65Conf
{
    //---------------------------------------------------------------------------
    public class ObexFileUploader : Form
    {
        BgWorkerArgs args;
        /// <summary>
        /// Stays null on success; otherwise holds the upload exception or a cancellation exception.
        /// </summary>
        public Exception Result;
        //---------------------------------------------------------------------------
        public ObexFileUploader(ObexClientSession s, params string[] files)
        {
            InitializeComponent();
            // Stays None until the worker finishes without error, so callers can tell success from
            // failure.
            DialogResult = DialogResult.None;
            args = new BgWorkerArgs();
            args.UploadFiles = files;
            args.Session = s;
        }
        //---------------------------------------------------------------------------
        private long GetTotalSize(IEnumerable<string> files)
        {
            // FileInfo.Length throws for a missing file; here that happens inside DoWork's try, so
            // it ends up in Result.
            long result = 0;
            foreach (string sFile in files)
            {
                FileInfo fInfo = new FileInfo(sFile);
                result += fInfo.Length;
            }
            return result;
        }
        //---------------------------------------------------------------------------
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //---------------------------------------------------------------------------
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            BgWorkerArgs wArgs = e.Argument as BgWorkerArgs;
            // Files are sent in chunks of up to 1023 bytes.
            byte[] bufRead = new byte[1023];
            TimeSpan tsUpdate = new TimeSpan(0, 0, 0, 0, 250);
            DateTime dtUpdate = DateTime.Now;
            TimeSpan tsCur;
            ObexPutStream obex = null;
            FileStream f = null;
            long processedSize = 0, totalSize = 0;
            try
            {
                totalSize = GetTotalSize(wArgs.UploadFiles);
                int read;
                string remoteFile;
                foreach (string localFile in wArgs.UploadFiles)
                {
                    // Only the file name is sent, so local folder structure is not kept on the
                    // remote side.
                    remoteFile = Path.GetFileName(localFile);
                    f = new FileStream(localFile, FileMode.Open, FileAccess.Read);
                    obex = wArgs.Session.Put(remoteFile, null, f.Length);

                    // Passing the file name makes the progress handler update the label for each
                    // new file.
                    ReportProgressPosition(processedSize, totalSize, Path.GetFileName(localFile));

                    while (true)
                    {
                        // Cancellation is checked before every chunk; throwing sends control to
                        // the cleanup in catch, and e.Cancel marks the run as cancelled.
                        if (backgroundWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            throw new Exception("Отменено пользователем");
                        }

                        read = f.Read(bufRead, 0, bufRead.Length);
                        if (read == 0)
                            break;

                        // Pauses 10 ms before each chunk, so a 1 MB file of about 1026 chunks
                        // spends over 10 seconds sleeping.
                        System.Threading.Thread.Sleep(10);
                        obex.Write(bufRead, 0, read);

                        processedSize += read;

                        tsCur = DateTime.Now - dtUpdate;
                        // Progress is throttled to once per 250 ms so the UI thread is not
                        // flooded.
                        if (tsCur > tsUpdate)
                        {
                            ReportProgressPosition(processedSize, totalSize, string.Empty);
                            dtUpdate = DateTime.Now;
                        }
                    }
                    obex.Close();
                    f.Close();
                    ReportProgressPosition(processedSize, totalSize, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Aborts the remote put before closing it; each cleanup step has its own try so a
                // cleanup error does not replace the original exception.
                try { if (obex != null) { obex.Abort(); obex.Close(); } }
                catch { }
                try { if (f != null) f.Close(); }
                catch { }
                // The exception is stored as the result rather than rethrown, and
                // RunWorkerCompleted reads it from there.
                e.Result = ex;
            }
        }
        //---------------------------------------------------------------------------
        private void ReportProgressPosition(long processedSize, long totalSize, string uploadFile)
        {
            // Multiplies before dividing, in long, e.g. 512 of 2048 bytes gives 25; a zero total
            // reports 100.
            backgroundWorker.ReportProgress(totalSize > 0 ? (int)(100 * processedSize / totalSize) : 100, uploadFile);
        }
        //---------------------------------------------------------------------------
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            Text = "Загружено " + e.ProgressPercentage + "%";
            // An empty UserState leaves the current file label unchanged.
            if (!string.IsNullOrEmpty(e.UserState.ToString()))
                label1.Text = "Загрузка файла '" + e.UserState + "'...";
        }
        //---------------------------------------------------------------------------
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is tested before Result because reading Result after a cancelled run
            // throws InvalidOperationException.
            if (!e.Cancelled && !(e.Result is Exception))
            {
                DialogResult = DialogResult.OK;
            }
            else if (e.Cancelled)
                Result = new Exception("Отменено пользователем");
            else
                Result = e.Result as Exception;

            Close();
        }
        //---------------------------------------------------------------------------
        private void ObexFileUploader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on Cancel, on the window close box and on the Close in RunWorkerCompleted; by
            // that last call DialogResult or Result is already set, so the close goes through.
            if (DialogResult != DialogResult.OK && Result == null)
            {
                backgroundWorker.CancelAsync();
                // The form stays open until the worker stops; RunWorkerCompleted then sets Result
                // and closes it.
                e.Cancel = backgroundWorker.IsBusy;
                // The worker has already stopped, so the cancellation is recorded here instead.
                if (!e.Cancel)
                    Result = new Exception("Отменено пользователем");
            }
        }
        //---------------------------------------------------------------------------
        private void ObexFileUploader_Shown(object sender, EventArgs e)
        {
            // Starting the worker on Shown means the window exists before any progress events
            // arrive.
            backgroundWorker.RunWorkerAsync(args);
        }

        //---------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private BackgroundWorker backgroundWorker;
        private Button btnCancel;
        private Label label1;
        private ProgressBar progressBar;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The worker is set up to report progress and support cancellation, which ReportProgress
        /// and CancelAsync need, and its events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObexFileUploader));
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(185, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(148, 29);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Загрузка файла ...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 28);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(473, 30);
            this.progressBar.TabIndex = 2;
            // 
            // ObexFileUploader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 109);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ObexFileUploader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Загрузка файлов";
            this.Shown += new System.EventHandler(this.ObexFileUploader_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObexFileUploader_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        //---------------------------------------------------------------------------
        private class BgWorkerArgs
        {
            /// <summary>
            /// Local paths to send, in order; each is uploaded under its file name alone.
            /// </summary>
            public string[] UploadFiles;
            public ObexClientSession Session;
        }
        //---------------------------------------------------------------------------
    }
}
