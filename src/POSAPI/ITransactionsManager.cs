/*
 * Declares the COM-visible contract for storing and voiding transactions and for updating, closing
 * and checking payment on a table's bill. The storing and bill-update methods each come in a
 * Decimal and a Double form with the same parameters.
 */
using System;
using System.Runtime.InteropServices;



namespace POSAPI
{
    /// <summary>
    /// With no InterfaceType attribute, COM interop exposes this interface as dual, unlike the
    /// dispatch-only events interface.
    /// </summary>
    [Guid("E19F3481-7DEE-4499-BD00-A66D32B68A14")]
    public interface ITransactionsManager
    {
        APITransactionResult StoreTransaction (String TransactionId, String RetailId, String ReceiptNumber, 
            DateTime TransactionTimestamp, String SalesInfo, Decimal SalesAmount, Decimal ServiceTaxAmount, 
            Decimal SalesTaxAmount, Decimal BillDiscountAmount, Decimal OtherCharges,
            Decimal AmtA, Decimal AmtB, Decimal AmtC);

        APITransactionResult VoidTransaction (String TransactionId);
        APITransactionResult StoreTransactionDouble(String TransactionId, String RetailId, String ReceiptNumber,
            DateTime TransactionTimestamp, String SalesInfo, Double SalesAmount, Double ServiceTaxAmount,
            Double SalesTaxAmount, Double BillDiscountAmount, Double OtherCharges,
            Double AmtA, Double AmtB, Double AmtC);
        void Init();

        void NewOrUpdateBill(String TableNo, String BillNo, DateTime TransactionTimestamp, String SalesInfo, Decimal SalesAmount, Decimal ServiceTaxAmount, Decimal ServiceChgAmount, Decimal SubtotalAmount);
        void NewOrUpdateBillDouble(String TableNo, String BillNo, DateTime TransactionTimestamp, String SalesInfo, Double SalesAmount, Double ServiceTaxAmount, Double ServiceChgAmount, Double SubtotalAmount);
        void CloseBill(string TableNo, int PosPaymentMode);
        
        /// <summary>
        /// Returns the same result type that PaymentUpdateEvent delivers, so a caller can poll a
        /// table's payment status as well as receive it through the event.
        /// </summary>
        APIPaymentResult CheckPaymentStatus(string TableNo);
    }
}
