/*
 * Logging wrapper around the PclBuilder component, whose calls take an IntPtr job handle. Callers
 * create a job, add commands and formularies in print order, read the built bytes and then delete
 * the job. PrintProcessPclService follows this order.
 */
using log4net;
using JalvaTec.eForms.EPrint.Core.Services.Components;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class PclBuilderService
    {
        #region Properties

        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.PclBuilderService);

        #endregion Properties

        public virtual IntPtr CreateJob()
        {
            Log.Debug("Iniciando um novo trabalho de impressão.");
            return PclBuilder.CreateJob();
        }

        public virtual void AddCommand(IntPtr job, string command)
        {
            Log.DebugFormat("Adicionando o comando {0} no trabalho de impressão.", command);
            byte[] data = command.ConvertToByte();
            // The size passed is the string's character count, not the length of the byte array.
            var dataSize = command.Length;
            PclBuilder.AddCommand(job, data, dataSize);
        }

        /// <summary>
        /// Returns true only when PclBuilder reports success. A null mask (formulary not found) or
        /// an exception is logged and yields false, so callers choose whether to continue instead
        /// of catching.
        /// </summary>
        public virtual bool AddFormulary(IntPtr job, byte[] maskBuffer, string xmlRegisters, string formName)
        {
            if (maskBuffer != null)
            {
                var maskSize = maskBuffer.Length;
                var xmlDataBuffer = xmlRegisters.ConvertToByte();
                var xmlDataSize = xmlRegisters.Length;
                try
                {
                    Log.Debug("Adicionando o formulário no trabalho de impressão.");
                    var result = PclBuilder.AddFormulary(job, maskBuffer, maskSize, xmlDataBuffer, xmlDataSize);
                    return result;
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Erro ao tentar adicionar o formulário na impressão. Detalhes: {0}", ex.FormatExceptionMsg());
                }
            }
            else
            {
                Log.ErrorFormat("O formulário {0} não foi encontrado no diretório de formulários.", formName);
            }
            return false;
        }

        public virtual byte[] GetBytes(IntPtr job)
        {
            Log.Debug("Pegando os bytes do trabalho de impressão.");
            int dataSize = 0;
            // The native call fills dataSize by reference and returns a pointer. Those bytes are
            // copied into a managed array of that size, which is independent of the native job.
            var data = PclBuilder.GetBytes(job, ref dataSize);
            var bytes = new byte[dataSize];
            Marshal.Copy(data, bytes, 0, dataSize);
            return bytes;
        }

        /// <summary>
        /// Call this once per job, after GetBytes has copied the output.
        /// </summary>
        public virtual void DeleteJob(IntPtr ptr)
        {
            Log.Debug("Deletando o trabalho de impressão.");
            PclBuilder.DeleteJob(ptr);
        }
    }
}
