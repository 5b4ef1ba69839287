using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Auditing;
using Xunit;

namespace POSAPI.Tests
{
    /// <summary>
    /// Tests in this collection share PosFixture and xUnit runs them one at a time, which matters
    /// because they change shared settings.
    /// </summary>
    [Collection("POSAPI")]
    public class TransactionsManagerTests
    {
        readonly PosFixture db;
        readonly TransactionsManager manager = new TransactionsManager();
        static readonly DateTime When = new DateTime(2026, 12, 1, 10, 30, 0);

        public TransactionsManagerTests(PosFixture fixture) { db = fixture; }

        APITransactionResult Store(string id, decimal sales, string salesInfo = "info")
        {
            return manager.StoreTransaction(id, "R1", "C" + id, When, salesInfo, sales, 1.5m, 2.25m, 0.5m, 0.75m, 3m, 4m, 5m);
        }

        Object[] Transaction(string id)
        {
            List<Object[]> rows = db.Rows("select * from STORETRANSACTION where TRANSACTIONID = @p0", id);
            return rows.Count == 1 ? rows[0] : null;
        }

        /// <summary>
        /// Rows appear after StoreTransaction returns, so reads poll until the row exists.
        /// </summary>
        void WaitForTransaction(string id) { PosFixture.WaitFor(() => Transaction(id) != null); }

        [Fact]
        public void StoreTransactionStoresASignedRowWithTheDongleSerial()
        {
            LicenseStore.MachineCode = null;
            APITransactionResult result = Store("T1", 10.5m);
            Store("T2", 10.6m);
            // Storing T1 a second time must not overwrite or duplicate it: the row still holds
            // 10.5 and Transaction only returns a row when exactly one exists.
            Store("T1", 99m);
            WaitForTransaction("T2");
            string registerId = StringTable.GetString102() + StringTable.GetString108() + StringTable.GetString101() + "8";

            Assert.True(result.Succes);
            Assert.Equal(registerId, result.RegisterId);
            Object[] row = Transaction("T1");
            Assert.Equal(new Object[] { "T1", "R1", "CT1", When, "info", 10.5m, 1.5m, 2.25m, 0.5m, 0.75m, false, false },
                new ArraySegment<Object>(row, 0, 12));
            // Column 19 stays empty until the row is voided.
            Assert.Equal(new Object[] { registerId, 3m, 4m, 5m, false, PosFixture.DongleSerial, DBNull.Value },
                new ArraySegment<Object>(row, 13, 7));
            Assert.False(string.IsNullOrEmpty((string)row[12]));
            Assert.NotEqual(row[12], Transaction("T2")[12]);
        }

        [Fact]
        public void StoreTransactionSkipsDisabledAndDummyTransactionsAndCutsLongSalesInfo()
        {
            PosFixture.SetValue(StringTable.GetString98(), "false");
            APITransactionResult disabled = Store("T10", 1m);
            PosFixture.SetValue(StringTable.GetString98(), "true");
            Assert.True(disabled.Succes);
            Assert.Equal(StringTable.GetString111(), disabled.ErrorMessage);

            Assert.True(Store(StringTable.GetString115(), 1m).Succes);
            // 8001 characters are cut to 8000.
            Store("T11", 1m, new string('x', 8001));
            // T11 was stored last, so once it is visible, T10 and the dummy would be too if they
            // had been stored.
            WaitForTransaction("T11");
            Assert.Equal(new string('x', 8000), Transaction("T11")[4]);
            Assert.Null(Transaction("T10"));
            Assert.Null(Transaction(StringTable.GetString115()));
        }

        [Fact]
        public void StoreTransactionSignsTheStoredRowWhateverTheCulture()
        {
            Store("T50", 12.345m);
            WaitForTransaction("T50");
            Object[] row = Transaction("T50");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the signature must not depend on the thread
            // culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                Assert.Equal(row[12], SignedReportSender.ComputeSignature((string)row[0], (string)row[1], (string)row[2], (DateTime)row[3],
                    (string)row[4], (decimal)row[5], (decimal)row[6], (decimal)row[7], (decimal)row[8], (decimal)row[9]));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void StoreTransactionDoubleStoresTheSameDecimals()
        {
            // The expected 1.1m and similar values only hold if the double-to-decimal conversion
            // rounds away binary error.
            manager.StoreTransactionDouble("T20", "R1", "C", When, "info", 10.25, 1.1, 2.2, 0.3, 0.4, 5.5, 6.6, 7.7);
            WaitForTransaction("T20");
            Object[] row = Transaction("T20");
            Assert.Equal(new Object[] { 10.25m, 1.1m, 2.2m, 0.3m, 0.4m }, new ArraySegment<Object>(row, 5, 5));
            Assert.Equal(new Object[] { 5.5m, 6.6m, 7.7m }, new ArraySegment<Object>(row, 14, 3));
        }

        [Fact]
        public void VoidTransactionMarksTheRowVoided()
        {
            Store("T30", 1m);
            WaitForTransaction("T30");
            // Mark the row as sent first, so the test proves voiding resets column 10 to false.
            db.Execute("update STORETRANSACTION set ISSENDED = true where TRANSACTIONID = 'T30'");
            DateTime before = DateTime.Now.AddSeconds(-1);

            APITransactionResult result = manager.VoidTransaction("T30");

            Assert.True(result.Succes);
            Object[] row = Transaction("T30");
            Assert.Equal(new Object[] { false, true }, new ArraySegment<Object>(row, 10, 2));
            Assert.InRange((DateTime)row[19], before, DateTime.Now.AddSeconds(1));
        }

        [Fact]
        public void StoreTransactionStartsTheSDCheckerOncePerPeriod()
        {
            string done = Path.Combine(db.RunFolder, "sdchecker-ran");
            string script = Path.Combine(db.RunFolder, "sdchecker.sh");
            File.WriteAllText(script, "#!/bin/sh\ntouch " + done + "\n");
            // Under Mono the high bit of the attributes carries the Unix mode: 0755.
            File.SetAttributes(script, (FileAttributes)unchecked((int)0x80000000 | (0x1ED << 16)));
            CultureInfo culture = CultureInfo.GetCultureInfo(PosFixture.GetValue(StringTable.GetString95()));
            PosFixture.SetValue(StringTable.GetString82(), script);
            try
            {
                // The last run was 30 minutes ago and the period is 20, so T40 is due to start the
                // checker.
                PosFixture.SetValue(StringTable.GetString83(), DateTime.Now.AddMinutes(-30).ToString(culture));
                PosFixture.SetValue(StringTable.GetString84(), "20");
                Store("T40", 1m);
                PosFixture.WaitFor(() => File.Exists(done));
                DateTime last = DateTime.Parse(PosFixture.GetValue(StringTable.GetString83()), culture);
                Assert.InRange(last, DateTime.Now.AddMinutes(-1), DateTime.Now);

                File.Delete(done);
                // Only 10 of the 20 minutes have passed, so T41 must not start it.
                PosFixture.SetValue(StringTable.GetString83(), DateTime.Now.AddMinutes(-10).ToString(culture));
                Store("T41", 1m);
                WaitForTransaction("T41");
                // A process that never starts cannot be awaited, so allow it a grace period.
                System.Threading.Thread.Sleep(500);
                Assert.False(File.Exists(done));
            }
            finally
            {
                PosFixture.SetValue(StringTable.GetString82(), "");
                // 1440 minutes is 24 hours.
                PosFixture.SetValue(StringTable.GetString84(), "1440");
            }
        }
    }
}
