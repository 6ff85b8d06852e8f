/*
 * Opens the service call form for the chosen installation. ShowDialog opens a Jet connection to
 * the stored database path, loads the active clinics into clsClinic objects and passes them with
 * the client ID to frmSendServiceCall. Init must be called first to supply the path and the client
 * ID. ShowDialog returns false on every path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;




namespace DoctorSupportCenter
{
    /// <summary>
    /// One clinic row, holding its number, name and first phone field.
    /// </summary>
    class clsClinic
    {
        public clsClinic(int id, string name = "", string phone = "")
        {
            ID = id;
            Name = name;
            Phone = phone;
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }


    class clsSendServiceCall
    {
        /// <summary>
        /// Rebuilt by FillClinics each time the dialog opens. It is empty when no table comes back.
        /// If the query throws, it keeps its previous value, which is null the first time.
        /// </summary>
        List<clsClinic> m_Clinics;
        private string m_ClientID = "";

        private string m_strPathToMDB;

        private void FillClinics(syteTor.velsaRix.clsVelsaRix conn)
        {
            try
            {
                // Only rows with status 0 are loaded. Columns are read by position below, so the
                // select order (name, phone, number) must match dr[0], dr[1] and dr[2].
                string strQuery = "Select CLINIC_NAME, Tel1,CLINIC_NUM FROM HAG_T_CLINIC where CLINIC_STATUS = 0";

                System.Data.DataSet ds = conn.GetDataSet(strQuery, "a");
                m_Clinics = new List<clsClinic>();

                if ((ds != null) && (ds.Tables.Count > 0))
                {
                    System.Data.DataTable dt = ds.Tables[0];
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        m_Clinics.Add(new clsClinic( syteTor.velsaRix.clsVelsaRix.ConvertToInt(dr[2]) , syteTor.velsaRix.clsVelsaRix.ConvertToString(dr[0]), syteTor.velsaRix.clsVelsaRix.ConvertToString(dr[1])));
                    }
                }
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
        }

        public void Init(string ClientID, string strPathToMDB)
        {
            m_strPathToMDB = strPathToMDB;
            m_ClientID = ClientID;
        }

        public bool   ShowDialog()
        {
            bool bOk = false;
            try
            {

                syteTor.velsaRix.clsVelsaRix conn = new syteTor.velsaRix.clsVelsaRix();

                // Opens with an empty user and password as a Jet database. A false result shows a
                // warning and skips the form.
                bool bConnectionOk = conn.Init(m_strPathToMDB, "", "", syteTor.velsaRix.enmDWCTypeDB.edwctdb_Access);

                if (!bConnectionOk)
                {
                    MessageBox.Show(string.Format("Database {0} isn't open",m_strPathToMDB), "DoctorSupportCenter", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return bOk;
                }
                
                
                frmSendServiceCall f = new frmSendServiceCall();

                // Clinics are loaded before f.Init so that the form receives the filled list.
                FillClinics(conn);

                f.Init( m_ClientID, m_Clinics);
                f.ShowDialog();

                // Close runs only once the modal form returns, so the connection stays open while
                // the user works in the form.
                conn.Close();
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return bOk;
        }
    }
}
