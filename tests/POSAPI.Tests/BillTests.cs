using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace POSAPI.Tests
{
    /// <summary>
    /// All classes in this collection share one database, so every test uses its own table numbers.
    /// </summary>
    [Collection("POSAPI")]
    public class BillTests
    {
        readonly PosFixture db;
        readonly TransactionsManager manager = new TransactionsManager();
        static readonly DateTime When = new DateTime(2026, 12, 1, 12, 0, 0);

        public BillTests(PosFixture fixture) { db = fixture; }

        /// <summary>
        /// Columns by index are 0 BillId, 4 SalesInfo and 9 payment mode, as in the expected row
        /// below.
        /// </summary>
        List<Object[]> Bills(string table) { return db.Rows("select * from STOREBILL where TABLENO = @p0", table); }

        Object Status(string table)
        {
            List<Object[]> rows = db.Rows("select STATUS from BILLREQUEST where TABLENO = @p0", table);
            // Null when the table has no BILLREQUEST row, or more than one.
            return rows.Count == 1 ? rows[0][0] : null;
        }

        void SaveBill(string table)
        {
            manager.NewOrUpdateBill(table, "N" + table, When, "info", 1m, 0m, 0m, 1m);
            // AuditLogger writes on its worker, so the test waits for the row.
            PosFixture.WaitFor(() => Bills(table).Count == 1);
        }

        [Fact]
        public void NewOrUpdateBillSavesThenUpdatesTheOpenBillOfATable()
        {
            manager.NewOrUpdateBill("B1", "N1", When, "first", 10m, 1m, 2m, 13m);
            PosFixture.WaitFor(() => Bills("B1").Count == 1);
            string id = (string)Bills("B1")[0][0];
            manager.NewOrUpdateBillDouble("B1", "N2", When.AddMinutes(5), "second", 20.5, 1.5, 2.5, 24.5);
            // The row count is already 1, so the wait is on the changed SalesInfo.
            PosFixture.WaitFor(() => "second".Equals(Bills("B1")[0][4]));

            List<Object[]> bills = Bills("B1");
            Assert.Single(bills);
            // The id of the first save survives the update, and the Double amounts arrive as
            // Decimals such as 20.5m.
            Assert.Equal(new Object[] { id, "B1", "N2", When.AddMinutes(5), "second", 20.5m, 1.5m, 2.5m, 24.5m, 0, PosFixture.DongleSerial },
                bills[0]);
        }

        [Fact]
        public void CloseBillSetsThePaymentModeOfTheOpenBillOnly()
        {
            SaveBill("B2");
            manager.CloseBill("B2", 3);
            manager.CloseBill("B3", 4);
            // B4 is queued after both closes, so once it is stored the closes have been taken and
            // B3 can be checked for absence.
            SaveBill("B4");

            Assert.Equal(3, Bills("B2")[0][9]);
            Assert.Empty(Bills("B3"));
        }

        [Fact]
        public void NewOrUpdateBillAnswersTheBillRequest()
        {
            db.Execute("insert into BILLREQUEST (TABLENO, STATUS) values (@p0, @p1)", "B5", StringTable.GetString63());
            db.Execute("insert into BILLREQUEST (TABLENO, STATUS) values (@p0, @p1)", "B6", StringTable.GetString63());

            SaveBill("B5");
            // An empty BillNo stores no bill but still changes the table's request status.
            manager.NewOrUpdateBill("B6", "", When, "info", 1m, 0m, 0m, 1m);
            PosFixture.WaitFor(() => StringTable.GetString57().Equals(Status("B6")));

            Assert.Equal(StringTable.GetString53(), Status("B5"));
            Assert.Empty(Bills("B6"));
        }

        [Fact]
        public void WorkersLogTheirEntriesAndLiveOn()
        {
            SaveBill("L1");
            APITransactionResult result = manager.StoreTransaction("L2", "R", "C", When, "info", 1m, 0m, 0m, 0m, 0m, 0m, 0m, 0m);
            PosFixture.WaitFor(() => db.Rows("select 1 from STORETRANSACTION where TRANSACTIONID = 'L2'").Count == 1);
            // A third bill after StoreTransaction shows that AuditLogger's worker still runs.
            SaveBill("L3");

            // The fixture points Mono's EventLog at a folder of this run, so only entries of this
            // run are read.
            List<EventLogEntry> entries = new EventLog(StringTable.GetString43()).Entries.Cast<EventLogEntry>().ToList();
            Assert.Contains(entries, e => e.Source == StringTable.GetString68() && e.Message == StringTable.GetString45() + "L1");
            Assert.Contains(entries, e => e.Source == StringTable.GetString68() && e.Message == StringTable.GetString56() + "L1");
            Assert.Contains(entries, e => e.Source == StringTable.GetString163() && e.Message == StringTable.GetString124() + result.RegisterId);
            Assert.Contains(entries, e => e.Source == StringTable.GetString44() && e.Message.StartsWith(StringTable.GetString0() + StringTable.GetString3()));
        }

        [Fact]
        public void InitPassesTheEWalletEventsOnToThePOS()
        {
            List<string> messages = new List<string>();
            List<string> requested = new List<string>();
            List<string> inProgress = new List<string>();
            List<APIPaymentResult> payments = new List<APIPaymentResult>();
            // Port 0 lets the system pick a free port, which is then written where SendTCP reads
            // it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread reader = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // Each message comes on its own connection, and ReadToEnd returns when
                        // SendTCP closes it. listener.Stop ends the loop through SocketException.
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (StreamReader stream = new StreamReader(client.GetStream(), Encoding.ASCII))
                        {
                            string message = stream.ReadToEnd();
                            lock (messages) { messages.Add(message); }
                        }
                    }
                }
                catch (SocketException) { }
            });
            reader.IsBackground = true;
            reader.Start();
            // The reader thread adds to messages, so reads take the same lock.
            Func<string, bool> received = m => { lock (messages) { return messages.Contains(m); } };
            PosFixture.SetValue(StringTable.GetString81(), ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            manager.BillRequestEvent += t => requested.Add(t);
            manager.PaymentInProgressEvent += t => inProgress.Add(t);
            manager.PaymentUpdateEvent += p => payments.Add(p);
            try
            {
                manager.Init();

                db.Execute("insert into BILLREQUEST (TABLENO, STATUS) values (@p0, @p1)", "E1", StringTable.GetString138());
                PosFixture.WaitFor(() => received(String.Format(StringTable.GetString143(), StringTable.GetString138(), "E1")));
                Assert.Equal(new[] { "E1" }, requested);
                // The request row is moved to GetString63 by the time the POS hears of it.
                Assert.Equal(StringTable.GetString63(), Status("E1"));

                db.Execute("update BILLREQUEST set STATUS = @p0 where TABLENO = 'E1'", StringTable.GetString149());
                PosFixture.WaitFor(() => received(String.Format(StringTable.GetString143(), StringTable.GetString149(), "E1")));
                Assert.Equal(new[] { "E1" }, inProgress);

                DateTime paid = new DateTime(2026, 12, 1, 13, 0, 0);
                db.Execute("update BILLREQUEST set STATUS = @p0, BILLNO = 'N1', MYEGPAYMENTSUCCESS = true, CCNO = '4111', CCEXPDATE = '12/29', "
                    + "MERCHANTID = 'M1', TXCODE = 'X1', MYEGPAYMENTTIMESTAMP = @p1, MYEGPAIDAMOUNT = 12.5, MYEGPAYMENTSTATUS = 'S1' where TABLENO = 'E1'",
                    StringTable.GetString144(), paid);
                string message = String.Format(StringTable.GetString148(), StringTable.GetString144(), "E1", "N1", true, "4111", "12/29", "M1", "X1", paid, 12.5m, "S1");
                PosFixture.WaitFor(() => received(message));
                // After a payment the table no longer has a single request row.
                Assert.Null(Status("E1"));
                APIPaymentResult payment = Assert.Single(payments);
                Assert.Same(payment, manager.CheckPaymentStatus("E1"));
                Assert.Equal(new Object[] { "E1", "N1", true, "4111", "12/29", "M1", "X1", paid, 12.5m, "S1" },
                    new Object[] { payment.TableNo, payment.BillNo, payment.MYEGPaymentSuccess, payment.CCNO, payment.CCExpDate,
                        payment.MerchantId, payment.TxCode, payment.MYEGPaymentTimeStamp, payment.MYEGPaidAmount, payment.MYEGPaymentStatus });

                APIPaymentResult none = manager.CheckPaymentStatus("E2");
                Assert.Equal("E2", none.TableNo);
                Assert.Null(none.BillNo);
                Assert.False(none.MYEGPaymentSuccess);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
