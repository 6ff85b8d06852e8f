/*
 * A disposable class whose public Dispose calls the overridable Dispose(bool) with true and then
 * suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace dwLicenceInfo
{
    public class clsDWLicenseInfo :IDisposable
    {
        public clsDWLicenseInfo()
        {
         }

        #region dispose

        private void Cleanup()
        {

        }

        /// <summary>
        /// Subclasses override this to release resources; disposing is true when it is called from
        /// Dispose().
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
