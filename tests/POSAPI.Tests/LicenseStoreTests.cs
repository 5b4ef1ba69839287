using System;
using Auditing;
using Xunit;

namespace POSAPI.Tests
{
    [Collection("POSAPI")]
    public class LicenseStoreTests
    {
        [Fact]
        public void DecryptReadsValuesEncryptedWithTheFixedKey()
        {
            // Round trip through the fixture's Encrypt, which uses the same key and IV.
            Assert.Equal("SYSDBA", LicenseStore.Decrypt(PosFixture.Encrypt("SYSDBA")));
        }

        [Fact]
        public void MachineCodeMapsTheFirstThreeDigitsToKeysAndShiftsTheRest()
        {
            LicenseStore.DongleSerial = PosFixture.DongleSerial;
            // Clearing MachineCode makes GetMachineCode work again from the DongleSerial set
            // above.
            LicenseStore.MachineCode = null;
            Assert.Equal(StringTable.GetString102() + StringTable.GetString108() + StringTable.GetString101() + "8", LicenseStore.GetMachineCode());

            // A serial with a non-digit and no serial at all both give null.
            LicenseStore.DongleSerial = "27x5";
            LicenseStore.MachineCode = null;
            Assert.Null(LicenseStore.GetMachineCode());
            LicenseStore.DongleSerial = null;
            Assert.Null(LicenseStore.GetMachineCode());
        }

        [Fact]
        public void DongleSerialComesFromTheDeviceOrFallsBack()
        {
            string variable = SecureDongle.SecureDonglecomClass.SerialVariable;
            try
            {
                Assert.Equal(PosFixture.DongleSerial, LicenseStore.ReadDongleSerial());
                // A missing serial and "0" both fall back to GetString77.
                Environment.SetEnvironmentVariable(variable, null);
                Assert.Equal(StringTable.GetString77(), LicenseStore.ReadDongleSerial());
                Environment.SetEnvironmentVariable(variable, "0");
                Assert.Equal(StringTable.GetString77(), LicenseStore.ReadDongleSerial());
            }
            finally
            {
                Environment.SetEnvironmentVariable(variable, PosFixture.DongleSerial);
            }
        }

        [Fact]
        public void BuildEWalletConnectionStringFallsBackWhenAValueIsMissing()
        {
            string login = PosFixture.GetValue(StringTable.GetString71());
            Assert.Equal(PosFixture.GetValue(StringTable.GetString76()) + StringTable.GetString74() + "SYSDBA" + StringTable.GetString75() + "masterkey",
                LicenseStore.BuildEWalletConnectionString());
            try
            {
                // Without the login value the builder returns GetString77, and finally puts the
                // value back for the other tests.
                PosFixture.SetValue(StringTable.GetString71(), null);
                Assert.Equal(StringTable.GetString77(), LicenseStore.BuildEWalletConnectionString());
            }
            finally
            {
                PosFixture.SetValue(StringTable.GetString71(), login);
            }
        }
    }
}
