// Example: prints the active clinics of a doctorwn.mdb and its client ID.
// Usage: ActiveClinics.exe <path to doctorwn.mdb>
using System;
using System.Data;
using syteTor.velsaRix;

class Program
{
    static int Main(string[] args)
    {
        string mdb = args[0];
        var conn = new clsVelsaRix();
        if (!conn.Init(mdb, "", "", enmDWCTypeDB.edwctdb_Access))
            return 1;
        DataSet ds = conn.GetDataSet("SELECT CLINIC_NUM, CLINIC_NAME, Tel1 FROM HAG_T_CLINIC WHERE CLINIC_STATUS = 0", "a");
        if (ds == null)
        {
            Console.WriteLine(conn.GetLastError());
            return 1;
        }
        foreach (DataRow dr in ds.Tables["a"].Rows)
            Console.WriteLine("{0}\t{1}\t{2}", dr[0], dr[1], dr[2]);

        // The COM host's part: it creates the class and calls it through its dispatch interface.
        var license = (syteTor.IDWLicense)Activator.CreateInstance(typeof(syteTor.DWLicense));
        Console.WriteLine("Client ID: " + license.GetLicenseData(mdb, (int)enmDWCTypeDB.edwctdb_Access, 2));
        return 0;
    }
}
