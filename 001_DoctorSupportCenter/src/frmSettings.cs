/*
 * The settings dialog: a combo of the known doctor folders, filled and saved by one clsSettings
 * instance. Choosing the last item (<בחר ...>) asks for another folder, which is kept only if it
 * holds doctorwn.mdb. OK saves the list and the selected folder; Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DoctorSupportCenter
{
    public class frmSettings : Form
    {
        private Label lblDoctorPath;
        private ComboBox cmbDoctorPaths;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Fills and saves, so its list of paths is the one written back
        /// </summary>
        private clsSettings m_Settings = new clsSettings();
        /// <summary>
        /// The folder that OK will save; empty means none was chosen, and OK then saves nothing.
        /// </summary>
        private string m_SelectedPath = "";

        public frmSettings()
        {
            InitializeComponent();

            m_Settings.FillDoctorInstances(cmbDoctorPaths);
            // Takes the initially selected folder, unless FillDoctorInstances left the choose item
            // (or nothing) selected.
            m_SelectedPath = IsChooseItemSelected() ? "" : cmbDoctorPaths.Text;
        }

        bool IsChooseItemSelected()
        {
            // With no items, SelectedIndex -1 equals Count - 1 = -1, so an empty combo counts as
            // the choose item. That is why the handler tests for an index below 0 first.
            return cmbDoctorPaths.SelectedIndex == cmbDoctorPaths.Items.Count - 1;
        }

        void cmbDoctorPaths_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbDoctorPaths.SelectedIndex < 0)
                {
                    return;
                }

                if (!IsChooseItemSelected())
                {
                    m_SelectedPath = cmbDoctorPaths.Text;
                    return;
                }

                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                    {
                        // AddItemToMemory decides whether the folder is kept, and only then does
                        // it become the selection.
                        if (m_Settings.AddItemToMemory(fbd.SelectedPath))
                        {
                            m_SelectedPath = fbd.SelectedPath;
                        }
                        else
                        {
                            new frmMsgBox().ShowMsgBox("בתיקייה שנבחרה לא נמצא הקובץ doctorwn.mdb", new[] { "אישור" });
                        }
                    }
                }

                // The combo is refilled and given m_SelectedPath, which is still the earlier
                // folder when the dialog was cancelled or the folder was rejected.
                m_Settings.FillComboFromDictionary(cmbDoctorPaths, m_SelectedPath);
            }
            catch (Exception ex)
            {
                // Errors are only logged, which leaves the dialog open with its current selection.
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing is written when no folder was chosen, yet the dialog still returns OK.
            if (m_SelectedPath.Length > 0)
            {
                m_Settings.SaveDoctorPaths(m_SelectedPath);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void InitializeComponent()
        {
            this.lblDoctorPath = new Label();
            this.cmbDoctorPaths = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblDoctorPath
            // 
            this.lblDoctorPath.AutoSize = true;
            this.lblDoctorPath.Location = new Point(12, 15);
            this.lblDoctorPath.Name = "lblDoctorPath";
            this.lblDoctorPath.Text = "תיקיית דוקטור:";
            // 
            // cmbDoctorPaths
            // 
            this.cmbDoctorPaths.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDoctorPaths.Location = new Point(12, 40);
            this.cmbDoctorPaths.Name = "cmbDoctorPaths";
            this.cmbDoctorPaths.Size = new Size(400, 21);
            this.cmbDoctorPaths.SelectedIndexChanged += new EventHandler(this.cmbDoctorPaths_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(12, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(90, 28);
            this.btnOk.Text = "אישור";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(110, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 28);
            this.btnCancel.Text = "ביטול";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 122);
            this.Controls.Add(this.lblDoctorPath);
            this.Controls.Add(this.cmbDoctorPaths);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "הגדרות";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
