/*
 * The form of a new service call: clinic, contact name, phone and description. Send checks the
 * fields, posts the call to the support centre (SupportCenterUrl) with the client ID and the text
 * "contact,clinic name,phone,description" (the description on one line, as the calls list reads
 * one call a line), saves the clinic as the last used one and shows the number in queue that came back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DoctorSupportCenter
{
    class frmSendServiceCall : Form
    {
        private Label lblClinic;
        private ComboBox cmbClinics;
        private Label lblContact;
        private TextBox txtContact;
        private Label lblPhone;
        private TextBox txtPhone;
        private Label lblDesc;
        private TextBox txtDesc;
        private Button btnSend;
        private Button btnCancel;

        /// <summary>
        /// Sent as ClientID with every call, and empty until Init runs.
        /// </summary>
        private string m_ClientID = "";

        public frmSendServiceCall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the clinic list and preselects the clinic whose ID was saved by the last
        /// successful send. When several clinics share that ID the last one wins, and a null list
        /// leaves the combo empty with nothing selected.
        /// </summary>
        public void Init(string clientID, List<clsClinic> clinics)
        {
            m_ClientID = clientID;
            cmbClinics.Items.Clear();
            if (clinics == null)
            {
                return;
            }

            int lastUsedClinicID = syteTor.velsaRix.clsVelsaRix.ConvertToInt(clsSettings.GetValue(clsSettings.enmValue.LastUsedClinicID));
            foreach (clsClinic clinic in clinics)
            {
                int index = cmbClinics.Items.Add(clinic);
                if (clinic.ID == lastUsedClinicID)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which copies that
                    // clinic's phone into txtPhone.
                    cmbClinics.SelectedIndex = index;
                }
            }
        }

        void cmbClinics_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsClinic clinic = cmbClinics.SelectedItem as clsClinic;
            if (clinic != null)
            {
                // Overwrites any phone that was typed, while a selection of no clinic leaves the
                // field as it is.
                txtPhone.Text = clinic.Phone;
            }
        }

        /// <summary>
        /// Checks the fields and sends the call. On success strMessage is the number in queue,
        /// otherwise the reason.
        /// </summary>
        internal bool SendCall(ref string strMessage)
        {
            // No clinic is required: with none selected, the clinic part of the text is empty and
            // the last used clinic is not updated.
            clsClinic clinic = cmbClinics.SelectedItem as clsClinic;
            // Checks run in the order contact, phone, description, and the first one that fails
            // sets its message and stops before any network call.
            if (txtContact.Text.Trim().Length < 1)
            {
                strMessage = "יש למלא שם איש קשר";
                return false;
            }
            if (!syteTor.velsaRix.clsVelsaRix.isPhoneNumber(txtPhone.Text))
            {
                strMessage = "מספר הטלפון אינו תקין";
                return false;
            }
            if (txtDesc.Text.Trim().Length < 1)
            {
                strMessage = "יש למלא תיאור הבעיה";
                return false;
            }

            try
            {
                // For contact X, clinic Y, phone P and a two-line description, the text sent is
                // X,Y,P,line1 line2, with each field trimmed first.
                string desc = string.Join(",", txtContact.Text.Trim(), clinic == null ? "" : clinic.Name, txtPhone.Text.Trim(), txtDesc.Text.Trim().Replace("\r\n", " ").Replace('\n', ' '));
                using (WebClient wc = new WebClient())
                {
                    // The two fields are posted as a form, and the trimmed UTF-8 response body
                    // becomes the message shown as the number in queue.
                    byte[] answer = wc.UploadValues(ConfigurationManager.AppSettings["SupportCenterUrl"], new NameValueCollection { { "ClientID", m_ClientID }, { "Desc", desc } });
                    strMessage = Encoding.UTF8.GetString(answer).Trim();
                }

                if (clinic != null)
                {
                    // Saved only after the post succeeded, so a failed send keeps the previous
                    // last used clinic.
                    clsSettings.SetValue(clsSettings.enmValue.LastUsedClinicID, clinic.ID);
                }
                return true;
            }
            catch (Exception ex)
            {
                strMessage = "שליחת הקריאה נכשלה: " + ex.Message;
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
            return false;
        }

        void btnSend_Click(object sender, EventArgs e)
        {
            string strMessage = "";
            if (SendCall(ref strMessage))
            {
                new frmMsgBox().ShowMsgBox("הקריאה נשלחה. מספרך בתור: " + strMessage, new[] { "אישור" });
                // The form closes only on success; after a failure it stays open with the entered
                // text for another try.
                Close();
            }
            else
            {
                new frmMsgBox().ShowMsgBox(strMessage, new[] { "אישור" });
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        void InitializeComponent()
        {
            this.lblClinic = new Label();
            this.cmbClinics = new ComboBox();
            this.lblContact = new Label();
            this.txtContact = new TextBox();
            this.lblPhone = new Label();
            this.txtPhone = new TextBox();
            this.lblDesc = new Label();
            this.txtDesc = new TextBox();
            this.btnSend = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblClinic.Location = new Point(12, 12);
            this.lblClinic.Name = "lblClinic";
            this.lblClinic.Text = "מרפאה:";
            this.cmbClinics.DisplayMember = "Name";
            this.cmbClinics.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbClinics.Location = new Point(120, 12);
            this.cmbClinics.Name = "cmbClinics";
            this.cmbClinics.Size = new Size(300, 21);
            this.cmbClinics.SelectedIndexChanged += new EventHandler(this.cmbClinics_SelectedIndexChanged);
            this.lblContact.Location = new Point(12, 44);
            this.lblContact.Name = "lblContact";
            this.lblContact.Text = "איש קשר:";
            this.txtContact.Location = new Point(120, 44);
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new Size(300, 20);
            this.lblPhone.Location = new Point(12, 76);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "טלפון:";
            this.txtPhone.Location = new Point(120, 76);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(300, 20);
            this.lblDesc.Location = new Point(12, 108);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Text = "תיאור הבעיה:";
            this.txtDesc.Location = new Point(120, 108);
            this.txtDesc.Multiline = true;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new Size(300, 100);
            this.btnSend.Location = new Point(120, 220);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(90, 28);
            this.btnSend.Text = "שליחה";
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            this.btnCancel.Location = new Point(220, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 28);
            this.btnCancel.Text = "ביטול";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(436, 262);
            this.Controls.AddRange(new Control[] { this.lblClinic, this.cmbClinics, this.lblContact, this.txtContact, this.lblPhone, this.txtPhone, this.lblDesc, this.txtDesc, this.btnSend, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSendServiceCall";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "פתיחת קריאת שירות";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
