/*
 * Keeps the known installation folders, the last used folder and the last clinic in a registry key
 * under the local machine hive, and fills a combo box from them. FillDoctorInstances merges three
 * sources into one dictionary: folders saved earlier, folders listed in the system's own workplace
 * registry entries, and the last used folder. Only folders that contain the database file are
 * kept. SaveDoctorPaths writes the dictionary and the selected folder back. GetValue and SetValue
 * are static but the dictionary is per instance, so filling and saving must use the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using syteTor;

namespace DoctorSupportCenter
{
    class clsSettings
    {
        private static readonly string RegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorSupportCenter";
        private static readonly string RegistryValue_AllDoctorPaths = "AllDoctorPaths";
        private static readonly string RegistryValue_LastUsedDoctorPath = "LastUsedDoctorPath";
        private static readonly string RegistryValue_LastUsedClinicID = "LastUsedClinicID";

        public enum enmValue
        {
            AllDoctorPaths,
            LastUsedDoctorPath,
            LastUsedClinicID
        }


        /// <summary>
        /// Returns a string for the last path, a string array or null for the path list, and for
        /// the clinic ID either the stored value or a default. It also returns null on error.
        /// </summary>
        public static object GetValue(enmValue valueType)
        {
            try
            {
                object oResult = null;

                switch (valueType)
                {
                    case enmValue.LastUsedDoctorPath :
                        oResult = Microsoft.Win32.Registry.GetValue(RegistryKey, RegistryValue_LastUsedDoctorPath, "");
                    // Registry.GetValue returns null when the key itself is missing and the given
                    // default when only the value is missing, so both cases end as an empty
                    // string.
                    if (oResult == null)  oResult = "";
                    break;
                    case enmValue.AllDoctorPaths:
                     // A missing key or value gives null here. FillDoctorInstances treats null as
                     // an empty list.
                     oResult = Microsoft.Win32.Registry.GetValue(RegistryKey, RegistryValue_AllDoctorPaths, null);
                    break;

                    case enmValue.LastUsedClinicID:
                     // When only the value is missing the result is the string "-1", but when the
                     // key is missing it is the integer -1, so callers can get either type.
                     oResult = Microsoft.Win32.Registry.GetValue(RegistryKey, RegistryValue_LastUsedClinicID, "-1");
                      if (oResult == null)  oResult = -1;
                    break;
                }


                return oResult;
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return null;
        }


        /// <summary>
        /// Always returns an empty string. Failures are only logged.
        /// </summary>
        public static string SetValue(enmValue valueType, object value)
        {
            string strRes = "";
            try
            {
                switch (valueType)
                {
                    case enmValue.LastUsedDoctorPath :
                         // The registry value kind is inferred from the object's type: a string is
                         // stored as a string value and an int as a DWORD.
                         Microsoft.Win32.Registry.SetValue(RegistryKey, RegistryValue_LastUsedDoctorPath, value);
                        break;

                    case enmValue.LastUsedClinicID:
                         Microsoft.Win32.Registry.SetValue(RegistryKey, RegistryValue_LastUsedClinicID, value);
                        break;

                    case enmValue.AllDoctorPaths:
                         // Stored as a multi-string value, which GetValue reads back as a string
                         // array.
                         Microsoft.Win32.Registry.SetValue(RegistryKey, RegistryValue_AllDoctorPaths, value, Microsoft.Win32.RegistryValueKind.MultiString);
                        break;

                }
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return strRes;
        }


        /// <summary>
        /// The key is the lower-cased, trimmed path and the value is its spelling. The same folder
        /// written with different case or extra trailing backslashes is kept once, and the spelling
        /// added last wins.
        /// </summary>
        Dictionary<string, string> m_dPaths = new Dictionary<string, string>();

        /// <summary>
        /// The order of adding decides which spelling is kept: saved paths first, then workplace
        /// folders, then the last used folder.
        /// </summary>
        public void FillDoctorInstances(ComboBox cmb)
        {
            try
            {
                string[] strPathsInRegistry = GetValue(enmValue.AllDoctorPaths) as string[];
                if (strPathsInRegistry != null)
                {
                    for (int i = 0; i < strPathsInRegistry.Count(); i++)
                    {
                        AddItemToMemory(strPathsInRegistry[i]);
                    }
                }

                List<string> strPaths = clsSystemFunctions.GetDoctorInstances();
              

                if (strPaths != null && strPaths.Count > 0)
                {
                    for (int i = 0; i < strPaths.Count; i++)
                    {
                        AddItemToMemory(strPaths[i]);
                    }
                }


                // The last used folder is added too, so it can be shown and selected even when
                // neither list has it, as long as its database file exists.
                string strLastUsedDoctorPath = syteTor.velsaRix.clsVelsaRix.ConvertToString(GetValue(enmValue.LastUsedDoctorPath));
                AddItemToMemory(strLastUsedDoctorPath);

                FillComboFromDictionary(cmb, strLastUsedDoctorPath);

            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
        }

        /// <summary>
        /// Accepts a folder only if it contains doctorwn.mdb. For example, C:\Doc\\ is trimmed to
        /// C:\Doc and checked as C:\Doc\doctorwn.mdb. Returns false and adds nothing otherwise.
        /// </summary>
        public bool AddItemToMemory(string path)
        {
            try
            {
                path = fixPath(path);

                string sFileName = path + @"\doctorwn.mdb";
                if (File.Exists(sFileName))
                {
                    m_dPaths[path.ToLower()] = path;
                    return true;
                }
            }
            catch (Exception exp)
            {
              syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }

        /// <summary>
        /// Adds every known path and then one fixed extra text item last. The match with
        /// selectedpath ignores case; with no match nothing is selected. A null selectedpath throws
        /// and is logged, which leaves the list without the extra item.
        /// </summary>
        public void FillComboFromDictionary(ComboBox cmb, string selectedpath)
        {
            try
            {
                int index = -1;
                cmb.Items.Clear();

                foreach (KeyValuePair<string, string> path in m_dPaths)
                {

                    int ia = cmb.Items.Add(path.Value);

                    if (selectedpath.ToLower() == path.Value.ToLower())
                    {
                        index = ia;
                    }

                }

                cmb.Items.Add("<בחר ...>");

                if (index > -1)
                {
                        cmb.SelectedIndex = index;
                }


            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
        }


      

       /// <summary>
       /// Removes all trailing backslashes. For example, C:\Doc\\ becomes C:\Doc, and a lone
       /// backslash becomes an empty string.
       /// </summary>
       private string fixPath(string data)
        {
            try
            {
                while (data.Length > 0 && data[data.Length - 1] == '\\')
                {
                    data = data.Substring(0, data.Length - 1);
                }


            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }


            return data;
        }

       /// <summary>
       /// Saves every path in the dictionary, not only the selected one. FillDoctorInstances must
       /// run on the same instance first, or an empty array overwrites the stored list.
       /// </summary>
       public void SaveDoctorPaths(string strSelectedPaths)
       {
           SetValue(enmValue.AllDoctorPaths, m_dPaths.Values.ToArray());
           SetValue(enmValue.LastUsedDoctorPath, strSelectedPaths);
       }




    }
}
