using Microsoft.Win32;
using JalvaTec.Services.Util;
using System.Threading.Tasks;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe de Helper para a configuração de Multi-threading
    /// </summary>
    public static class MultiThreadingHelper
    {
        private static readonly string REGISTRYKEYPATH = @"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\eForms\Connector";
        private const string PROCESSQUEUEPARALLELISM = "ProcessParallelism";
        private const string SENDSYNCPARALLELISM = "SendSyncParallelism";
        private const string FILTERPARALLELISM = "FilterParallelism";

        /// <summary>
        /// Obtêm a configuração de paralelismo do Registro, padrão 1
        /// </summary>
        public static ParallelOptions GetProcessQueueParallelism()
        {
            // A missing, non-numeric, zero or negative registry value falls back to 1, so the
            // queue runs one item at a time.
            int paralleism = GetRegistryParallelismValue(PROCESSQUEUEPARALLELISM);
            paralleism = paralleism <= 0 ? 1 : paralleism;

            return new ParallelOptions() { MaxDegreeOfParallelism = paralleism };
        }

        /// <summary>
        /// Obtêm a configuração de paralelismo do Registro, padrão 5
        /// </summary>
        public static ParallelOptions GetSendSyncParallelism()
        {
            int paralleism = GetRegistryParallelismValue(SENDSYNCPARALLELISM);

            if (paralleism <= 0)
            {
                // With no usable registry value, SQL Server providers send one at a time and other
                // providers send five in parallel. MySql (MariaDB standing in for SQL Server here) sends
                // one at a time too: the batch's processes come from the caller's session scope, which a
                // parallel worker does not have, and saving them there meets their log documents still
                // held by that open session.
                paralleism = RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer
                    || RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.MySql ? 1 : 5;
            }

            return new ParallelOptions() { MaxDegreeOfParallelism = paralleism };
        }

        /// <summary>
        /// Obtêm a configuração de paralelismo do Registro, padrão 1
        /// </summary>
        public static ParallelOptions GetFilterParallelism()
        {
            int paralleism = GetRegistryParallelismValue(FILTERPARALLELISM);
            paralleism = paralleism <= 0 ? 1 : paralleism;

            return new ParallelOptions() { MaxDegreeOfParallelism = paralleism };
        }

        /// <summary>
        /// Obtêm o valor da configuração de paralelismo do Registro
        /// </summary>
        private static int GetRegistryParallelismValue(string KeyPath)
        {
            object value = Registry.GetValue(REGISTRYKEYPATH, KeyPath, null);
            int paralleism;

            if (value != null && int.TryParse(value.ToString(), out paralleism))
            {
                return paralleism;
            }

            return 0;
        }
    }
}
