using MOF_CLASSES;

namespace ManageabilityStack
{
    /// <summary>
    /// Network Access Control (NAC) refers to a collection of systems whose job is to allow or disallow 
    /// network access to end users, based on the compliance of their end-systems with Intel AMT policies. 
    /// Examples of NAC vendors include Microsoft, Cisco, and Symantec. 
    /// NAC designs consist of a set of agents (running in Microsoft Windows) and server side rules. 
    /// Intel AMT adds a new element to such NAC designs known as the Endpoint Access Control (EAC) interface.
    /// </summary>
    public class AmtNetworkAccessControlAdmin
    {
        #region Constructors

        // Wsman related
        private AmtSystem system;
        private EndpointAccessControlAdminService EACA;

        // Cached params
        private bool GetEACStatusCache = false;
        /// <summary>
        /// A separate flag is needed because false is a valid cached status. The flag, not the
        /// value, says whether the cache holds data.
        /// </summary>
        private bool GetEACStatusCached = false;
        /// <summary>
        /// Null means nothing is cached. Otherwise it holds the boxed handle (uint) at index 0 and
        /// the specified flag (bool) at index 1, and GetPosture unboxes in that order.
        /// </summary>
        private object[] GetPostureCache = null;

        public AmtNetworkAccessControlAdmin(AmtSystem system, EndpointAccessControlAdminService eaca)
        {
            this.system = system;
            this.EACA = eaca;
        }

        public void Dispose()
        {
            // Nulling the field after disposal makes a second Dispose call do nothing.
            if (EACA != null) EACA.Dispose();
            EACA = null;
        }

        #endregion

        /// <summary>
        /// Clear all cached data.
        /// </summary>
        public void ClearCache()
        {
            GetEACStatusCached = false;
            GetPostureCache = null;
        }

        /// <summary>
        /// Fetch all cashed data.
        /// </summary>
        public void FetchCache()
        {
            // Get all the settings and cache them.
            bool a;
            // Return statuses are ignored here. A failed read simply leaves that cache empty, so
            // the next call goes to the device again.
            GetEACStatus(out a);
            uint b;
            bool c;
            GetPosture(out b, out c);
        }

        /// <summary>
        /// Get EAC status
        /// </summary>
        public AmtCallStatus GetEACStatus(out bool enabled)
        {
            // A cache hit reports SUCCESS without contacting the device. The cached value stays
            // until ClearCache or a successful EnableEAC.
            if (GetEACStatusCached == true) { enabled = this.GetEACStatusCache; return AmtCallStatus.SUCCESS; }
            AmtCallStatus status = (AmtCallStatus)EACA.GetEACStatus(out enabled);
            // Only successful reads are cached, so a failed call is retried on the next request.
            if (status == AmtCallStatus.SUCCESS) { GetEACStatusCache = enabled; GetEACStatusCached = true; }
            return status;
        }

        /// <summary>
        /// Set EAC enabled.
        /// </summary>
        public AmtCallStatus EnableEAC(bool enabled)
        {
            AmtCallStatus status = (AmtCallStatus)EACA.EnableEAC(enabled);
            // The cache is invalidated instead of set to the requested value, so the next read
            // reflects what the device actually reports.
            if (status == AmtCallStatus.SUCCESS) { GetEACStatusCached = false; }
            return status;
        }

        /// <summary>
        /// Update the posture state of the AMT partition.
        /// </summary>
        public AmtCallStatus UpdatePostureState(PostureUpdateType postureUpdate)
        {
            // The posture state is not cached, so neither cache needs invalidating here.
            AmtCallStatus status = (AmtCallStatus)EACA.UpdatePostureState(postureUpdate);
            return status;
        }

        /// <summary>
        /// Get NAC posture params
        /// </summary>
        public AmtCallStatus GetPosture(out uint signCertificateHandle, out bool signCertificateHandleSpecified)
        {
            // The casts must match the element order and types written when the cache is filled
            // below.
            if (GetPostureCache != null) { signCertificateHandle = (uint)GetPostureCache[0]; signCertificateHandleSpecified = (bool)GetPostureCache[1]; return AmtCallStatus.SUCCESS; }
            AmtCallStatus status = (AmtCallStatus)EACA.GetPostureSigner(out signCertificateHandle, out signCertificateHandleSpecified);
            if (status == AmtCallStatus.SUCCESS) { GetPostureCache = new object[] { signCertificateHandle, signCertificateHandleSpecified }; }
            return status;
        }
        /// <summary>
        /// Set NAC posture params
        /// </summary>
        public AmtCallStatus SetPostureSigner(uint signCertificateHandle, bool signCertificateHandleSpecified)
        {
            AmtCallStatus status = (AmtCallStatus)EACA.SetPostureSigner(signCertificateHandle, signCertificateHandleSpecified);
            // A failed set keeps the previous cached signer.
            if (status == AmtCallStatus.SUCCESS) { GetPostureCache = null; }
            return status;
        }
    }
}
