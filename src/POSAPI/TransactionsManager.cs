using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Auditing;
using FirebirdSql.Data.FirebirdClient;

namespace POSAPI
{
    public delegate void BillRequestEventHandler(String tableNo);
    public delegate void PaymentUpdateEventHandler(APIPaymentResult payment);
    public delegate void PaymentInProgressEventHandler(String tableNo);

    /// <summary>
    /// The COM class that the POS program creates. Transactions go to SignedReportSender's queue,
    /// bills to AuditLogger's; Init listens for the e-wallet side's BILLREQUEST events and passes
    /// them on as COM events and TCP messages.
    /// </summary>
    [Guid("17418e5f-346a-4db3-8ee6-f4c55a41b4cd")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ITransactionsEvents))]
    public class TransactionsManager : ITransactionsManager
    {
        public event BillRequestEventHandler BillRequestEvent;
        public event PaymentUpdateEventHandler PaymentUpdateEvent;
        public event PaymentInProgressEventHandler PaymentInProgressEvent;
        private FbRemoteEvent _FbRemoteEvent = null;
        // The latest payment result per table number, kept for CheckPaymentStatus.
        private readonly Dictionary<String, APIPaymentResult> _Payments = new Dictionary<String, APIPaymentResult>();

        /// <summary>
        /// Queues one TransactionDetail for SignedReportSender and returns at once. The result
        /// carries the register id only when the detail was queued, and each gate below returns
        /// before anything is queued.
        /// </summary>
        public APITransactionResult StoreTransaction(String TransactionId, String RetailId, String ReceiptNumber,
            DateTime TransactionTimestamp, String SalesInfo, Decimal SalesAmount, Decimal ServiceTaxAmount,
            Decimal SalesTaxAmount, Decimal BillDiscountAmount, Decimal OtherCharges,
            Decimal AmtA, Decimal AmtB, Decimal AmtC)
        {
            APITransactionResult _Result = new APITransactionResult();
            // The static constructor sets ConnectionString.
            SignedReportSender _SignedReportSender = SignedReportSender.GetInstance();
            // The EMS gate comes first, before the start of the call is even logged, and it sets
            // only ErrorMessage.
            if (String.Equals(LicenseStore.GetEMSConfig(), StringTable.GetString110(), StringComparison.OrdinalIgnoreCase))
            {
                _Result.ErrorMessage = StringTable.GetString111();
                WriteEventLog(_Result.ErrorMessage);
                return _Result;
            }
            WriteEventLog(StringTable.GetString112());
            if (String.IsNullOrEmpty(LicenseStore.ConnectionString))
            {
                _Result.Succes = false;
                _Result.ErrorMessage = StringTable.GetString113();
                WriteEventLog(_Result.ErrorMessage);
                return _Result;
            }
            // SalesInfo is cut to its first 8000 characters, so 9000 characters keep indexes 0 to
            // 7999; null passes through.
            if (SalesInfo != null && SalesInfo.Length > 8000)
            {
                WriteEventLog(StringTable.GetString114());
                SalesInfo = SalesInfo.Substring(0, 8000);
            }
            // This TransactionId is logged and answered with the default result, and nothing is
            // queued.
            if (TransactionId == StringTable.GetString115())
            {
                WriteEventLog(StringTable.GetString116());
                return _Result;
            }
            // GetMachineCode works from LicenseStore.DongleSerial, so the serial is read into it
            // first.
            LicenseStore.DongleSerial = LicenseStore.ReadDongleSerial();
            String _RegisterId = LicenseStore.GetMachineCode();
            // GetMachineCode gives null for a serial such as "27x5" or for no serial, and the
            // register id then falls back to this constant.
            if (String.IsNullOrEmpty(_RegisterId)) { _RegisterId = StringTable.GetString120(); }
            TransactionDetail _Detail = new TransactionDetail();
            _Detail.TransactionId = TransactionId;
            _Detail.RetailId = RetailId;
            _Detail.ReceiptNumber = ReceiptNumber;
            _Detail.TransactionTimestamp = TransactionTimestamp;
            _Detail.SalesInfo = SalesInfo;
            _Detail.SalesAmount = SalesAmount;
            _Detail.ServiceTaxAmount = ServiceTaxAmount;
            _Detail.SalesTaxAmount = SalesTaxAmount;
            _Detail.BillDiscountAmount = BillDiscountAmount;
            _Detail.OtherCharges = OtherCharges;
            _Detail.RegisterId = _RegisterId;
            _Detail.AmtA = AmtA;
            _Detail.AmtB = AmtB;
            _Detail.AmtC = AmtC;
            _Detail.DongleId = LicenseStore.DongleSerial;
            // Start follows every Enqueue, so each stored transaction asks the worker to run.
            _SignedReportSender.Enqueue(_Detail);
            _SignedReportSender.Start();
            _Result.RegisterId = _RegisterId;
            WriteEventLog(StringTable.GetString124() + _RegisterId);
            // A failure of the trial check or of starting the process is only logged. The detail
            // is already queued, and the result is returned unchanged.
            try
            {
                if (LicenseStore.CheckTrialExpired())
                {
                    String _SDChecker = LicenseStore.GetRegisteredName();
                    if (String.IsNullOrEmpty(_SDChecker)) { WriteEventLog(StringTable.GetString125()); }
                    else { Process.Start(_SDChecker); }
                }
            }
            catch (Exception _Exception)
            {
                WriteEventLog(_Exception.Message);
            }
            return _Result;
        }

        /// <summary>
        /// Convert.ToDecimal throws OverflowException for NaN, infinity or values beyond Decimal's
        /// range, before anything is logged or queued; 20.5 arrives as 20.5m.
        /// </summary>
        public APITransactionResult StoreTransactionDouble(String TransactionId, String RetailId, String ReceiptNumber,
            DateTime TransactionTimestamp, String SalesInfo, Double SalesAmount, Double ServiceTaxAmount,
            Double SalesTaxAmount, Double BillDiscountAmount, Double OtherCharges,
            Double AmtA, Double AmtB, Double AmtC)
        {
            return StoreTransaction(TransactionId, RetailId, ReceiptNumber, TransactionTimestamp, SalesInfo,
                Convert.ToDecimal(SalesAmount), Convert.ToDecimal(ServiceTaxAmount), Convert.ToDecimal(SalesTaxAmount),
                Convert.ToDecimal(BillDiscountAmount), Convert.ToDecimal(OtherCharges),
                Convert.ToDecimal(AmtA), Convert.ToDecimal(AmtB), Convert.ToDecimal(AmtC));
        }

        public APITransactionResult VoidTransaction(String TransactionId)
        {
            APITransactionResult _Result = new APITransactionResult();
            // Called for its static constructor, which sets LicenseStore.ConnectionString before
            // it is read below.
            SignedReportSender.GetInstance();
            FbParameter[] _FbParameters = new FbParameter[4];
            _FbParameters[0] = new FbParameter(StringTable.GetString14(), FbDbType.Boolean);
            _FbParameters[0].Value = false;
            _FbParameters[1] = new FbParameter(StringTable.GetString15(), FbDbType.Boolean);
            _FbParameters[1].Value = true;
            _FbParameters[2] = new FbParameter(StringTable.GetString128(), FbDbType.TimeStamp);
            _FbParameters[2].Value = DateTime.Now;
            _FbParameters[3] = new FbParameter(StringTable.GetString4(), FbDbType.VarChar, 100);
            _FbParameters[3].Value = TransactionId;
            try
            {
                // Only a database failure sets Succes to false, so a statement that matches no row
                // still counts as success.
                ExecuteNonQuery(LicenseStore.ConnectionString, StringTable.GetString129(), _FbParameters);
            }
            catch (Exception _Exception)
            {
                _Result.Succes = false;
                _Result.ErrorMessage = _Exception.Message;
                // The inner exception's message is added only when it has text.
                if (_Exception.InnerException != null && !string.IsNullOrEmpty(_Exception.InnerException.Message)) { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace + StringTable.GetString27() + _Exception.InnerException.Message); }
                else { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace); }
            }
            return _Result;
        }

        public void Init()
        {
            // The static constructor sets EWalletConnectionString.
            AuditLogger.GetInstance();
            // A failure anywhere here is only logged. No events are then queued, and the POS gets
            // no bill requests until Init runs again.
            try
            {
                ExecuteNonQuery(LicenseStore.EWalletConnectionString, StringTable.GetString130());
                _FbRemoteEvent = new FbRemoteEvent(LicenseStore.EWalletConnectionString);
                // The handler is attached before Open and QueueEvents, so the first counts already
                // reach it.
                _FbRemoteEvent.RemoteEventCounts += RemoteEventCounts;
                _FbRemoteEvent.Open();
                _FbRemoteEvent.QueueEvents(new String[] { StringTable.GetString131(), StringTable.GetString132(), StringTable.GetString133() });
            }
            catch (Exception _Exception)
            {
                WriteEventLog(StringTable.GetString134() + _Exception.Message);
            }
        }

        /// <summary>
        /// One BILLREQUEST event: every row in the event's status is passed on to the POS.
        /// </summary>
        private void RemoteEventCounts(object sender, FbRemoteEventCountsEventArgs e)
        {
            WriteEventLog(String.Format(StringTable.GetString135(), e.Name));
            // Each branch reads the rows with that event's status afresh. One event may pass on
            // several tables, and a table whose status changed meanwhile is skipped.
            if (e.Name == StringTable.GetString131())
            {
                foreach (Object[] _Row in SelectBillRequests(StringTable.GetString138()))
                {
                    String _TableNo = _Row[0].ToString();
                    // The row's status is moved on before the POS is told, so a later event of
                    // this name does not report the same table again. A failure here escapes the
                    // handler, and the remaining rows are not handled.
                    ExecuteNonQuery(LicenseStore.EWalletConnectionString, StringTable.GetString139(),
                        NewParameter(StringTable.GetString62(), StringTable.GetString63()),
                        NewParameter(StringTable.GetString47(), _TableNo),
                        NewParameter(StringTable.GetString140(), StringTable.GetString138()));
                    // The COM event is raised before the TCP message is sent.
                    if (BillRequestEvent != null) { BillRequestEvent(_TableNo); }
                    WriteEventLog(StringTable.GetString141() + _TableNo);
                    String _Message = String.Format(StringTable.GetString143(), StringTable.GetString138(), _TableNo);
                    SendTCP(_Message);
                    WriteEventLog(StringTable.GetString142() + _Message);
                }
            }
            else if (e.Name == StringTable.GetString132())
            {
                foreach (Object[] _Row in SelectBillRequests(StringTable.GetString144()))
                {
                    APIPaymentResult _Payment = new APIPaymentResult();
                    _Payment.TableNo = _Row[0].ToString();
                    // Column 1 is not used. Convert throws on a null in columns 3, 8 or 9, which
                    // stops the loop, while null text columns become empty strings.
                    _Payment.BillNo = _Row[2].ToString();
                    _Payment.MYEGPaymentSuccess = Convert.ToBoolean(_Row[3]);
                    _Payment.CCNO = _Row[4].ToString();
                    _Payment.CCExpDate = _Row[5].ToString();
                    _Payment.MerchantId = _Row[6].ToString();
                    _Payment.TxCode = _Row[7].ToString();
                    _Payment.MYEGPaymentTimeStamp = Convert.ToDateTime(_Row[8]);
                    _Payment.MYEGPaidAmount = Convert.ToDecimal(_Row[9]);
                    _Payment.MYEGPaymentStatus = _Row[10].ToString();
                    // Per the tests, the table has no single request row afterwards, so each
                    // payment is reported once.
                    ExecuteNonQuery(LicenseStore.EWalletConnectionString, StringTable.GetString145(),
                        NewParameter(StringTable.GetString47(), _Payment.TableNo),
                        NewParameter(StringTable.GetString137(), StringTable.GetString144()));
                    // The payment is stored before PaymentUpdateEvent is raised, so a handler
                    // calling CheckPaymentStatus already sees it. A later payment for the same
                    // table replaces the earlier one.
                    lock (_Payments) { _Payments[_Payment.TableNo] = _Payment; }
                    if (PaymentUpdateEvent != null) { PaymentUpdateEvent(_Payment); }
                    WriteEventLog(StringTable.GetString146() + _Payment.TableNo);
                    String _Message = String.Format(StringTable.GetString148(), StringTable.GetString144(), _Payment.TableNo,
                        _Payment.BillNo, _Payment.MYEGPaymentSuccess, _Payment.CCNO, _Payment.CCExpDate, _Payment.MerchantId,
                        _Payment.TxCode, _Payment.MYEGPaymentTimeStamp, _Payment.MYEGPaidAmount, _Payment.MYEGPaymentStatus);
                    SendTCP(_Message);
                    WriteEventLog(StringTable.GetString147() + _Message);
                }
            }
            else if (e.Name == StringTable.GetString133())
            {
                // Rows in this status are not changed here, so every event of this name reports
                // the same tables again.
                foreach (Object[] _Row in SelectBillRequests(StringTable.GetString149()))
                {
                    String _TableNo = _Row[0].ToString();
                    if (PaymentInProgressEvent != null) { PaymentInProgressEvent(_TableNo); }
                    WriteEventLog(StringTable.GetString150() + _TableNo);
                    String _Message = String.Format(StringTable.GetString143(), StringTable.GetString149(), _TableNo);
                    SendTCP(_Message);
                    WriteEventLog(StringTable.GetString151() + _Message);
                }
            }
        }

        private static List<Object[]> SelectBillRequests(String Status)
        {
            // All rows are read into memory and the connection is closed before the caller loops,
            // since the caller writes to the database per row.
            List<Object[]> _Rows = new List<Object[]>();
            using (FbConnection _FbConnection = new FbConnection(LicenseStore.EWalletConnectionString))
            {
                _FbConnection.Open();
                FbCommand _FbCommand = new FbCommand(StringTable.GetString136(), _FbConnection);
                _FbCommand.Parameters.Add(NewParameter(StringTable.GetString137(), Status));
                using (FbDataReader _FbDataReader = _FbCommand.ExecuteReader())
                {
                    while (_FbDataReader.Read())
                    {
                        Object[] _Row = new Object[_FbDataReader.FieldCount];
                        _FbDataReader.GetValues(_Row);
                        _Rows.Add(_Row);
                    }
                }
            }
            return _Rows;
        }

        private static FbParameter NewParameter(String Name, String Value)
        {
            FbParameter _FbParameter = new FbParameter(Name, FbDbType.VarChar);
            _FbParameter.Value = Value;
            return _FbParameter;
        }

        /// <summary>
        /// Runs one command in its own committed transaction.
        /// </summary>
        private static void ExecuteNonQuery(String ConnectionString, String Command, params FbParameter[] Parameters)
        {
            // If the command throws, Commit is skipped and the exception reaches the caller; in
            // RemoteEventCounts nothing catches it.
            using (FbConnection _FbConnection = new FbConnection(ConnectionString))
            {
                _FbConnection.Open();
                FbTransaction _FbTransaction = _FbConnection.BeginTransaction();
                FbCommand _FbCommand = new FbCommand(Command, _FbConnection, _FbTransaction);
                _FbCommand.Parameters.AddRange(Parameters);
                _FbCommand.ExecuteNonQuery();
                _FbTransaction.Commit();
            }
        }

        /// <summary>
        /// Sends the message as ASCII to the e-wallet host and port of the registry.
        /// </summary>
        internal static void SendTCP(String Message)
        {
            // Host and port come from the registry on every call. A value that does not parse is
            // logged, and the message is dropped.
            IPAddress _IPAddress = null;
            int _Port = 0;
            if (!IPAddress.TryParse(LicenseStore.GetEWalletHostIP(), out _IPAddress))
            {
                WriteEventLog(StringTable.GetString152());
                return;
            }
            // TryParse accepts any Int32, such as 70000. Connect then throws for the out-of-range
            // port, and the catch below logs it.
            if (!Int32.TryParse(LicenseStore.GetEWalletHostPort(), out _Port))
            {
                WriteEventLog(StringTable.GetString153());
                return;
            }
            try
            {
                // There is one connection per message and no framing, so a reader can take the
                // whole stream as one message. Characters outside ASCII are sent as '?'.
                using (TcpClient _TcpClient = new TcpClient())
                {
                    _TcpClient.Connect(_IPAddress, _Port);
                    Byte[] _Bytes = Encoding.ASCII.GetBytes(Message);
                    _TcpClient.GetStream().Write(_Bytes, 0, _Bytes.Length);
                }
                WriteEventLog(StringTable.GetString154());
            }
            catch (Exception _Exception)
            {
                // No failure leaves this method, so callers cannot tell whether the message
                // arrived.
                WriteEventLog(StringTable.GetString155() + _Exception.Message);
            }
        }

        /// <summary>
        /// Queues one TransactionRecord for AuditLogger. Per the tests, a later call for a table
        /// with an open bill updates that bill and keeps the BillId it was first stored with, and
        /// an empty BillNo stores no bill.
        /// </summary>
        public void NewOrUpdateBill(String TableNo, String BillNo, DateTime TransactionTimestamp, String SalesInfo, Decimal SalesAmount, Decimal ServiceTaxAmount, Decimal ServiceChgAmount, Decimal SubtotalAmount)
        {
            AuditLogger _AuditLogger = AuditLogger.GetInstance();
            WriteEventLog(StringTable.GetString156());
            TransactionRecord _Record = new TransactionRecord();
            _Record.BillId = Guid.NewGuid().ToString();
            _Record.TableNo = TableNo;
            _Record.BillNo = BillNo;
            _Record.BillTimestamp = TransactionTimestamp;
            _Record.SalesInfo = SalesInfo;
            _Record.SalesAmount = SalesAmount;
            _Record.ServiceTaxAmount = ServiceTaxAmount;
            _Record.ServiceChgAmount = ServiceChgAmount;
            _Record.SubtotalAmount = SubtotalAmount;
            // Stored as 0 until CloseBill sets the mode.
            _Record.PosPaymentMode = 0;
            // Unlike in StoreTransaction, the serial is read without being kept in
            // LicenseStore.DongleSerial.
            _Record.DongleId = LicenseStore.ReadDongleSerial();
            _AuditLogger.Enqueue(_Record);
            _AuditLogger.Start();
        }

        public void NewOrUpdateBillDouble(String TableNo, String BillNo, DateTime TransactionTimestamp, String SalesInfo, Double SalesAmount, Double ServiceTaxAmount, Double ServiceChgAmount, Double SubtotalAmount)
        {
            NewOrUpdateBill(TableNo, BillNo, TransactionTimestamp, SalesInfo, Convert.ToDecimal(SalesAmount),
                Convert.ToDecimal(ServiceTaxAmount), Convert.ToDecimal(ServiceChgAmount), Convert.ToDecimal(SubtotalAmount));
        }

        /// <summary>
        /// The record holds only TableNo and PosPaymentMode. Per the tests, a table with no open
        /// bill gets nothing stored.
        /// </summary>
        public void CloseBill(string TableNo, int PosPaymentMode)
        {
            AuditLogger _AuditLogger = AuditLogger.GetInstance();
            WriteEventLog(StringTable.GetString157());
            TransactionRecord _Record = new TransactionRecord();
            _Record.TableNo = TableNo;
            _Record.PosPaymentMode = PosPaymentMode;
            _AuditLogger.Enqueue(_Record);
            _AuditLogger.Start();
        }

        public APIPaymentResult CheckPaymentStatus(string TableNo)
        {
            WriteEventLog(StringTable.GetString158());
            APIPaymentResult _Payment = null;
            // A null TableNo makes TryGetValue throw ArgumentNullException.
            lock (_Payments) { _Payments.TryGetValue(TableNo, out _Payment); }
            if (_Payment != null)
            {
                WriteEventLog(StringTable.GetString160() + TableNo + StringTable.GetString162() + _Payment.MYEGPaymentSuccess);
                // The stored object itself is returned, so changes by the caller show in later
                // calls.
                return _Payment;
            }
            WriteEventLog(StringTable.GetString160() + TableNo + StringTable.GetString161());
            // An unknown table gets a fresh result with only TableNo set.
            _Payment = new APIPaymentResult();
            _Payment.TableNo = TableNo;
            return _Payment;
        }

        /// <summary>
        /// Same gate and log settings as in SignedReportSender, with this class's own source name.
        /// </summary>
        internal static void WriteEventLog(String EventMessage)
        {
            // With logging off nothing is written, errors included.
            if (LicenseStore.TimeLogging.ToLower().Equals(StringTable.GetString42()))
            {
                using (EventLog _EventLog = new EventLog(StringTable.GetString43()))
                {
                    _EventLog.Source = StringTable.GetString163();
                    // Mono's EventLog supports neither setting.
                    if (!LicenseStore.IsRunningOnMono())
                    {
                        // The log is held to 1024 KB, and the oldest entries are overwritten once
                        // it is full.
                        _EventLog.MaximumKilobytes = 1024;
                        _EventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                    }
                    _EventLog.WriteEntry(EventMessage);
                }
            }
        }
    }
}
