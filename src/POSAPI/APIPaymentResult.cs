/*
 * Carries the outcome of one table-bill payment as public fields, with a fixed Guid so COM clients
 * see a stable class identifier.
 */
using System;
using System.Runtime.InteropServices;

namespace POSAPI {
    [Guid("0c6cbdf5-fd54-4199-9c39-9bc151cb73bf")]
    public class APIPaymentResult {
        public string TableNo;
        public string BillNo;
        public bool MYEGPaymentSuccess;
        public string CCNO;
        public string CCExpDate;
        public string MerchantId;
        public string TxCode;
        public DateTime MYEGPaymentTimeStamp;
        public decimal MYEGPaidAmount;
        public string MYEGPaymentStatus;
    }
}
