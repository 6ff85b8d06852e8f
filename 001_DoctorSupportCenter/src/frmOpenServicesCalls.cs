/*
 * Lists this client's calls waiting at the support centre (GET SupportCenterUrl?ClientID=..., one
 * call a line: number, time and description separated by tabs) and opens a new call through
 * clsSendServiceCall.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DoctorSupportCenter
{
    class frmOpenServicesCalls : Form
    {
        private ListView lvCalls;
        private Button btnNewCall;
        private Button btnClose;

        private string m_PathToMDB;
        /// <summary>
        /// Supplies the client ID both for reading the calls and for opening a new one.
        /// </summary>
        private clsLicenceData m_LicenseData;

        public frmOpenServicesCalls(string pathToMdb, clsLicenceData licenseData)
        {
            m_PathToMDB = pathToMdb;
            m_LicenseData = licenseData;
            InitializeComponent();
        }

        /// <summary>
        /// The client's calls at the support centre, or null (with the reason) when they can't be read
        /// </summary>
        internal List<clsClientCall> LoadCalls(ref string strMessage)
        {
            try
            {
                string clientID = m_LicenseData.GetLicenseInfo(clsLicenceData.enmTypeLicenseData.etld_ClientID);
                List<clsClientCall> calls = new List<clsClientCall>();
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    // The client ID is escaped so that any character in it survives as part of the
                    // query string.
                    string answer = wc.DownloadString(ConfigurationManager.AppSettings["SupportCenterUrl"] + "?ClientID=" + Uri.EscapeDataString(clientID));
                    // Blank lines, including a trailing newline, are dropped, so an answer with no
                    // calls yields an empty list rather than null.
                    foreach (string line in answer.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // The line splits into at most three pieces, so any tabs after the second
                        // stay inside the description. A line with fewer than two tabs makes
                        // fields[1] or fields[2] throw, and the whole load then fails through the
                        // catch below.
                        string[] fields = line.Split(new[] { '\t' }, 3);
                        calls.Add(new clsClientCall(fields[0], fields[1], fields[2]));
                    }
                }
                return calls;
            }
            catch (Exception ex)
            {
                strMessage = "לא ניתן לקרוא את הקריאות ממרכז התמיכה: " + ex.Message;
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
            // Null tells FillList to show strMessage and leave the list empty.
            return null;
        }

        void FillList()
        {
            string strMessage = "";
            // The list is cleared before loading so that a failed reload leaves no stale rows
            // behind.
            lvCalls.Items.Clear();
            List<clsClientCall> calls = LoadCalls(ref strMessage);
            if (calls == null)
            {
                new frmMsgBox().ShowMsgBox(strMessage, new[] { "אישור" });
                return;
            }
            foreach (clsClientCall call in calls)
            {
                lvCalls.Items.Add(new ListViewItem(new[] { call.NumberInQueue, call.CallTime, call.ClinicName, call.ContactName, call.Desc }));
            }
        }

        /// <summary>
        /// Loading on Shown means the web request and any error box come after the window is
        /// visible.
        /// </summary>
        void frmOpenServicesCalls_Shown(object sender, EventArgs e)
        {
            FillList();
        }

        void btnNewCall_Click(object sender, EventArgs e)
        {
            clsSendServiceCall sendCall = new clsSendServiceCall();
            sendCall.Init(m_LicenseData.GetLicenseInfo(clsLicenceData.enmTypeLicenseData.etld_ClientID), m_PathToMDB);
            sendCall.ShowDialog();
            // Reloads after the send dialog closes, so a call that was just opened appears in the
            // list.
            FillList();
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void InitializeComponent()
        {
            this.lvCalls = new ListView();
            this.btnNewCall = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lvCalls.Columns.Add("מספר בתור", 80);
            this.lvCalls.Columns.Add("שעה", 70);
            this.lvCalls.Columns.Add("מרפאה", 140);
            this.lvCalls.Columns.Add("איש קשר", 110);
            this.lvCalls.Columns.Add("תיאור", 230);
            this.lvCalls.FullRowSelect = true;
            this.lvCalls.Location = new Point(12, 12);
            this.lvCalls.Name = "lvCalls";
            this.lvCalls.Size = new Size(640, 260);
            this.lvCalls.View = View.Details;
            this.btnNewCall.Location = new Point(12, 284);
            this.btnNewCall.Name = "btnNewCall";
            this.btnNewCall.Size = new Size(120, 28);
            this.btnNewCall.Text = "קריאה חדשה";
            this.btnNewCall.Click += new EventHandler(this.btnNewCall_Click);
            this.btnClose.Location = new Point(142, 284);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 28);
            this.btnClose.Text = "סגור";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(664, 324);
            this.Controls.AddRange(new Control[] { this.lvCalls, this.btnNewCall, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmOpenServicesCalls";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "קריאות שירות פתוחות";
            this.Shown += new EventHandler(this.frmOpenServicesCalls_Shown);
            this.ResumeLayout(false);
        }
    }
}
