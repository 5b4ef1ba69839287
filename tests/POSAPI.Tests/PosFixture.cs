using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Auditing;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace POSAPI.Tests
{
    /// <summary>
    /// One fixture serves the whole collection. Parallelization is off for the assembly because all
    /// tests share the database, the registry key and the event log.
    /// </summary>
    [CollectionDefinition("POSAPI")]
    public class PosCollection : ICollectionFixture<PosFixture> { }

    /// <summary>
    /// A fresh database from src/schema.sql on the local Firebird server, and the registry values
    /// written before any class of the library is touched (the current user's key, as the library
    /// reads it). The event log goes to a folder of this run.
    /// </summary>
    public class PosFixture : IDisposable
    {
        public const string DongleSerial = "2795";
        public readonly string Database;
        public readonly string ConnectionString;
        public readonly string RunFolder;

        public PosFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "POSAPI.sln"))) { root = Path.GetDirectoryName(root.TrimEnd('/')); }
            RunFolder = Path.Combine(Path.GetTempPath(), "posapi-test");
            // An earlier run's folder is removed so its event log entries cannot satisfy this
            // run's checks.
            if (Directory.Exists(RunFolder)) { Directory.Delete(RunFolder, true); }
            Directory.CreateDirectory(RunFolder);
            // Set before any EventLog is created, so entries go to the run folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(RunFolder, "eventlog"));
            // ReadDongleSerial gets its serial through this variable, which LicenseStoreTests
            // changes and restores.
            Environment.SetEnvironmentVariable(SecureDongle.SecureDonglecomClass.SerialVariable, DongleSerial);

            Database = "/var/lib/firebird/3.0/data/posapi-test.fdb";
            // File.Delete does not throw when the file is missing.
            File.Delete(Database);
            using (Process create = Process.Start(new ProcessStartInfo("bash", "scripts/create-db.sh " + Database)
                { WorkingDirectory = root, UseShellExecute = false }))
            {
                create.WaitForExit();
                Assert.Equal(0, create.ExitCode);
            }
            // The connection strings hold no credentials. Login and password go in as encrypted
            // values, and BuildEWalletConnectionString appends them.
            string connection = "DataSource=127.0.0.1;Port=3050;Database=" + Database + ";";
            ConnectionString = connection + "User=SYSDBA;Password=masterkey;";

            SetValue(StringTable.GetString71(), Encrypt("SYSDBA"));
            SetValue(StringTable.GetString72(), Encrypt("masterkey"));
            SetValue(StringTable.GetString73(), connection);
            SetValue(StringTable.GetString76(), connection);
            SetValue(StringTable.GetString96(), "true");
            SetValue(StringTable.GetString95(), "en-GB");
            SetValue(StringTable.GetString83(), DateTime.Now.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-GB")));
            SetValue(StringTable.GetString84(), "1440");
            SetValue(StringTable.GetString82(), "");
            SetValue(StringTable.GetString98(), "true");
            SetValue(StringTable.GetString79(), "127.0.0.1");
            // InitPassesTheEWalletEventsOnToThePOS overwrites this port with its listener's.
            SetValue(StringTable.GetString81(), "1");
        }

        public static void SetValue(string name, string value)
        {
            using (RegistryKey key = LicenseStore.GetRootKey().CreateSubKey(StringTable.GetString70()))
            {
                // A null value removes the entry, and DeleteValue with false does not throw when
                // it is missing.
                if (value == null) { key.DeleteValue(name, false); } else { key.SetValue(name, value); }
            }
        }

        public static string GetValue(string name)
        {
            using (RegistryKey key = LicenseStore.GetRootKey().OpenSubKey(StringTable.GetString70()))
            {
                return (string)key.GetValue(name);
            }
        }

        /// <summary>AES-256-CBC with the fixed key and IV of LicenseStore.Decrypt, over UTF-16LE, as Base64.</summary>
        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF"), Encoding.ASCII.GetBytes("IV_PLACEHOLDER__")))
            {
                byte[] plain = Encoding.Unicode.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public List<Object[]> Rows(string sql, params Object[] values)
        {
            List<Object[]> rows = new List<Object[]>();
            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                FbCommand command = new FbCommand(sql, connection);
                // Values bind by position to @p0, @p1 and so on.
                for (int i = 0; i < values.Length; i++) { command.Parameters.AddWithValue("@p" + i, values[i]); }
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Object[] row = new Object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public void Execute(string sql, params Object[] values)
        {
            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                FbCommand command = new FbCommand(sql, connection);
                for (int i = 0; i < values.Length; i++) { command.Parameters.AddWithValue("@p" + i, values[i]); }
                // No transaction is given, so the client commits the statement itself and the
                // library's own connections see it at once.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Polls until the condition holds, for at most 20 seconds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The time is checked before each sleep, so a condition that never holds fails
                // after about 20 seconds.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // Releases pooled connections to the test database at the end of the run.
            FbConnection.ClearAllPools();
        }
    }
}
