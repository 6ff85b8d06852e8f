/*
 * Loads all licence fields for a database once, at construction, and returns single fields by
 * position, using the enum value as the list index.
 */
using System;
using System.Collections.Generic;

namespace DoctorSupportCenter
{
    class clsLicenceData
    {
        /// <summary>
        /// Null if loading failed. Every lookup then throws inside GetLicenseInfo and returns an
        /// empty string.
        /// </summary>
        List<string> m_LicenceInfo;

        /// <summary>
        /// The values are list indexes, so the extended entries from 150 to 153 are only found when
        /// the loaded list has at least 154 items.
        /// </summary>
        internal enum enmTypeLicenseData
        {
                        etld_Unknown = 0,
            etld_GUID = 1,
            etld_ClientID = 2,
            etld_ExpireDate = 3,
            etld_ModulesEnable = 4,
            etld_Count = 5,
            etld_extDBType = 150,
            etld_extDBMainName = 151,
            etld_extDBDirectConnectionString = 152,
            etld_extIsDBEmpty = 153,
        }

        public clsLicenceData(string strPAthToMDB)
        {
            try
            {
                dwLicenceInfo.clsDWLicenseInfo lc = new dwLicenceInfo.clsDWLicenseInfo();
                m_LicenceInfo = lc.GetAllLicenseData(strPAthToMDB);
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

        }

        public string GetLicenseInfo(clsLicenceData.enmTypeLicenseData type)
        {

            string strRes = "";

            try
            {
                // An index past the end of the list throws and yields an empty string. For
                // example, etld_extDBType (150) on a list of 6 items returns an empty string.
                strRes =  m_LicenceInfo[((int)type)];
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return strRes;
        }

    }
}
