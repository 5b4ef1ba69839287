/*
 * Reports one transaction outcome. Succes starts as true, so callers must clear it on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace POSAPI {
    [Guid("8137B12F-F778-4628-B77A-1FAF35FCE896")]
    public class APITransactionResult {
        public string RegisterId;
        public bool Succes = true;
        public string ErrorMessage;
    }
}
