/*
 * Takes transaction details from producers and stores each one, with an RSA signature over its key
 * fields, in a Firebird database on one background worker thread. Enqueue adds to a synchronized
 * queue and Start launches the worker if none is running. The worker dequeues one item at a time,
 * makes sure two Windows services are running, then calls SaveReport, which gets the signature
 * from ComputeSignature before binding its parameters. The static connection field is shared:
 * SaveReport sets it while a save is open and clears it in its finally block, and the worker waits
 * for that before taking the next item. The static constructor fills the LicenseStore values that
 * SaveReport and WriteEventLog read, so they are set before any instance method runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.ServiceProcess;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using System.Security.Cryptography;
using System.Text;

namespace Auditing
{
    /// <summary>
    /// Every field is static, so all instances, whether from GetInstance or the public constructor,
    /// share one queue and one worker.
    /// </summary>
    public sealed class SignedReportSender
    {
        public SignedReportSender() { }
        private static readonly SignedReportSender instance = new SignedReportSender();
        public static SignedReportSender GetInstance() { return instance; }
        /// <summary>
        /// The queue's SyncRoot also serializes Start against the worker's idle shutdown.
        /// </summary>
        private static Queue queue = null;
        /// <summary>
        /// Set true by Start and false by the idle shutdown; the worker loop exits when it is
        /// false.
        /// </summary>
        private static bool running = false;
        private static Thread worker = null;
        /// <summary>
        /// Non-null only while SaveReport holds an open connection; the worker polls it to know
        /// that the save's cleanup has run.
        /// </summary>
        private static FbConnection connection = null;
        /// <summary>
        /// Sets the shared gate value plus ConnectionString, the Firebird connection string, and
        /// ActivationCode. Both classes write TimeLogging, so whichever initializes last leaves
        /// its value there.
        /// </summary>
        static SignedReportSender()
        {
            queue = Queue.Synchronized(new Queue());
            LicenseStore.TimeLogging = LicenseStore.GetTimeLogging();
            LicenseStore.ConnectionString = LicenseStore.BuildConnectionString();
            LicenseStore.ActivationCode = LicenseStore.GetStoredId();
            running = false;
            worker = null;
            connection = null;
        }
        /// <summary>
        /// Items must be TransactionDetail or the worker's cast throws; the queue is
        /// synchronized.
        /// </summary>
        public void Enqueue(Object item)
        {
            queue.Enqueue(item);
        }
        /// <summary>
        /// Testing and setting running under the queue's SyncRoot means concurrent calls start at
        /// most one thread, and a call after the idle shutdown starts a fresh one.
        /// </summary>
        public void Start()
        {
            lock (queue.SyncRoot)
            {
                if (!running)
                {
                    running = true;
                    worker = new Thread(ProcessQueue);
                    worker.Start();
                }
            }
        }
        /// <summary>
        /// Items are handled strictly in queue order on this one thread; t counts consecutive empty
        /// polls and is reset after every item.
        /// </summary>
        internal static void ProcessQueue()
        {
            int t = 0;
            while (running)
            {
                if (queue.Count > 0)
                {
                    TransactionDetail _Detail = (TransactionDetail)queue.Dequeue();
                    // Each save comes after its service check, so any needed service start is
                    // attempted before the database write.
                    CheckServices();
                    SaveReport(_Detail);
                    t = 0;
                    // SaveReport's finally block sets connection back to null, so this loop ends
                    // once that cleanup has run.
                    while (connection != null) { Thread.Sleep(50); }
                }
                else
                {
                    // About 30 seconds idle, 60 polls at 500 ms, stops the worker. Under the lock
                    // that Start takes, an item still queued keeps the worker running.
                    Thread.Sleep(500);
                    if (t == 60)
                    {
                        lock (queue.SyncRoot)
                        {
                            if (queue.Count == 0)
                            {
                                running = false;
                                // The lock is released as the abort unwinds; running is already
                                // false, so a Start call waiting on the lock starts a new worker.
                                Thread.CurrentThread.Abort();
                            }
                        }
                    }
                    t++;
                }
            }
        }
        /// <summary>
        /// When the first service had to be started, waits 2 seconds before checking the second; a
        /// first service that was already running adds no delay.
        /// </summary>
        internal static void CheckServices()
        {
            if (EnsureServiceRunning(StringTable.GetString0())) { Thread.Sleep(2000); }
            EnsureServiceRunning(StringTable.GetString1());
        }
        /// <summary>
        /// Returns true only when the service was found stopped and both Start and the 10-second
        /// WaitForStatus succeeded. A service already running returns false, and any exception,
        /// such as a missing service or a wait timeout, is logged and also returns false.
        /// </summary>
        internal static bool EnsureServiceRunning(String ServiceName)
        {
            bool IsStarted = false;
            try
            {
                using (ServiceController _ServiceController = new ServiceController(ServiceName, Environment.MachineName))
                {
                    if (_ServiceController.Status != ServiceControllerStatus.Running)
                    {
                        WriteEventLog(ServiceName + StringTable.GetString2());
                        _ServiceController.Start();
                        _ServiceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                        IsStarted = true;
                    }
                }
            }
            catch (Exception _Exception)
            {
                WriteEventLog(ServiceName + StringTable.GetString3() + _Exception.Message);
            }
            return IsStarted;
        }
        /// <summary>
        /// The signature is computed from the fields before binding, with the amounts rounded as
        /// they are stored. Three boolean flags are always stored as false.
        /// </summary>
        internal static void SaveReport(TransactionDetail detail)
        {
            // Math.Round uses banker's rounding here, so a SalesAmount of 12.345 becomes 12.34,
            // and that same 12.34 goes into both the signed text and parameter 5, keeping the
            // stored amount and its signature consistent.
            String _Signature = ComputeSignature(detail.TransactionId, detail.RetailId, detail.ReceiptNumber, detail.TransactionTimestamp, detail.SalesInfo, Math.Round(detail.SalesAmount, 2), Math.Round(detail.ServiceTaxAmount, 2), Math.Round(detail.SalesTaxAmount, 2), Math.Round(detail.BillDiscountAmount, 2), Math.Round(detail.OtherCharges, 2));
            FbParameter[] _FbParameters = null;
            int _NoOfParameters = 19;
            _FbParameters = new FbParameter[_NoOfParameters];
            // Fifteen of the 19 values come from detail; indexes 10, 11 and 17 are the fixed
            // flags, and 12 carries the signature, which is null when signing failed.
            _FbParameters[0] = new FbParameter(StringTable.GetString4(), FbDbType.VarChar, 100);
            _FbParameters[0].Value = detail.TransactionId;
            _FbParameters[1] = new FbParameter(StringTable.GetString5(), FbDbType.VarChar);
            _FbParameters[1].Value = detail.RetailId;
            _FbParameters[2] = new FbParameter(StringTable.GetString6(), FbDbType.VarChar);
            _FbParameters[2].Value = detail.ReceiptNumber;
            _FbParameters[3] = new FbParameter(StringTable.GetString7(), FbDbType.TimeStamp);
            _FbParameters[3].Value = detail.TransactionTimestamp;
            _FbParameters[4] = new FbParameter(StringTable.GetString8(), FbDbType.VarChar, 8000);
            _FbParameters[4].Value = detail.SalesInfo;
            _FbParameters[5] = new FbParameter(StringTable.GetString9(), FbDbType.Decimal);
            _FbParameters[5].Value = Math.Round(detail.SalesAmount, 2);
            _FbParameters[6] = new FbParameter(StringTable.GetString10(), FbDbType.Decimal);
            _FbParameters[6].Value = Math.Round(detail.ServiceTaxAmount, 2);
            _FbParameters[7] = new FbParameter(StringTable.GetString11(), FbDbType.Decimal);
            _FbParameters[7].Value = Math.Round(detail.SalesTaxAmount, 2);
            _FbParameters[8] = new FbParameter(StringTable.GetString12(), FbDbType.Decimal);
            _FbParameters[8].Value = Math.Round(detail.BillDiscountAmount, 2);
            _FbParameters[9] = new FbParameter(StringTable.GetString13(), FbDbType.Decimal);
            _FbParameters[9].Value = Math.Round(detail.OtherCharges, 2);
            _FbParameters[10] = new FbParameter(StringTable.GetString14(), FbDbType.Boolean);
            _FbParameters[10].Value = false;
            _FbParameters[11] = new FbParameter(StringTable.GetString15(), FbDbType.Boolean);
            _FbParameters[11].Value = false;
            _FbParameters[12] = new FbParameter(StringTable.GetString16(), FbDbType.VarChar);
            _FbParameters[12].Value = _Signature;
            _FbParameters[13] = new FbParameter(StringTable.GetString17(), FbDbType.VarChar, 100);
            _FbParameters[13].Value = detail.RegisterId;
            _FbParameters[14] = new FbParameter(StringTable.GetString18(), FbDbType.Decimal);
            _FbParameters[14].Value = Math.Round(detail.AmtA, 2);
            _FbParameters[15] = new FbParameter(StringTable.GetString19(), FbDbType.Decimal);
            _FbParameters[15].Value = Math.Round(detail.AmtB, 2);
            _FbParameters[16] = new FbParameter(StringTable.GetString20(), FbDbType.Decimal);
            _FbParameters[16].Value = Math.Round(detail.AmtC, 2);
            _FbParameters[17] = new FbParameter(StringTable.GetString21(), FbDbType.Boolean);
            _FbParameters[17].Value = false;
            _FbParameters[18] = new FbParameter(StringTable.GetString22(), FbDbType.VarChar);
            _FbParameters[18].Value = detail.DongleId;
            try
            {
                // Assigning the shared static field here is what lets the worker loop see that a
                // save is in progress.
                using (connection = new FbConnection(LicenseStore.ConnectionString))
                {
                    connection.Open();
                    // One insert in its own transaction; if ExecuteNonQuery throws, Commit is
                    // skipped and control goes to the catch below.
                    FbTransaction _FbTransaction = connection.BeginTransaction();
                    FbCommand _FbCommand = new FbCommand(StringTable.GetString23(), connection, _FbTransaction);
                    _FbCommand.Parameters.AddRange(_FbParameters);
                    _FbCommand.ExecuteNonQuery();
                    _FbTransaction.Commit();
                }
            }
            catch (Exception _Exception)
            {
                if (_Exception.InnerException != null && !string.IsNullOrEmpty(_Exception.InnerException.Message))
                {
                    // When the inner message contains a fixed marker text, only a short fixed
                    // entry is logged instead of the full message and stack trace.
                    if (_Exception.InnerException.Message.Contains(StringTable.GetString24()))
                    {
                        WriteEventLog(StringTable.GetString25());
                    }
                    else { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace + StringTable.GetString27() + _Exception.InnerException.Message); }
                }
                else { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace); }
            }
            finally
            {
                // Runs on success and failure alike, and closing and clearing connection is what
                // ends the worker's wait loop.
                for (int _Count = 0; _Count < _NoOfParameters; _Count++)
                {
                    _FbParameters[_Count] = null;
                }
                _FbParameters = null;
                if (connection != null) { connection.Close(); connection = null; }
            }
        }
        /// <summary>
        /// Loads an RSA key from the concatenated stored text, joins the ten fields with one
        /// separator in a fixed order, hashes that text with SHA-1, signs the hash with PKCS#1 and
        /// returns the result as Base64. Any exception is logged by stack trace only.
        /// </summary>
        internal static String ComputeSignature(String TransactionId, String RetailId, String ReceiptNumber, DateTime TransactionTimestamp, String SalesInfo, Decimal SalesAmount, Decimal ServiceTaxAmount, Decimal SalesTaxAmount, Decimal BillDiscountAmount, Decimal OtherCharges)
        {
            RSACryptoServiceProvider _RSACryptoServiceProvider = null;
            RSAPKCS1SignatureFormatter _RSAPKCS1SignatureFormatter = null;
            SHA1Managed _SHA1Managed = null;
            byte[] _Bytes = null;
            StringBuilder _PrivateKey = null;
            StringBuilder _Signature = null;
            try
            {
                _RSACryptoServiceProvider = new RSACryptoServiceProvider();
                _PrivateKey = new StringBuilder();
                _PrivateKey.Append(StringTable.GetString28());
                _PrivateKey.Append(StringTable.GetString29());
                _PrivateKey.Append(StringTable.GetString30());
                _PrivateKey.Append(StringTable.GetString31());
                _PrivateKey.Append(StringTable.GetString32());
                _PrivateKey.Append(StringTable.GetString33());
                _PrivateKey.Append(StringTable.GetString34());
                _PrivateKey.Append(StringTable.GetString35());
                _PrivateKey.Append(StringTable.GetString36());
                _PrivateKey.Append(StringTable.GetString37());
                _PrivateKey.Append(StringTable.GetString38());
                // FromXmlString replaces the key the provider generated; it throws on text that is
                // not valid key XML, which ends in the null return.
                _RSACryptoServiceProvider.FromXmlString(_PrivateKey.ToString());
                _RSAPKCS1SignatureFormatter = new RSAPKCS1SignatureFormatter(_RSACryptoServiceProvider);
                // The formatter needs its hash algorithm set before CreateSignature, which throws
                // without it.
                _RSAPKCS1SignatureFormatter.SetHashAlgorithm(StringTable.GetString39());
                _SHA1Managed = new SHA1Managed();
                _Signature = new StringBuilder();
                // The order, the separator, the rounding and the formats define the signed text;
                // changing any of them gives a different signature for the same bill. A null
                // string field appends nothing, so, for example, a null ReceiptNumber leaves two
                // separators side by side.
                _Signature.Append(TransactionId);
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(RetailId);
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(ReceiptNumber);
                _Signature.Append(StringTable.GetString40());
                // The date and the decimals are formatted with the invariant culture, so the
                // signed text does not depend on the current culture.
                _Signature.Append(TransactionTimestamp.ToString(StringTable.GetString41(), CultureInfo.InvariantCulture));
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(SalesInfo);
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(SalesAmount.ToString(CultureInfo.InvariantCulture));
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(ServiceTaxAmount.ToString(CultureInfo.InvariantCulture));
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(SalesTaxAmount.ToString(CultureInfo.InvariantCulture));
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(BillDiscountAmount.ToString(CultureInfo.InvariantCulture));
                _Signature.Append(StringTable.GetString40());
                _Signature.Append(OtherCharges.ToString(CultureInfo.InvariantCulture));
                // UnicodeEncoding produces UTF-16 little-endian bytes, so the same text encoded as
                // UTF-8 would give a different hash and signature.
                _Bytes = _RSAPKCS1SignatureFormatter.CreateSignature(_SHA1Managed.ComputeHash(new UnicodeEncoding().GetBytes(_Signature.ToString())));
                return Convert.ToBase64String(_Bytes);
            }
            catch(Exception _Exception)
            {
                WriteEventLog(_Exception.StackTrace);
                // Signing failed, so there is no signature: the report is stored without one.
                return null;
            }
            finally
            {
                _RSACryptoServiceProvider = null;
                _RSAPKCS1SignatureFormatter = null;
                _SHA1Managed = null;
                _Bytes = null;
                _PrivateKey = null;
                _Signature = null;
            }
        }
        /// <summary>
        /// Opens a new EventLog for each message and disposes it after the write; nothing is
        /// written unless TimeLogging, lowercased, equals the fixed value.
        /// </summary>
        internal static void WriteEventLog(String EventMessage)
        {
            if (LicenseStore.TimeLogging.ToLower().Equals(StringTable.GetString42()))
            {
                using (EventLog _EventLog = new EventLog(StringTable.GetString43()))
                {
                    _EventLog.Source = StringTable.GetString44();
                    // Mono's EventLog supports neither setting.
                    if (!LicenseStore.IsRunningOnMono())
                    {
                        // OverwriteAsNeeded ignores the retention-days argument, so the 0 has no
                        // effect.
                        _EventLog.MaximumKilobytes = 1024;
                        _EventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                    }
                    _EventLog.WriteEntry(EventMessage);
                }
            }
        }
    }
}
