using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;

namespace Auditing
{
    /// <summary>
    /// Singleton facade over a static queue and one background worker; all state is static, so
    /// every instance shares the same queue and thread.
    /// </summary>
    public sealed class AuditLogger
    {
        public AuditLogger() { }
        private static readonly AuditLogger instance = new AuditLogger();
        public static AuditLogger GetInstance() { return instance; }
        private static Queue queue = null;
        private static bool running = false;
        private static Thread worker = null;
        private static FbConnection connection = null;
        /// <summary>
        /// Runs once before first use: LicenseStore.TimeLogging gates every event-log write, and
        /// LicenseStore.EWalletConnectionString is the Firebird connection string for both save
        /// paths.
        /// </summary>
        static AuditLogger()
        {
            queue = Queue.Synchronized(new Queue());
            LicenseStore.TimeLogging = LicenseStore.GetTimeLogging();
            LicenseStore.EWalletConnectionString = LicenseStore.BuildEWalletConnectionString();
            running = false;
            worker = null;
            connection = null;
        }
        /// <summary>
        /// Producer side; items must be TransactionRecord or the worker's cast throws. The queue is
        /// synchronized, so producers and the worker may use it at the same time.
        /// </summary>
        public void Enqueue(Object item)
        {
            queue.Enqueue(item);
        }
        /// <summary>
        /// Starts the worker only when none is running. After the idle timeout clears running, a
        /// later call starts a fresh thread. The queue's lock makes the test and the start one step.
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
        /// Drains one record at a time. A nonzero PosPaymentMode selects CloseBill, zero selects
        /// SaveBill.
        /// </summary>
        internal static void ProcessQueue()
        {
            int t = 0;
            while (running)
            {
                if (queue.Count > 0)
                {
                    TransactionRecord _Record = (TransactionRecord)queue.Dequeue();
                    if (_Record.PosPaymentMode != 0)
                    {
                        CloseBill(_Record);
                    }
                    else
                    {
                        SaveBill(_Record);
                    }
                    t = 0;
                    // Waits until the save method's finally block has closed and nulled the shared
                    // connection before taking the next record.
                    while (connection != null) { Thread.Sleep(50); }
                }
                else
                {
                    // Idle polling: 60 empty checks at 500 ms each, about 30 seconds, stop the
                    // worker; any dequeued record resets the count. Under the lock that Start
                    // takes, a record still queued keeps the worker running.
                    Thread.Sleep(500);
                    if (t == 60)
                    {
                        lock (queue.SyncRoot)
                        {
                            if (queue.Count == 0)
                            {
                                running = false;
                                // Abort is called on the worker thread itself, so the loop ends
                                // here rather than by re-testing running.
                                Thread.CurrentThread.Abort();
                            }
                        }
                    }
                    t++;
                }
            }
        }
        /// <summary>
        /// Inserts a bill. When BillNo is set, it first looks up an existing id by TableNo and runs
        /// a second command inside one transaction, then always runs a final command with the bill
        /// request's new status and a fixed value. Failures are logged, not rethrown.
        /// </summary>
        internal static void SaveBill(TransactionRecord record)
        {
            WriteEventLog(StringTable.GetString45() + record.TableNo);
            FbParameter[] _FbParameters = null;
            // Must equal the array length; the finally loop clears exactly this many slots.
            int _NoOfParameters = 11;
            _FbParameters = new FbParameter[_NoOfParameters];
            _FbParameters[0] = new FbParameter(StringTable.GetString46(), FbDbType.VarChar, 255);
            _FbParameters[0].Value = record.BillId;
            _FbParameters[1] = new FbParameter(StringTable.GetString47(), FbDbType.VarChar, 100);
            _FbParameters[1].Value = record.TableNo;
            _FbParameters[2] = new FbParameter(StringTable.GetString48(), FbDbType.VarChar, 100);
            _FbParameters[2].Value = record.BillNo;
            _FbParameters[3] = new FbParameter(StringTable.GetString49(), FbDbType.TimeStamp);
            _FbParameters[3].Value = record.BillTimestamp;
            _FbParameters[4] = new FbParameter(StringTable.GetString8(), FbDbType.VarChar, 8000);
            _FbParameters[4].Value = record.SalesInfo;
            _FbParameters[5] = new FbParameter(StringTable.GetString9(), FbDbType.Decimal);
            // Money values are rounded to two decimals before binding, e.g. 12.345 becomes 12.34
            // under the default banker's rounding.
            _FbParameters[5].Value = Math.Round(record.SalesAmount, 2);
            _FbParameters[6] = new FbParameter(StringTable.GetString10(), FbDbType.Decimal);
            _FbParameters[6].Value = Math.Round(record.ServiceTaxAmount, 2);
            _FbParameters[7] = new FbParameter(StringTable.GetString50(), FbDbType.Decimal);
            _FbParameters[7].Value = Math.Round(record.ServiceChgAmount, 2);
            _FbParameters[8] = new FbParameter(StringTable.GetString51(), FbDbType.Decimal);
            _FbParameters[8].Value = Math.Round(record.SubtotalAmount, 2);
            _FbParameters[9] = new FbParameter(StringTable.GetString52(), FbDbType.Integer);
            _FbParameters[9].Value = record.PosPaymentMode;
            _FbParameters[10] = new FbParameter(StringTable.GetString22(), FbDbType.VarChar);
            _FbParameters[10].Value = record.DongleId;
            try
            {
                using (connection = new FbConnection(LicenseStore.EWalletConnectionString))
                {
                    connection.Open();
                    FbTransaction _FbTransaction = null;
                    FbCommand _FbCommand = null;
                    FbParameter _FbParameter = null;
                    String _Status = StringTable.GetString53();
                    // An empty or null BillNo skips the lookup and the first command, and
                    // switches the status to an alternate value.
                    if (!string.IsNullOrEmpty(record.BillNo))
                    {
                        _FbTransaction = connection.BeginTransaction();
                        _FbCommand = new FbCommand(StringTable.GetString54(), connection, _FbTransaction);
                        _FbParameter = new FbParameter(StringTable.GetString47(), FbDbType.VarChar);
                        _FbParameter.Value = record.TableNo;
                        _FbCommand.Parameters.Add(_FbParameter);
                        _FbParameter = new FbParameter(StringTable.GetString52(), FbDbType.Integer);
                        _FbParameter.Value = 0;
                        _FbCommand.Parameters.Add(_FbParameter);
                        FbDataReader _FbDataReader = _FbCommand.ExecuteReader();
                        // Only the first row is used; with no rows the BillId from the record
                        // stays in parameter 0.
                        while (_FbDataReader.Read())
                        {
                            _FbParameters[0].Value = _FbDataReader[0].ToString();
                            break;
                        }
                        _FbCommand = new FbCommand(StringTable.GetString55(), connection, _FbTransaction);
                        _FbCommand.Parameters.AddRange(_FbParameters);
                        _FbCommand.ExecuteNonQuery();
                        _FbTransaction.Commit();
                        WriteEventLog(StringTable.GetString56() + record.TableNo);
                    }
                    else
                    {
                        _Status = StringTable.GetString57();
                        WriteEventLog(StringTable.GetString58() + record.TableNo + StringTable.GetString59() + record.SalesInfo);
                    }
                    // Second transaction on the same connection; it runs on both branches.
                    _FbTransaction = connection.BeginTransaction();
                    _FbCommand = new FbCommand(StringTable.GetString60(), connection, _FbTransaction);
                    _FbParameter = new FbParameter(StringTable.GetString47(), FbDbType.VarChar);
                    _FbParameter.Value = record.TableNo;
                    _FbCommand.Parameters.Add(_FbParameter);
                    _FbParameter = new FbParameter(StringTable.GetString61(), FbDbType.VarChar);
                    _FbParameter.Value = _Status;
                    _FbCommand.Parameters.Add(_FbParameter);
                    _FbParameter = new FbParameter(StringTable.GetString62(), FbDbType.VarChar);
                    _FbParameter.Value = StringTable.GetString63();
                    _FbCommand.Parameters.Add(_FbParameter);
                    _FbCommand.ExecuteNonQuery();
                    _FbTransaction.Commit();
                }
            }
            catch (Exception _Exception)
            {
                if (_Exception.InnerException != null && !string.IsNullOrEmpty(_Exception.InnerException.Message)) { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace + StringTable.GetString27() + _Exception.InnerException.Message); }
                else { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace); }
            }
            finally
            {
                for (int _Count = 0; _Count < _NoOfParameters; _Count++)
                {
                    _FbParameters[_Count] = null;
                }
                _FbParameters = null;
                // Nulling the static connection is what releases the wait loop in ProcessQueue.
                if (connection != null) { connection.Close(); connection = null; }
            }
        }
        /// <summary>
        /// Updates the POS payment mode on the bill found by TableNo. With no match, it only logs
        /// and leaves the transaction uncommitted.
        /// </summary>
        internal static void CloseBill(TransactionRecord record)
        {
            WriteEventLog(StringTable.GetString64() + record.TableNo);
            try
            {
                using (connection = new FbConnection(LicenseStore.EWalletConnectionString))
                {
                    connection.Open();
                    FbTransaction _FbTransaction1 = connection.BeginTransaction();
                    FbCommand _FbCommand = new FbCommand(StringTable.GetString54(), connection, _FbTransaction1);
                    FbParameter _FbParameter = new FbParameter(StringTable.GetString47(), FbDbType.VarChar);
                    _FbParameter.Value = record.TableNo;
                    _FbCommand.Parameters.Add(_FbParameter);
                    _FbParameter = new FbParameter(StringTable.GetString52(), FbDbType.Integer);
                    _FbParameter.Value = 0;
                    _FbCommand.Parameters.Add(_FbParameter);
                    FbDataReader _FbDataReader = _FbCommand.ExecuteReader();
                    // Only the first matching row is used.
                    if (_FbDataReader.Read())
                    {
                        FbParameter[] _FbParameters = null;
                        int _NoOfParameters = 2;
                        _FbParameters = new FbParameter[_NoOfParameters];
                        _FbParameters[0] = new FbParameter(StringTable.GetString46(), FbDbType.VarChar, 255);
                        _FbParameters[0].Value = _FbDataReader[0].ToString();
                        _FbParameters[1] = new FbParameter(StringTable.GetString52(), FbDbType.Integer);
                        _FbParameters[1].Value = record.PosPaymentMode;
                        _FbCommand = new FbCommand(StringTable.GetString65(), connection, _FbTransaction1);
                        _FbCommand.Parameters.AddRange(_FbParameters);
                        _FbCommand.ExecuteNonQuery();
                        _FbTransaction1.Commit();
                        WriteEventLog(StringTable.GetString66() + record.TableNo);
                    }
                    else { WriteEventLog(StringTable.GetString67() + record.TableNo); }
                }
            }
            catch (Exception _Exception)
            {
                if (_Exception.InnerException != null && !string.IsNullOrEmpty(_Exception.InnerException.Message)) { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace + StringTable.GetString27() + _Exception.InnerException.Message); }
                else { WriteEventLog(_Exception.Message + StringTable.GetString26() + _Exception.StackTrace); }
            }
            finally
            {
                if (connection != null) { connection.Close(); connection = null; }
            }
        }
        /// <summary>
        /// Writes only when TimeLogging, lowercased, matches a fixed value; otherwise messages are
        /// dropped. Outside Mono the log is capped at 1024 KB and overwrites old entries.
        /// </summary>
        internal static void WriteEventLog(String EventMessage)
        {
            if (LicenseStore.TimeLogging.ToLower().Equals(StringTable.GetString42()))
            {
                using (EventLog _EventLog = new EventLog(StringTable.GetString43()))
                {
                    _EventLog.Source = StringTable.GetString68();
                    // Mono's EventLog supports neither setting.
                    if (!LicenseStore.IsRunningOnMono())
                    {
                        _EventLog.MaximumKilobytes = 1024;
                        _EventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                    }
                    _EventLog.WriteEntry(EventMessage);
                }
            }
        }
    }
}
