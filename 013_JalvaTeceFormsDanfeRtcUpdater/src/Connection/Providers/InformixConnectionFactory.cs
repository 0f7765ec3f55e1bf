/*
 * Creates an Informix connection by loading the IBM.Data.Informix assembly at run time and
 * creating IfxConnection through reflection, so the driver type is resolved only when Create runs.
 * LoadAssembly first tries to load the assembly by name. If that fails, it probes a fixed list of
 * paths, most of them relative to the application base directory. The first file that exists and
 * loads wins, and if none does it throws InvalidOperationException. ParameterPrefix gives "?" as
 * this provider's parameter marker.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection.Providers
{
    /// <summary>
    /// Conexão IBM Informix via driver IBM.Data.Informix (.NET). Requer DLL em x86.
    /// </summary>
    internal static class InformixConnectionFactory
    {
        public static IDbConnection Create(string connectionString)
        {
            var asm = LoadAssembly();
            // With throwOnError true, GetType throws if the loaded assembly lacks the type instead
            // of returning null.
            var connType = asm.GetType("IBM.Data.Informix.IfxConnection", throwOnError: true);
            // The cast throws InvalidCastException if the created type does not implement
            // IDbConnection; the connection is returned unopened.
            var conn = (IDbConnection)Activator.CreateInstance(connType);
            conn.ConnectionString = connectionString;
            return conn;
        }

        public static string ParameterPrefix
        {
            get { return "?"; }
        }

        private static Assembly LoadAssembly()
        {
            const string driverName = "IBM.Data.Informix";

            try
            {
                // Load by assembly name; any exception is swallowed so the file-path probing below
                // runs.
                return Assembly.Load(driverName);
            }
            catch
            {
                // continua e tenta por caminho físico
            }

            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var candidates = new[]
            {
                Path.Combine(baseDir, "IBM.Data.Informix.dll"),
                Path.GetFullPath(Path.Combine(baseDir, @"..\..\..\..\Library\Terceiro\IBM\3.0.1000.2\IBM.Data.Informix.dll")),
                Path.GetFullPath(Path.Combine(baseDir, @"..\..\..\..\..\Library\Terceiro\IBM\3.0.1000.2\IBM.Data.Informix.dll")),
                Path.GetFullPath(Path.Combine(baseDir, @"..\..\..\..\JalvaTec.UpdateDatabase\Library\IBM.Data.Informix.dll")),
                @"C:\Program Files (x86)\IBM\Informix\Client-SDK\bin\netf20\IBM.Data.Informix.dll"
            };

            // Candidates are tried in array order. A file that exists but fails to load is
            // skipped, so a later path can still succeed.
            foreach (var path in candidates)
            {
                try
                {
                    if (!File.Exists(path))
                        continue;

                    return Assembly.LoadFrom(path);
                }
                catch
                {
                    // próximo candidato
                }
            }

            // Reached only when the name load and every candidate path have failed.
            throw new InvalidOperationException(
                "Driver IBM.Data.Informix não encontrado. Compile em x86, garanta IBM.Data.Informix.dll na pasta do .exe " +
                "(Library\\Terceiro\\IBM\\3.0.1000.2) ou instale o IBM Informix Client SDK.");
        }
    }
}
