using System;

namespace Auditing {
   /// <summary>
   /// Holds one table bill. No rule in this type links SalesAmount, ServiceTaxAmount,
   /// ServiceChgAmount and SubtotalAmount.
   /// </summary>
   class TransactionRecord {
        public string BillId;
        public string TableNo;
        public string BillNo;
        public DateTime BillTimestamp;
        public string SalesInfo;
        public decimal SalesAmount;
        public decimal ServiceTaxAmount;
        public decimal ServiceChgAmount;
        public decimal SubtotalAmount;
        public int PosPaymentMode;
        public string DongleId;
    }
    /// <summary>
    /// Holds one sales transaction. AmtA, AmtB and AmtC are stored as given; nothing here
    /// derives them.
    /// </summary>
    class TransactionDetail {
        public string TransactionId;
        public string RetailId;
        public string ReceiptNumber;
        public DateTime TransactionTimestamp;
        public string SalesInfo;
        public string RegisterId;
        public decimal SalesAmount;
        public decimal ServiceTaxAmount;
        public decimal SalesTaxAmount;
        public decimal BillDiscountAmount;
        public decimal OtherCharges;
        public decimal AmtA;
        public decimal AmtB;
        public decimal AmtC;
        public string DongleId;
    }
}
