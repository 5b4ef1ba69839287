/*
 * Reads licensing, trial and database connection settings from one registry subkey under a hive
 * chosen by runtime, and derives a machine code from a dongle serial. Each registry reader opens
 * the subkey named by StringTable.GetString70 under GetRootKey, reads values and closes the key in
 * a finally block. Some readers swallow failures and return a StringTable default; others let
 * exceptions out. Stored credentials pass through Decrypt before being spliced into connection
 * strings. CheckTrialExpired is the only method that writes, resetting a timestamp, and
 * GetMachineCode caches its result in MachineCode and needs DongleSerial set first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Auditing { 

    internal static class LicenseStore {
        internal static string ConnectionString;
        internal static string EWalletConnectionString;
        internal static string CompanyName;
        internal static string LicenseeName;
        internal static string LicenseKey;
        internal static bool IsTrialMode;
        internal static int TrialDays;
        internal static string RegistrationDate;
        internal static string UserEmail;
        internal static string TimeLogging;
        internal static string ActivationCode;
        /// <summary>
        /// GetMachineCode reads this field rather than calling ReadDongleSerial, so it must hold a
        /// string of digits before the first call.
        /// </summary>
        internal static string DongleSerial;
        internal static string EncryptedKey;
        internal static string EncryptedLicense;
        /// <summary>
        /// Cache for GetMachineCode. A null or empty value makes the next call recompute it.
        /// </summary>
        internal static string MachineCode;

        /// <summary>
        /// The CurrentUser hive is used only when running on Mono; otherwise LocalMachine is used.
        /// Every reader below goes through this, so all settings come from one hive.
        /// </summary>
        internal static Microsoft.Win32.RegistryKey GetRootKey() {
            if (IsRunningOnMono()) {
                return Microsoft.Win32.Registry.CurrentUser;
            }
            return Microsoft.Win32.Registry.LocalMachine;
        }

        /// <summary>
        /// True when the type named by StringTable.GetString69, which only Mono has, can be loaded.
        /// </summary>
        internal static bool IsRunningOnMono() {
            return Type.GetType(StringTable.GetString69()) != null;
        }
        /// <summary>
        /// This throws if the subkey or any value is missing, because there is no catch. Compare
        /// BuildEWalletConnectionString.
        /// </summary>
        internal static string BuildConnectionString() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                // If the subkey is absent, OpenSubKey returns null and the next line throws
                // NullReferenceException; the finally block then skips Close because registryKey
                // is still null.
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                string user = (string)registryKey.GetValue(StringTable.GetString71());
                string encPsw = (string)registryKey.GetValue(StringTable.GetString72());
                // The result is built in this order: the stored prefix, a fixed separator, the
                // decrypted user, a second separator and the decrypted password.
                return (string)registryKey.GetValue(StringTable.GetString73()) + StringTable.GetString74()
                    + Decrypt(user) + StringTable.GetString75() + Decrypt(encPsw);
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        /// <summary>
        /// This matches BuildConnectionString except that it reads the prefix from value
        /// GetString76. Any failure returns the GetString77 fallback instead of throwing.
        /// </summary>
        internal static string BuildEWalletConnectionString() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                string user = (string)registryKey.GetValue(StringTable.GetString71());
                string encPsw = (string)registryKey.GetValue(StringTable.GetString72());
                return (string)registryKey.GetValue(StringTable.GetString76())
                    + StringTable.GetString74() + Decrypt(user) + StringTable.GetString75() + Decrypt(encPsw);
            }
            catch (Exception) {
                // Decrypt failures land here too, because Decrypt throws on a null or
                // undecryptable value.
                return StringTable.GetString77();
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static string GetEWalletHostIP() {
            Microsoft.Win32.RegistryKey registryKey = null;
            string value = StringTable.GetString78();
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                // The default survives only if opening or casting throws. When the subkey exists
                // but the value does not, GetValue gives null and null is returned.
                value = (string)registryKey.GetValue(StringTable.GetString79());
                return value;
            }
            catch (Exception) {
                return value;
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        /// <summary>
        /// Works like GetEWalletHostIP, with GetString80 as the default.
        /// </summary>
        internal static string GetEWalletHostPort() {
            Microsoft.Win32.RegistryKey registryKey = null;
            string value = StringTable.GetString80();
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                value = (string)registryKey.GetValue(StringTable.GetString81());
                return value;
            }
            catch (Exception) {
                return value;
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        /// <summary>
        /// Throws NullReferenceException when the subkey is missing and returns null when only the
        /// value is missing; GetTimeLogging, GetEMSConfig and GetCompany behave the same way.
        /// </summary>
        internal static string GetRegisteredName() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                return (string)registryKey.GetValue(StringTable.GetString82());
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static bool CheckTrialExpired() {
            bool isFound = true; 
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                // The stored time is parsed with the culture named by GetCultureName, the same
                // culture used when it is written below. Changing that setting between runs can
                // make Parse fail or misread the date.
                DateTime lastUpDt = DateTime.Parse(registryKey.
                    GetValue(StringTable.GetString83()).ToString(), CultureInfo.GetCultureInfo(GetCultureName()).DateTimeFormat);
                int expiresIn = GetTrialDays();
                // new TimeSpan(days, hours, minutes, seconds) puts expiresIn in the minutes slot,
                // so a stored value of 1440 gives a 24-hour window. The result is true once more
                // time than that has passed.
                isFound = DateTime.Now - lastUpDt > new TimeSpan(0, 0, expiresIn, 0);
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
            // On expiry the timestamp is rewritten to now, so a call soon after returns false
            // until another full window passes.
            if (isFound == true) {
                Microsoft.Win32.RegistryKey timeKey = null;
                try {
                    // CreateSubKey is used because the key from OpenSubKey above was opened
                    // read-only, and SetValue on it would throw.
                    timeKey = GetRootKey().CreateSubKey(StringTable.GetString70());
                    timeKey.SetValue(StringTable.GetString83(), DateTime.Now.ToString(CultureInfo.GetCultureInfo(GetCultureName())));
                }
                finally {
                    if (timeKey != null) {
                        timeKey.Close();
                    }
                }
            }
            return isFound;
        }

        internal static int GetTrialDays() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                // A missing value throws NullReferenceException on ToString, and non-numeric text
                // throws FormatException; neither is caught.
                int sec = Int32.Parse(registryKey.GetValue(StringTable.GetString84()).ToString());
                return sec;
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static string Decrypt(string encrypted) {
            // RijndaelManaged defaults to a 128-bit block, CBC mode and PKCS7 padding, so the
            // input must have been encrypted with this same key, IV, mode and padding.
            RijndaelManaged rijndaelManaged = new RijndaelManaged();

            rijndaelManaged.Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
            rijndaelManaged.IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
            byte[] buffer = null;
            try {
                byte[] encryptedBytes = Convert.FromBase64String(encrypted);
                using (MemoryStream memoryStream = new MemoryStream()) {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(), CryptoStreamMode.Write)) {
                        cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                        // FlushFinalBlock decrypts the last block and strips its padding. Reading
                        // the stream before this call would lose the tail of the plaintext.
                        cryptoStream.FlushFinalBlock();
                        // The stream is rewound because writing left Position at the end.
                        memoryStream.Position = 0L;
                        buffer = new byte[(int)memoryStream.Length];
                        memoryStream.Read(buffer, 0, (int)memoryStream.Length);
                        cryptoStream.Close();
                    }
                }
            }
            catch (System.Exception) {
            }
            // Plaintext is decoded as UTF-16 little-endian. For example, a two-character value is
            // four bytes, padded to one 16-byte block and stored as 24 Base64 characters. If
            // anything above failed, buffer is still null and this call throws
            // ArgumentNullException instead of the original error.
            return new UnicodeEncoding().GetString(buffer);
        }
      
        internal static string BuildConnectionStringFromParts() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                string user = (string)registryKey.GetValue(StringTable.GetString71());
                string encPsw = (string)registryKey.GetValue(StringTable.GetString72());
                string dataSource = (string)registryKey.GetValue(StringTable.GetString85());
                string dbase = (string)registryKey.GetValue(StringTable.GetString86());
                // String.Format turns a missing port value (null) into an empty string in the
                // result rather than throwing.
                string port = String.Format(StringTable.GetString87(), registryKey.GetValue(StringTable.GetString88()));
                System.Text.StringBuilder conb = new System.Text.StringBuilder();
                // Pieces are appended in a fixed order: data source, database, port, a constant
                // segment, then the decrypted user and password.
                conb.AppendFormat(StringTable.GetString89(), dataSource).AppendFormat(StringTable.GetString90(), dbase)
                    .AppendFormat(StringTable.GetString91(), port).Append(StringTable.GetString92()).AppendFormat(StringTable.GetString93(), Decrypt(user))
                    .AppendFormat(StringTable.GetString94(), Decrypt(encPsw));
                return conb.ToString();
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        /// <summary>
        /// The returned name feeds CultureInfo.GetCultureInfo in CheckTrialExpired, which throws on
        /// null, so a missing value makes the trial check throw.
        /// </summary>
        internal static string GetCultureName() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                string loc = (string)registryKey.GetValue(StringTable.GetString95());
                return loc;
            } finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static string GetTimeLogging() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                return (string)registryKey.GetValue(StringTable.GetString96());
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static string GetStoredId() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                // A missing value returns null. Only a missing subkey or a non-string value
                // reaches the fallback below.
                return (string)registryKey.GetValue(StringTable.GetString97());
            }
            catch (Exception) {
                return StringTable.GetString77();
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }
        /// <summary>
        /// Returns the dongle serial as decimal text. It returns the GetString77 default when the
        /// COM call throws, returns non-zero, or reports serial 0.
        /// </summary>
        internal static string ReadDongleSerial() {
            string id = StringTable.GetString77();
            try {

                Byte[] p = new Byte[720];
                ushort lpwFM = 0;
                uint lpdwSeedCode = 0;
                uint lpdwSN = 0;
                ushort p1 = 0;
                ushort p2 = 0;
                ushort p3 = 0;
                ushort p4 = 0;
                SecureDongle.SecureDonglecomClass obClass = new SecureDongle.SecureDonglecomClass();
                SecureDongle.ISecureDonglecom intf = obClass;

                Object obj = p;
                // The byte array is boxed into obj so the COM call can pass it by reference. Any
                // exception here, including failure to create the component, falls into the empty
                // catch.
                ulong rel = intf.SecureDongle(1, ref lpwFM, ref lpdwSeedCode, ref lpdwSN, ref p1, ref p2, ref p3, ref p4, ref obj);

                if (rel == 0) {
                    p = (byte[])obj;
                    if(lpdwSN != 0) 
                        id = lpdwSN.ToString();
                }
            }
            catch (Exception) {
            }
            return id;
        }

        public static string GetEMSConfig() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                return (string)registryKey.GetValue(StringTable.GetString98());
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        public static string GetCompany() {
            Microsoft.Win32.RegistryKey registryKey = null;
            try {
                registryKey = GetRootKey().OpenSubKey(StringTable.GetString70());
                return (string)registryKey.GetValue(StringTable.GetString99());
            }
            finally {
                if (registryKey != null) {
                    registryKey.Close();
                }
            }
        }

        internal static string GetMachineCode() {
            // Computes only while the cache is null or empty. A failure returns null without
            // touching MachineCode, so later calls retry.
            if (string.IsNullOrEmpty(MachineCode)) {
                try {
                    string[] keys = { StringTable.GetString100(), StringTable.GetString101(), StringTable.GetString102(), StringTable.GetString103(),
                        StringTable.GetString104(), StringTable.GetString105(), StringTable.GetString106(), StringTable.GetString107(), StringTable.GetString108(), StringTable.GetString109() };
                    System.Text.StringBuilder str = new System.Text.StringBuilder();
                    // Each digit d at position i becomes (d + i) % 10; the first three positions
                    // pick from keys and later ones append the digit. For "4817": 4 gives keys[4],
                    // 8+1=9 gives keys[9], 1+2=3 gives keys[3], and 7+3=10 gives 0. The result is
                    // GetString104, GetString109, GetString103, then "0".
                    for (int i = 0; i < DongleSerial.Length; i++) {
                        // A non-digit character, or a null DongleSerial, throws here and is
                        // caught, which gives null.
                        int digit = Convert.ToInt32(DongleSerial.Substring(i, 1));
                        digit = digit + i;
                        digit = digit % 10;
                        if (i < 3) {
                            str.Append(keys[digit]);
                        } else {
                            str.Append(digit);
                        }
                    }
                    // An empty DongleSerial skips the loop and stores "". The empty check treats
                    // that as uncached, so it is recomputed on every call.
                    MachineCode = str.ToString();
                } catch (Exception) {
                    return null;
                }
            }
            return MachineCode;
        }

    }
}
