/*
 * Builds the database connection from two registry values under the Connector key, records the
 * provider code in Provider for later SQL rewriting, and logs exceptions to the Windows event log.
 * The stored connection string is first treated as Base64 Rijndael ciphertext and passed through
 * Decrypt and Operation. On a Base64 format error the raw value is used instead.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using Microsoft.Win32;

namespace JalvaTec.eForms.CreateConnections
{
    public static class Utility
    {
        /// <summary>
        /// Set only as a side effect of CreateConnection, on every call; before the first call it
        /// reads 0.
        /// </summary>
        public static int Provider { get; private set; }

        /// <summary>
        /// Returns null for any provider code other than 2, 3 or 6, and callers then fail on Open or
        /// inside using.
        /// </summary>
        public static IDbConnection CreateConnection()
        {
            var connString = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\eForms\Connector", "ConnectionString", null).ToString();
            // As DatabaseContext reads the same value: a connection string stored in clear is taken as it is.
            try { connString = Decrypt(connString); }
            catch (FormatException) { }
            // A missing Provider value converts to 0, which falls to the null return.
            Provider = Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\eForms\Connector", "Provider", null));

            switch (Provider)
            {
                case 2:
                    return new SqlConnection(connString);
                case 3:
                    return new OracleConnection(connString);
                case 6:
                    return new MySqlConnection(connString);
                default:
                    return null;
            }
        }

        public static string Decrypt(string str)
        {
            using (var rijndaelManaged = new RijndaelManaged())
            using (var decryptor = rijndaelManaged.CreateDecryptor(Encoding.UTF8.GetBytes("__ENCRYPTION_KEY")
                        , Encoding.UTF8.GetBytes("__ENCRYPTION_IV_")))
            {
                // Non-Base64 input throws FormatException here, which is what CreateConnection
                // catches to fall back to the raw string.
                var cryptedBytes = Convert.FromBase64String(str);
                var plainBytes = Operation(decryptor, cryptedBytes);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }

        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            using (var memory = new System.IO.MemoryStream())
            using (var crypto = new CryptoStream(memory, op, CryptoStreamMode.Write))
            {
                crypto.Write(input, 0, input.Length);
                // Close flushes the final padded block into memory; MemoryStream.ToArray still
                // returns the bytes after the stream is closed.
                crypto.Close();
                return memory.ToArray();
            }
        }

        public static void LogErrorOnStackTrace(Exception ex)
        {
            EventLog.WriteEntry("JalvaTec.eForms.Patch.Create300Connections", ex.Message, EventLogEntryType.Error);
            // Recurses down the inner-exception chain, writing one Error entry per exception,
            // outermost first, with message text only.
            if (ex.InnerException != null) LogErrorOnStackTrace(ex.InnerException);
        }
    }
}
