/*
 * Declares a dispatch-only COM callback interface that notifies a sink of bill requests, payments
 * in progress and payment results.
 */
using System;
using System.Runtime.InteropServices;

namespace POSAPI
{
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("E19F3481-7DEE-4499-BD00-A66D32B68A15")]
    public interface ITransactionsEvents
    {
        void BillRequestEvent(String tableNo);
        void PaymentUpdateEvent(APIPaymentResult payment);    
        void PaymentInProgressEvent(String tableNo);
    }
}
