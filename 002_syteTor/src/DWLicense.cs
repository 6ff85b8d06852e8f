/*
 * Exposes license data to late-bound COM clients. GetLicenseData loads every license entry once
 * through clsDWLicenseInfo, then returns the entry at the requested index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace syteTor
{
    [
        Guid("5F7DC918-33A5-4EC9-B289-3C2E72B46CDA"),
        ComVisible(true)
    ]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDWLicense
    {
        [DispId(1)]
        String GetLicenseData(String connectionString, Int32 typeDB, Int32 typeData);
    }

    [
        Guid("15053123-17B6-4BFC-9452-C15100AB4260"),
        ClassInterface(ClassInterfaceType.None),
        ComVisible(true)
    ]
    public class DWLicense: IDWLicense
    {
        private List<String> _licenseInfo = null;
        public DWLicense()
        {

        }

        public String GetLicenseData(String connectionString, Int32 typeDB, Int32 typeData)
        {
            if (_licenseInfo == null)
            {
                // Loaded only on the first call. Later calls reuse the cached list and ignore
                // connectionString and typeDB.
                _licenseInfo = new dwLicenceInfo.clsDWLicenseInfo().GetAllLicenseData(connectionString, typeDB);
            }

            // A null list or an index past the end gives an empty string. For example, with three
            // entries a typeData of 3 returns "".
            if (_licenseInfo == null || _licenseInfo.Count <= typeData)
            {
                return "";
            }
            return _licenseInfo[typeData];
        }
    }
}
