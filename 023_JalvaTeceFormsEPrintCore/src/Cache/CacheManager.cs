/*
 * Serves form file bytes from a process-wide static list matched by name and extension, ignoring
 * case, and reads from disk only on a miss. GetFormularyBuffer checks the list, builds the file
 * path, reads it through IoService and stores any non-null result. SetFormularyBuffer either
 * overwrites the buffer of an existing entry or adds a new one. FormularyCache is static, so every
 * CacheManager instance shares the same entries and the same clearing.
 */
using System.Collections.Generic;
using System;
using JalvaTec.eForms.EPrint.Core.DTO;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using log4net;
using System.IO;

namespace JalvaTec.eForms.EPrint.Core.Cache
{
    public class CacheManager
    {
        public CacheManager()
        {
            IoService = new IoService();
        }

        public IoService IoService { get; set; }
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.PrinterThreadService);

        /// <summary>
        /// Retries by recursion. With the default tries = 3, failures call again with 2, then 1,
        /// and at 1 the whole shared cache is cleared before a last call with 0. If that call
        /// fails, neither branch matches and the exception is wrapped and thrown, so there are up
        /// to four attempts. A starting value of 0 or less throws on the first failure.
        /// </summary>
        public virtual byte[] GetFormularyBuffer(string formPath, string formName, string extension, int tries = 3)
        {
            try
            {
                Log.Debug($"Obtendo formulário: formPath = '{formPath}', formName = '{formName}', extension = '{extension}'.");
                var existentBuffer = FindFormularyInCache(formName, extension);
                // A cached buffer is returned without touching disk, so later file changes are not
                // seen until SetFormularyBuffer or a cache clear.
                if (existentBuffer != null)
                    return existentBuffer.MaskBuffer;

                // The extension is joined with a dot, so it must not start with one: "C:\F", "A",
                // "frm" gives "C:\F\A.frm".
                var formularyPath = Path.Combine(formPath, formName) + "." + extension;

                Log.Debug($"Início leitura de bytes. formularyPath: {formularyPath}");
                var result = IoService.ReadBytesFormPath(formularyPath);
                Log.Debug($"Fim leitura de bytes. formularyPath: {formularyPath}");
                
                // A null read is not cached, so the next call reads the disk again.
                if (result != null)
                {
                    AddFormularyToCache(formName, result, extension);

                    Log.Debug($"Formulário '{formName}' adicionado ao cache.");
                }

                return result;
            }
            catch (Exception e)
            {
                if(tries > 1)
                    return GetFormularyBuffer(formPath,formName,extension, tries - 1);

                if (tries == 1)
                {
                    Log.Debug($"Limpando cache de formulários.");
                    FormularyCache.Formularies.Clear();
                    return GetFormularyBuffer(formPath, formName, extension, tries - 1);
                }

                throw new Exception($"Falha ao obter o formulário. Detalhes: {e.Message}", e);
            }
        }

        public virtual void SetFormularyBuffer(string formName, byte[] formBuffer, string extension)
        {
            var existentBuffer = FindFormularyInCache(formName, extension);
            if (existentBuffer != null)
            {
                // The buffer is replaced inside the shared DTO, so every later lookup for this
                // name and extension returns the new bytes.
                existentBuffer.MaskBuffer = formBuffer;
                
                Log.Debug($"Buffer do formulário '{formName}' atualizado.");
            }
            else
            {
                AddFormularyToCache(formName, formBuffer, extension);
                
                Log.Debug($"Formulário '{formName}' adicionado ao cache.");
            }
        }
        
        private FormularyDTO FindFormularyInCache(string formName, string extension)
        {
            // If the list is null, the lifted comparison null > 0 is false, so this logs the cache
            // as empty and returns null. Find returns the first match.
            if (FormularyCache.Formularies?.Count > 0)
            {
                Log.Debug("Verificando cache de formulários...");
                
                return FormularyCache.Formularies.Find(x =>
                    string.Equals(x.FormularyName, formName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(x.Extension, extension, StringComparison.OrdinalIgnoreCase)
                );
            }
            
            Log.Debug("Cache de formulários está vazio.");
            return null;
        }

        private void AddFormularyToCache(string formName, byte[] formBuffer, string extension)
        {
            // The static list has a public setter and can be set to null, so it is recreated here
            // before adding.
            if (FormularyCache.Formularies == null)
                FormularyCache.Formularies = new List<FormularyDTO>();

            FormularyCache.Formularies.Add(new FormularyDTO(formName, formBuffer, extension));
        }

    }

    public static class FormularyCache
    {
        public static List<FormularyDTO> Formularies { get; set; } = new List<FormularyDTO>();
    }
}
