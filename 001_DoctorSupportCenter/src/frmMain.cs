/*
 * Runs the main window of the support helper. The constructor reads the saved program folder from
 * clsSettings, builds m_PathToMDB from it, and loads the licence details into the status strip.
 * Every tile's picture and label send their clicks to clickOnItem, which picks the action by the
 * control's name once its three-character prefix is removed. The hover handlers use the same name
 * rule to recolour the matching label. Exceptions are logged through clsLogs rather than shown. A
 * failed tool launch or repair puts its message in tssLastError.
 */
using System;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;


namespace DoctorSupportCenter
{
    /// <summary>
    /// Description of frmMain.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Rebuilt from the current m_PathToMDB by UpdateLicenceInfo and passed to the service-call
        /// form. It stays null until UpdateLicenceInfo first creates it.
        /// </summary>
        private clsLicenceData m_licenseData;
        /// <summary>
        /// Starts as the default location and is reset in the constructor and after the settings
        /// dialog. It always ends with the file name doctorwn.mdb under the chosen folder.
        /// </summary>
        private string m_PathToMDB = @"c:\doctorwn\doctorwn.mdb";

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpRow2;
        private Label lblChat;
        private Label lblServiceCall;
        private PictureBox picChat;
        private PictureBox picServiceCall;
        private PictureBox picRepairDB;
        private PictureBox picCloseProcesses;
        private Label lblRepairDB;
        private Label lblCloseProcesses;
        private TableLayoutPanel tlpTopButtons;
        private PictureBox picSettings;
        private TableLayoutPanel tlpRow1;
        private Label lblVideos;
        private Label lblTeamViewer;
        private PictureBox picVideos;
        private PictureBox picTeamViewer;
        private PictureBox picAnyDesk;
        private Label lblAnyDesk;
        private PictureBox picLogo;
        private StatusStrip ssMainStript;
        private ToolStripStatusLabel tssPathToMDB;
        private ToolStripStatusLabel tssClientID;
        private ToolStripStatusLabel tssExpireData;
        private ToolStripStatusLabel tssLastError;
        private PictureBox picMinimize;
        private PictureBox picClose;
        private ToolStripStatusLabel toolStripStatusLabel1;

        public frmMain()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
            
            // If anything here throws, the error is only logged and m_PathToMDB keeps the last
            // value it reached.
            try
			{
			    FixLabels();
			    
			    // Prepare MDB custom path
			    //--------------------------
			    string PathToDoctor = clsSettings.GetValue(clsSettings.enmValue.LastUsedDoctorPath).ToString();
			    // An empty setting falls back to the default folder, which is also saved so later
			    // reads and the settings dialog see it.
			    if (PathToDoctor.Length < 1)
			    {
			    	PathToDoctor = @"c:\doctorwn";
			    	clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, PathToDoctor);
			    }
			    m_PathToMDB = PathToDoctor + @"\doctorwn.mdb";
			    
			    // This must run after m_PathToMDB is set, because the licence is read from that
			    // database file.
			    UpdateLicenceInfo();
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
        }
        
        
        /// <summary>
        /// Puts the "(בקרוב)" marker on its own line below the tile caption. A label without the
        /// marker is left unchanged.
        /// </summary>
        void FixLabels()
        {
		    try
			{
				// Make new like under the buttom
				lblVideos.Text = lblVideos.Text.Replace("(בקרוב)", "\n(בקרוב)");
				
				lblChat.Text = lblChat.Text.Replace("(בקרוב)", "\n(בקרוב)");
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
        }
        
        
        void UpdateLicenceInfo()
        {
            try
			{
				// Licence Data
		        // =============
			    m_licenseData = new clsLicenceData(m_PathToMDB);
			    tssClientID.Text = m_licenseData.GetLicenseInfo(clsLicenceData.enmTypeLicenseData.etld_ClientID);
			    tssPathToMDB.Text = m_PathToMDB;
			    string ExpireDate = m_licenseData.GetLicenseInfo(clsLicenceData.enmTypeLicenseData.etld_ExpireDate);
                // Only an eight-character value is shown. Characters 0–3 are taken as the year,
                // 4–5 as the month and 6–7 as the day, and they are displayed as day/month/year.
                if (ExpireDate.Length == 8)
                {
                    tssExpireData.Text = String.Format("{0:00}/{1:00}/{2:0000}", ExpireDate.Substring(6,2), ExpireDate.Substring(4,2), ExpireDate.Substring(0,4));
                }
                else
                {
                    // Any other length, including an empty string, blanks the field.
                    tssExpireData.Text = "";
                }
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
        }
        
		
		void ClearErrorStatus()
		{
			tssLastError.Text = "";
		}
		
		
		/// <summary>
		/// Kills any running copy by process name, then starts the copy embedded in the resource
		/// set.
		/// </summary>
		void CallAnyDesk()
		{
		    // Close AnyDesk if open and Start again
		    clsProcesses.KillProcessByName("AnyDesk");
			clsExecuterEmbeddedExe anyDeskExec = new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "AnyDesk");
    		string errMsg = "";
    		
    		ClearErrorStatus();
    		
    		bool res = anyDeskExec.Execute(ref errMsg);
    		
    		// Execute fills errMsg on failure, and that text is shown in the status strip.
    		if (!res)
    		{
    			tssLastError.Text = errMsg;
    		}
		}
		
		
		void CallTeamViewer()
		{
		    // if already open take permission to close them
		    if (clsProcesses.ProcessIsAlive("TeamViewer"))
		    {
		    	string msgAsk = "תהליכים של TeamViewer הקיים במחשב ייסגרו, הפעולה תימשך מספר שניות...\nבסיום החיבור לתמיכה יש להפעיל שוב TeamViewer במחשב זה";
		        string[] okRes = {"אישור", "ביטול"};
		        if (new frmMsgBox().ShowMsgBox (msgAsk, okRes) == 1)
		        {
		        	return;
		        }
		    }
		    
		    // Close TeamViewer if open and Start again
		    clsProcesses.KillProcessByName("TeamViewer");
			clsExecuterEmbeddedExe TeamViewerExec = new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "TeamViewerQS");
    		string errMsg = "";
    		
    		ClearErrorStatus();
    		
    		bool res = TeamViewerExec.Execute(ref errMsg);
    		
    		if (!res)
    		{
    			tssLastError.Text = errMsg;
    		}
		}
		
		
		void frmMain_Load(object sender, EventArgs e)
		{
			
		}		
		
		/// <summary>
		/// Always shows the success box, because KillDoctorProcesses returns no result to check.
		/// </summary>
		void CallKillDoctorProcesses()
		{
		    clsProcesses ps = new clsProcesses();
		    ps.KillDoctorProcesses();
		    
		    string msg = "תהליכים נסגרו בהצלחה";
		    string[] BtnOk = {"אישור"};
		    new frmMsgBox().ShowMsgBox (msg, BtnOk);
		}
		
		
		
		void CallRepairDB()
		{
		    // =============
		    // Repair Local DB
		    // =============
		    string errMsg = "";
		    clsAccessDBTools accessDBTools = new clsAccessDBTools(m_PathToMDB);
		    errMsg = "";
			// On failure the error goes to the status strip and the user gets three buttons. Index
			// 1 closes processes and index 2 opens a service call. In both cases the user must
			// start the repair again afterwards.
			if (!accessDBTools.RepairAndCompactDB(ref errMsg))
			{
    			tssLastError.Text = errMsg;
		    
    			string ErrMsgTitle = @"ייתכן והפעולה לא הצליחה עקב תהליכים פתוחים ברקע. יש להפעיל כפתור 'סגירת תהליכים' ולאחר מכן שוב 'תיקון מסד נתונים מקומי'. במידה ועדיין ישנה בעיה נא לפנות למרכז התמיכה.";
		        string[] OptionsRes = {"ביטול", "סגירת תהליכים", "פתיחת קריאת שירות"};
		        int selected = new frmMsgBox().ShowMsgBox(ErrMsgTitle, OptionsRes);
		        
		        switch (selected)
		        {
		        	case 0: break;
		        	case 1: { CallKillDoctorProcesses(); break; }
		        	case 2: { SendServiceCall(); break; }
		        }
			}
			else
			{
		        // Compact is done
		        string msg = "פעולת התיקון הסתיימה בהצלחה!";
		        string[] BtnOk = {"אישור"};
		        new frmMsgBox().ShowMsgBox (msg, BtnOk);
			}
		}
		
		
		void CallChat()
		{
			try
			{
				// Chat
				clsProvideSupport_Chat pvChat = new clsProvideSupport_Chat();
				string ErrMsg = "";
				
				// Run reports failure through ErrMsg, which is shown in a box. Any exception is
				// caught and logged.
				if (!pvChat.Run(ref ErrMsg))
				{
					new frmMsgBox().ShowMsgBox (ErrMsg, new []{"אישור"});
				}
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
		}
		
		
		void SendServiceCall()
		{
			// Receives the current database path and licence object. ShowDialog blocks this form
			// until the request form is closed.
			frmOpenServicesCalls frmCall = new frmOpenServicesCalls(m_PathToMDB, m_licenseData);
			frmCall.ShowDialog();
		}		
		
		void picClose_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		
		void picMinimize_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}
		
		
		/// <summary>
		/// Shared click handler for every tile picture and label. For example, both picRepairDB and
		/// lblRepairDB give "RepairDB", so they run the same action.
		/// </summary>
		void clickOnItem(object sender, EventArgs e)
		{
		    
		    ClearErrorStatus();
		    
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Who is he?
		        Control ctr = sender as Control;
				
		        // not good
		        if (ctr == null)
		        {
		        	return;
		        }
		        
		        // A name with no matching case, such as Videos, does nothing.
		        switch(ctr.Name.Substring(3))
		        {
					case "AnyDesk":				{ CallAnyDesk(); break; 			}
					case "TeamViewer":			{ CallTeamViewer(); break; 			}
					case "CloseProcesses":		{ CallKillDoctorProcesses(); break;	}
					case "RepairDB":			{ CallRepairDB(); break; 			}
					case "ServiceCall":			{ SendServiceCall(); break; 		}
					case "Chat":				{ CallChat();	break; 				}
		        }
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}

			// The cursor is reset here, after the try, so it is restored even when an action
			// throws.
			this.Cursor = Cursors.Default;
		}
		
		
		
		void MouseEnterOnItem(object sender, EventArgs e)
		{
			try
			{
				// Who is he?
		        Control ctr = sender as Control;
				
		        // not good
		        if (ctr == null)
		        {
		        	return;
		        }
		        
				// Searches nested controls (the true argument), because the labels sit inside the
				// row tables rather than directly on the form.
				Label lbl = Controls.Find("lbl"+ctr.Name.Substring(3), true).FirstOrDefault() as Label;
				lbl.ForeColor = Color.Blue;
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
		}
		
		
		void MouseLeaveOnItem(object sender, EventArgs e)
		{
			try
			{
				// Who is he?
		        Control ctr = sender as Control;
				
		        // not good
		        if (ctr == null)
		        {
		        	return;
		        }
		        
				Label lbl = Controls.Find("lbl"+ctr.Name.Substring(3), true).FirstOrDefault() as Label;
				// Restores White, the colour the designer gives every tile label.
				lbl.ForeColor = Color.White;
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
		}

		void picSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// Show
				frmSettings frmSet = new frmSettings();
		    	frmSet.ShowDialog();
		    	
			    // Prepare MDB custom path
			    //--------------------------
			    m_PathToMDB = clsSettings.GetValue(clsSettings.enmValue.LastUsedDoctorPath).ToString() + @"\doctorwn.mdb";
			    UpdateLicenceInfo();
			}
			catch (Exception ex)
			{
				syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.Concretly, true, ex.Message);
			}
		}
		
		
		void picLogo_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the link with the shell's default handler. Any failure is ignored.
				System.Diagnostics.Process.Start("http://www.vendor.example");
			}
			catch
			{
			}
		}
		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		
		/// <summary>
		/// Builds the layout: a top bar, the logo, two tile rows and the status strip, in that
		/// order within tlpMain. Each tile's picture and label names must share a suffix after the
		/// three-letter prefix, or clickOnItem and the hover handlers will not pair them.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.tlpMain = new TableLayoutPanel();
			this.ssMainStript = new StatusStrip();
			this.tssPathToMDB = new ToolStripStatusLabel();
			this.tssClientID = new ToolStripStatusLabel();
			this.tssExpireData = new ToolStripStatusLabel();
			this.tssLastError = new ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new ToolStripStatusLabel();
			this.tlpRow2 = new TableLayoutPanel();
			this.lblChat = new Label();
			this.lblServiceCall = new Label();
			this.picChat = new PictureBox();
			this.picServiceCall = new PictureBox();
			this.picRepairDB = new PictureBox();
			this.picCloseProcesses = new PictureBox();
			this.lblRepairDB = new Label();
			this.lblCloseProcesses = new Label();
			this.tlpTopButtons = new TableLayoutPanel();
			this.picClose = new PictureBox();
			this.picMinimize = new PictureBox();
			this.picSettings = new PictureBox();
			this.tlpRow1 = new TableLayoutPanel();
			this.lblVideos = new Label();
			this.lblTeamViewer = new Label();
			this.picVideos = new PictureBox();
			this.picTeamViewer = new PictureBox();
			this.picAnyDesk = new PictureBox();
			this.lblAnyDesk = new Label();
			this.picLogo = new PictureBox();
			this.tlpMain.SuspendLayout();
			this.ssMainStript.SuspendLayout();
			this.tlpRow2.SuspendLayout();
			((ISupportInitialize)(this.picChat)).BeginInit();
			((ISupportInitialize)(this.picServiceCall)).BeginInit();
			((ISupportInitialize)(this.picRepairDB)).BeginInit();
			((ISupportInitialize)(this.picCloseProcesses)).BeginInit();
			this.tlpTopButtons.SuspendLayout();
			((ISupportInitialize)(this.picClose)).BeginInit();
			((ISupportInitialize)(this.picMinimize)).BeginInit();
			((ISupportInitialize)(this.picSettings)).BeginInit();
			this.tlpRow1.SuspendLayout();
			((ISupportInitialize)(this.picVideos)).BeginInit();
			((ISupportInitialize)(this.picTeamViewer)).BeginInit();
			((ISupportInitialize)(this.picAnyDesk)).BeginInit();
			((ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.BackColor = Color.Transparent;
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.ssMainStript, 0, 4);
			this.tlpMain.Controls.Add(this.tlpRow2, 0, 3);
			this.tlpMain.Controls.Add(this.tlpTopButtons, 0, 0);
			this.tlpMain.Controls.Add(this.tlpRow1, 0, 2);
			this.tlpMain.Controls.Add(this.picLogo, 0, 1);
			this.tlpMain.Location = new Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 5;
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 90F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 184F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 184F));
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.Size = new Size(768, 516);
			this.tlpMain.TabIndex = 0;
			// 
			// ssMainStript
			// 
			this.ssMainStript.BackColor = Color.Transparent;
			this.ssMainStript.Items.AddRange(new ToolStripItem[] {
				this.tssPathToMDB,
				this.tssClientID,
				this.tssExpireData,
				this.tssLastError,
				this.toolStripStatusLabel1});
			this.ssMainStript.Location = new Point(0, 494);
			this.ssMainStript.Name = "ssMainStript";
			this.ssMainStript.Size = new Size(768, 22);
			this.ssMainStript.SizingGrip = false;
			this.ssMainStript.TabIndex = 13;
			// 
			// tssPathToMDB
			// 
			this.tssPathToMDB.ForeColor = Color.Aqua;
			this.tssPathToMDB.Name = "tssPathToMDB";
			this.tssPathToMDB.Size = new Size(0, 17);
			// 
			// tssClientID
			// 
			this.tssClientID.ForeColor = Color.Aqua;
			this.tssClientID.Name = "tssClientID";
			this.tssClientID.Size = new Size(0, 17);
			// 
			// tssExpireData
			// 
			this.tssExpireData.ForeColor = Color.Aqua;
			this.tssExpireData.Name = "tssExpireData";
			this.tssExpireData.Size = new Size(0, 17);
			// 
			// tssLastError
			// 
			this.tssLastError.AutoSize = false;
			this.tssLastError.BackColor = Color.Transparent;
			this.tssLastError.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tssLastError.ForeColor = Color.Red;
			this.tssLastError.Name = "tssLastError";
			this.tssLastError.Size = new Size(760, 17);
			this.tssLastError.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new Size(118, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// tlpRow2
			// 
			this.tlpRow2.ColumnCount = 4;
			this.tlpRow2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpRow2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpRow2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpRow2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpRow2.Controls.Add(this.lblChat, 1, 1);
			this.tlpRow2.Controls.Add(this.lblServiceCall, 0, 1);
			this.tlpRow2.Controls.Add(this.picChat, 1, 0);
			this.tlpRow2.Controls.Add(this.picServiceCall, 0, 0);
			this.tlpRow2.Controls.Add(this.picRepairDB, 2, 0);
			this.tlpRow2.Controls.Add(this.picCloseProcesses, 3, 0);
			this.tlpRow2.Controls.Add(this.lblRepairDB, 2, 1);
			this.tlpRow2.Controls.Add(this.lblCloseProcesses, 3, 1);
			this.tlpRow2.Dock = DockStyle.Fill;
			this.tlpRow2.Location = new Point(3, 307);
			this.tlpRow2.Name = "tlpRow2";
			this.tlpRow2.RowCount = 2;
			this.tlpRow2.RowStyles.Add(new RowStyle(SizeType.Absolute, 140F));
			this.tlpRow2.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
			this.tlpRow2.Size = new Size(762, 178);
			this.tlpRow2.TabIndex = 3;
			// 
			// lblChat
			// 
			this.lblChat.AutoSize = true;
			this.lblChat.Dock = DockStyle.Top;
			this.lblChat.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblChat.ForeColor = Color.White;
			this.lblChat.Location = new Point(385, 140);
			this.lblChat.Name = "lblChat";
			this.lblChat.Size = new Size(184, 16);
			this.lblChat.TabIndex = 5;
			this.lblChat.Text = "צ'אט עם נציג";
			this.lblChat.TextAlign = ContentAlignment.MiddleCenter;
			this.lblChat.Click += new EventHandler(this.clickOnItem);
			this.lblChat.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblChat.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// lblServiceCall
			// 
			this.lblServiceCall.AutoSize = true;
			this.lblServiceCall.Dock = DockStyle.Top;
			this.lblServiceCall.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblServiceCall.ForeColor = Color.White;
			this.lblServiceCall.Location = new Point(575, 140);
			this.lblServiceCall.Name = "lblServiceCall";
			this.lblServiceCall.Size = new Size(184, 16);
			this.lblServiceCall.TabIndex = 4;
			this.lblServiceCall.Text = "פתיחת קריאת שירות";
			this.lblServiceCall.TextAlign = ContentAlignment.MiddleCenter;
			this.lblServiceCall.Click += new EventHandler(this.clickOnItem);
			this.lblServiceCall.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblServiceCall.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picChat
			// 
			this.picChat.Anchor = AnchorStyles.None;
			this.picChat.Image = (Image)resources.GetObject("picChat.Image");
			this.picChat.Location = new Point(408, 3);
			this.picChat.Name = "picChat";
			this.picChat.Size = new Size(138, 134);
			this.picChat.TabIndex = 1;
			this.picChat.TabStop = false;
			this.picChat.Click += new EventHandler(this.clickOnItem);
			this.picChat.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picChat.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picServiceCall
			// 
			this.picServiceCall.Anchor = AnchorStyles.None;
			this.picServiceCall.Image = (Image)resources.GetObject("picServiceCall.Image");
			this.picServiceCall.Location = new Point(598, 3);
			this.picServiceCall.Name = "picServiceCall";
			this.picServiceCall.Size = new Size(138, 134);
			this.picServiceCall.TabIndex = 1;
			this.picServiceCall.TabStop = false;
			this.picServiceCall.Click += new EventHandler(this.clickOnItem);
			this.picServiceCall.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picServiceCall.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picRepairDB
			// 
			this.picRepairDB.Anchor = AnchorStyles.None;
			this.picRepairDB.Image = (Image)resources.GetObject("picRepairDB.Image");
			this.picRepairDB.Location = new Point(218, 3);
			this.picRepairDB.Name = "picRepairDB";
			this.picRepairDB.Size = new Size(138, 134);
			this.picRepairDB.TabIndex = 1;
			this.picRepairDB.TabStop = false;
			this.picRepairDB.Click += new EventHandler(this.clickOnItem);
			this.picRepairDB.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picRepairDB.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picCloseProcesses
			// 
			this.picCloseProcesses.Anchor = AnchorStyles.None;
			this.picCloseProcesses.Image = (Image)resources.GetObject("picCloseProcesses.Image");
			this.picCloseProcesses.Location = new Point(27, 3);
			this.picCloseProcesses.Name = "picCloseProcesses";
			this.picCloseProcesses.Size = new Size(138, 134);
			this.picCloseProcesses.TabIndex = 1;
			this.picCloseProcesses.TabStop = false;
			this.picCloseProcesses.Click += new EventHandler(this.clickOnItem);
			this.picCloseProcesses.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picCloseProcesses.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// lblRepairDB
			// 
			this.lblRepairDB.AutoSize = true;
			this.lblRepairDB.Dock = DockStyle.Top;
			this.lblRepairDB.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblRepairDB.ForeColor = Color.White;
			this.lblRepairDB.Location = new Point(195, 140);
			this.lblRepairDB.Name = "lblRepairDB";
			this.lblRepairDB.Size = new Size(184, 16);
			this.lblRepairDB.TabIndex = 4;
			this.lblRepairDB.Text = "תיקון מסד נתונים מקומי";
			this.lblRepairDB.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRepairDB.Click += new EventHandler(this.clickOnItem);
			this.lblRepairDB.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblRepairDB.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// lblCloseProcesses
			// 
			this.lblCloseProcesses.AutoSize = true;
			this.lblCloseProcesses.Dock = DockStyle.Top;
			this.lblCloseProcesses.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblCloseProcesses.ForeColor = Color.White;
			this.lblCloseProcesses.Location = new Point(3, 140);
			this.lblCloseProcesses.Name = "lblCloseProcesses";
			this.lblCloseProcesses.Size = new Size(186, 16);
			this.lblCloseProcesses.TabIndex = 4;
			this.lblCloseProcesses.Text = "סגירת תהליכים";
			this.lblCloseProcesses.TextAlign = ContentAlignment.MiddleCenter;
			this.lblCloseProcesses.Click += new EventHandler(this.clickOnItem);
			this.lblCloseProcesses.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblCloseProcesses.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// tlpTopButtons
			// 
			this.tlpTopButtons.ColumnCount = 4;
			this.tlpTopButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpTopButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 671F));
			this.tlpTopButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
			this.tlpTopButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
			this.tlpTopButtons.Controls.Add(this.picClose, 3, 0);
			this.tlpTopButtons.Controls.Add(this.picMinimize, 2, 0);
			this.tlpTopButtons.Controls.Add(this.picSettings, 0, 0);
			this.tlpTopButtons.Dock = DockStyle.Fill;
			this.tlpTopButtons.Location = new Point(3, 3);
			this.tlpTopButtons.Name = "tlpTopButtons";
			this.tlpTopButtons.RowCount = 1;
			this.tlpTopButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpTopButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
			this.tlpTopButtons.Size = new Size(762, 24);
			this.tlpTopButtons.TabIndex = 0;
			// 
			// picClose
			// 
			this.picClose.Dock = DockStyle.Right;
			this.picClose.Image = (Image)resources.GetObject("picClose.Image");
			this.picClose.Location = new Point(3, 3);
			this.picClose.Name = "picClose";
			this.picClose.Size = new Size(19, 18);
			this.picClose.TabIndex = 3;
			this.picClose.TabStop = false;
			this.picClose.Click += new EventHandler(this.picClose_Click);
			// 
			// picMinimize
			// 
			this.picMinimize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.picMinimize.Image = (Image)resources.GetObject("picMinimize.Image");
			this.picMinimize.Location = new Point(40, 3);
			this.picMinimize.Name = "picMinimize";
			this.picMinimize.Size = new Size(19, 18);
			this.picMinimize.TabIndex = 2;
			this.picMinimize.TabStop = false;
			this.picMinimize.Visible = false;
			this.picMinimize.Click += new EventHandler(this.picMinimize_Click);
			// 
			// picSettings
			// 
			this.picSettings.Dock = DockStyle.Left;
			this.picSettings.Image = (Image)resources.GetObject("picSettings.Image");
			this.picSettings.Location = new Point(739, 3);
			this.picSettings.Name = "picSettings";
			this.picSettings.Size = new Size(20, 18);
			this.picSettings.TabIndex = 0;
			this.picSettings.TabStop = false;
			this.picSettings.Click += new EventHandler(this.picSettings_Click);
			// 
			// tlpRow1
			// 
			this.tlpRow1.ColumnCount = 3;
			this.tlpRow1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.tlpRow1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.tlpRow1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.tlpRow1.Controls.Add(this.lblVideos, 2, 1);
			this.tlpRow1.Controls.Add(this.lblTeamViewer, 1, 1);
			this.tlpRow1.Controls.Add(this.picVideos, 2, 0);
			this.tlpRow1.Controls.Add(this.picTeamViewer, 1, 0);
			this.tlpRow1.Controls.Add(this.picAnyDesk, 0, 0);
			this.tlpRow1.Controls.Add(this.lblAnyDesk, 0, 1);
			this.tlpRow1.Dock = DockStyle.Fill;
			this.tlpRow1.Location = new Point(3, 123);
			this.tlpRow1.Name = "tlpRow1";
			this.tlpRow1.RowCount = 2;
			this.tlpRow1.RowStyles.Add(new RowStyle(SizeType.Absolute, 140F));
			this.tlpRow1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpRow1.Size = new Size(762, 178);
			this.tlpRow1.TabIndex = 2;
			// 
			// lblVideos
			// 
			this.lblVideos.AutoSize = true;
			this.lblVideos.Dock = DockStyle.Top;
			this.lblVideos.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblVideos.ForeColor = Color.White;
			this.lblVideos.Location = new Point(3, 140);
			this.lblVideos.Name = "lblVideos";
			this.lblVideos.Size = new Size(248, 16);
			this.lblVideos.TabIndex = 5;
			this.lblVideos.Text = "סירטונים והדרכות (בקרוב)";
			this.lblVideos.TextAlign = ContentAlignment.MiddleCenter;
			this.lblVideos.Click += new EventHandler(this.clickOnItem);
			this.lblVideos.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblVideos.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// lblTeamViewer
			// 
			this.lblTeamViewer.AutoSize = true;
			this.lblTeamViewer.Dock = DockStyle.Top;
			this.lblTeamViewer.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblTeamViewer.ForeColor = Color.White;
			this.lblTeamViewer.Location = new Point(257, 140);
			this.lblTeamViewer.Name = "lblTeamViewer";
			this.lblTeamViewer.Size = new Size(248, 16);
			this.lblTeamViewer.TabIndex = 4;
			this.lblTeamViewer.Text = "Team Viewer";
			this.lblTeamViewer.TextAlign = ContentAlignment.MiddleCenter;
			this.lblTeamViewer.Click += new EventHandler(this.clickOnItem);
			this.lblTeamViewer.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblTeamViewer.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picVideos
			// 
			this.picVideos.Anchor = AnchorStyles.None;
			this.picVideos.Image = (Image)resources.GetObject("picVideos.Image");
			this.picVideos.Location = new Point(58, 3);
			this.picVideos.Name = "picVideos";
			this.picVideos.Size = new Size(138, 134);
			this.picVideos.TabIndex = 2;
			this.picVideos.TabStop = false;
			this.picVideos.Click += new EventHandler(this.clickOnItem);
			this.picVideos.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picVideos.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picTeamViewer
			// 
			this.picTeamViewer.Anchor = AnchorStyles.None;
			this.picTeamViewer.Image = (Image)resources.GetObject("picTeamViewer.Image");
			this.picTeamViewer.Location = new Point(312, 3);
			this.picTeamViewer.Name = "picTeamViewer";
			this.picTeamViewer.Size = new Size(138, 134);
			this.picTeamViewer.TabIndex = 1;
			this.picTeamViewer.TabStop = false;
			this.picTeamViewer.Click += new EventHandler(this.clickOnItem);
			this.picTeamViewer.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picTeamViewer.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picAnyDesk
			// 
			this.picAnyDesk.Anchor = AnchorStyles.None;
			this.picAnyDesk.Image = (Image)resources.GetObject("picAnyDesk.Image");
			this.picAnyDesk.Location = new Point(566, 3);
			this.picAnyDesk.Name = "picAnyDesk";
			this.picAnyDesk.Size = new Size(138, 134);
			this.picAnyDesk.SizeMode = PictureBoxSizeMode.StretchImage;
			this.picAnyDesk.TabIndex = 0;
			this.picAnyDesk.TabStop = false;
			this.picAnyDesk.Click += new EventHandler(this.clickOnItem);
			this.picAnyDesk.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.picAnyDesk.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// lblAnyDesk
			// 
			this.lblAnyDesk.AutoSize = true;
			this.lblAnyDesk.Dock = DockStyle.Top;
			this.lblAnyDesk.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
			this.lblAnyDesk.ForeColor = Color.White;
			this.lblAnyDesk.Location = new Point(511, 140);
			this.lblAnyDesk.Name = "lblAnyDesk";
			this.lblAnyDesk.Size = new Size(248, 16);
			this.lblAnyDesk.TabIndex = 3;
			this.lblAnyDesk.Text = "Any desk";
			this.lblAnyDesk.TextAlign = ContentAlignment.MiddleCenter;
			this.lblAnyDesk.Click += new EventHandler(this.clickOnItem);
			this.lblAnyDesk.MouseEnter += new EventHandler(this.MouseEnterOnItem);
			this.lblAnyDesk.MouseLeave += new EventHandler(this.MouseLeaveOnItem);
			// 
			// picLogo
			// 
			this.picLogo.Anchor = AnchorStyles.None;
			this.picLogo.BackgroundImageLayout = ImageLayout.Center;
			this.picLogo.Image = (Image)resources.GetObject("picLogo.Image");
			this.picLogo.Location = new Point(293, 33);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new Size(182, 84);
			this.picLogo.TabIndex = 1;
			this.picLogo.TabStop = false;
			this.picLogo.Click += new EventHandler(this.picLogo_Click);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			this.ClientSize = new Size(768, 516);
			this.Controls.Add(this.tlpMain);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.Name = "frmMain";
			this.RightToLeft = RightToLeft.Yes;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "דוקטור - מרכז תמיכה";
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.ssMainStript.ResumeLayout(false);
			this.ssMainStript.PerformLayout();
			this.tlpRow2.ResumeLayout(false);
			this.tlpRow2.PerformLayout();
			((ISupportInitialize)(this.picChat)).EndInit();
			((ISupportInitialize)(this.picServiceCall)).EndInit();
			((ISupportInitialize)(this.picRepairDB)).EndInit();
			((ISupportInitialize)(this.picCloseProcesses)).EndInit();
			this.tlpTopButtons.ResumeLayout(false);
			((ISupportInitialize)(this.picClose)).EndInit();
			((ISupportInitialize)(this.picMinimize)).EndInit();
			((ISupportInitialize)(this.picSettings)).EndInit();
			this.tlpRow1.ResumeLayout(false);
			this.tlpRow1.PerformLayout();
			((ISupportInitialize)(this.picVideos)).EndInit();
			((ISupportInitialize)(this.picTeamViewer)).EndInit();
			((ISupportInitialize)(this.picAnyDesk)).EndInit();
			((ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
