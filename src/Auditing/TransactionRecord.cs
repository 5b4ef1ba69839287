using System;

namespace Auditing {
   /// <summary>
   /// Holds the header totals of one transaction. No rule in this type links Subtotal, Tax,
   /// Discount and Total.
   /// </summary>
   class TransactionRecord {
        public string ReceiptCode;
        public string Description;
        public string Reference;
        public DateTime TransactionDate;
        public string Remarks;
        public decimal Subtotal;
        public decimal Tax;
        public decimal Discount;
        public decimal Total;
        public int ItemCount;
        public string Notes;
    }
    /// <summary>
    /// Holds the amounts for one transaction detail. Paid, Due and Change are stored as given;
    /// nothing here derives them.
    /// </summary>
    class TransactionDetail {
        public string Code;
        public string Title;
        public string Category;
        public DateTime CreatedDate;
        public string Summary;
        public string Reference;
        public decimal Gross;
        public decimal Net;
        public decimal Tax;
        public decimal Fee;
        public decimal Balance;
        public decimal Paid;
        public decimal Due;
        public decimal Change;
        public string Owner;
    }
}
