/*
 * File and registry helpers shared by the other classes. DeleteFile and MoveFile judge success by
 * checking the file system after acting, and they log errors instead of throwing.
 * GetDoctorInstances reads the installation folders registered by the medical system.
 * LoadListExeFiles builds a sorted, de-duplicated list of upper-case program names from a fixed
 * set plus every .exe found under a folder, and writes it to a text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DoctorSupportCenter
{
    class clsSystemFunctions
    {
        /// <summary>
        /// Returns true when the file is gone afterwards, including when it never existed, so
        /// callers use it to clear a path before writing. Returns false if the file is locked or
        /// access is denied.
        /// </summary>
        internal static bool DeleteFile(string FullFileName)
        {
            try
            {
                if (File.Exists(FullFileName))
                {
                    File.Delete(FullFileName);
                }

                return !File.Exists(FullFileName);
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }


        /// <summary>
        /// Replaces any existing destination. Returns false when the source is missing, or when the
        /// move leaves the files in any state other than moved.
        /// </summary>
        internal static bool MoveFile(string source, string dest)
        {
            try
            {
                if (!File.Exists(source))
                {
                    syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, "File {0} not found ", source);
                    return false;
                }

                if (File.Exists(dest))
                {
                    // File.Move throws when the destination already exists, so the destination is
                    // removed first.
                    File.Delete(dest);
                }

                System.IO.File.Move(source, dest);

                // Both checks must hold. For example, a move that left the source file behind
                // counts as a failure.
                return File.Exists(dest) && !File.Exists(source);
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;

        }


        /// <summary>
        /// Returns the folders of registered workplaces, an empty list when there are none, or null
        /// if reading throws.
        /// </summary>
        internal static List<string> GetDoctorInstances()
        {
            try
            {
                List<string> DocPath = new List<string>();
                // When only the count value is missing, the default 0 means no workplace keys are
                // read.
                object o1 = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn", "NumInstanses", 0);
                int NumInstanses = syteTor.velsaRix.clsVelsaRix.ConvertToInt(o1);


                for (int i = 0; i < NumInstanses; i++)
                {


                    // Workplace subkeys are named by a four-digit zero-padded index; for example,
                    // i = 7 reads WorkPlaces\0007.
                    o1 = Microsoft.Win32.Registry.GetValue(string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn\WorkPlaces\{0:0000}", i), "Folder", "");
                    string strResult = syteTor.velsaRix.clsVelsaRix.ConvertToString(o1);

                    // Workplaces with an empty folder value are skipped, so the returned list can
                    // be shorter than the stored count.
                    if (strResult.Length > 0)
                    {
                        DocPath.Add(strResult);
                    }
                }

                return DocPath;

            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return null;
        }



        /// <summary>
        /// There is no try here, so a missing or inaccessible folder makes Directory.GetFiles throw
        /// to the caller.
        /// </summary>
        internal static void LoadListExeFiles(string path)
        {
            
            string[] files = Directory.GetFiles(path, "*.exe", SearchOption.AllDirectories);
            // Names are upper-cased before they are added, so the set compares them without regard
            // to case, and a name added twice is kept once.
            HashSet<string> hset = new HashSet<string>();

            hset.Add("DocMsngr.exe".ToUpper());
            hset.Add("Xray.exe".ToUpper());
            hset.Add("SMSManager.exe".ToUpper());
            hset.Add("SendServiceCall.exe".ToUpper());
            hset.Add("SendMsgSrv.exe".ToUpper());
            hset.Add("Sendmail.exe".ToUpper());
            hset.Add("ProccessEventNotifier.exe".ToUpper());
            hset.Add("ICOLOC_TBL.EXE".ToUpper());
            hset.Add("Fix_TRTEX_Records.exe".ToUpper());
            hset.Add("EXAM.exe".ToUpper());
            hset.Add("DBViewer.exe".ToUpper());
            hset.Add("CupaBank.exe".ToUpper());
            hset.Add("Arrange_Cases.exe".ToUpper());
            hset.Add("UPDM.exe".ToUpper());
            hset.Add("TEL.EXE".ToUpper());
            hset.Add("PHISIO.EXE".ToUpper());
            hset.Add("Mehiron.exe".ToUpper());
            hset.Add("BITUAH05.exe".ToUpper());
            hset.Add("BITUAH.exe".ToUpper());
            hset.Add("hozim.exe".ToUpper());
            hset.Add("nihul_sahar.exe".ToUpper());
            hset.Add("rdbSCADUAL.exe".ToUpper());
            hset.Add("tipulim.exe".ToUpper());
            hset.Add("WalkIn.exe".ToUpper());
            hset.Add("ClinicPar.exe".ToUpper());
            hset.Add("CrossDay.exe".ToUpper());
            hset.Add("Xray.exe".ToUpper());
            hset.Add("RepExcel.exe".ToUpper());
            hset.Add("DocReportViewer.exe".ToUpper());
            hset.Add("ReportObjectBrokerLib.exe".ToUpper());
            hset.Add("DocTigmul.exe".ToUpper());
            hset.Add("PhoneMessage.exe".ToUpper());
            hset.Add("reminder.exe".ToUpper());
            hset.Add("Doctele.exe".ToUpper());

            hset.Add("Scanora.exe".ToUpper());
            hset.Add("TreatmentsReports.exe".ToUpper());
            hset.Add("MedicineApp.exe".ToUpper());
            hset.Add("MedTable.exe".ToUpper());


            foreach (var file in files)
            {
                try
                {
                    // Only the file name is kept, so programs with the same name in different
                    // subfolders count once.
                    hset.Add(Path.GetFileName(file).ToUpper());
                }
                catch { }
            }


            List<string> list = hset.ToList();
            list = list.OrderBy(q => q).ToList();

            // Writes one name per line to a fixed path on the C: drive and replaces any earlier
            // file there.
            File.WriteAllLines(@"c:\doctorprocesses.txt", list);

        }

    }
}
