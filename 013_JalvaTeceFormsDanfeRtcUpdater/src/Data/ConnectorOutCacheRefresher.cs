/*
 * Pushes updated form paths and item counts for the touched jobs into the JSON kept under
 * OutInstance_* keys in Redis, and stamps a matching _UpdTime key beside each changed one.
 * RefreshFormularyPaths reads the Redis address and server id from the parameters table, picks one
 * row per form id, and resolves the keys. Keys come from the job-to-instance lookup, or from a
 * Redis key scan when that lookup gives none. PatchKey then walks every JSON object that has a
 * path or page file name. It matches each one to a row by id, or else by page and the first name
 * token, rewrites the differing fields, and saves the key only if something changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using ServiceStack.Redis;
using System.Xml.Linq;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    /// <summary>
    /// Atualiza o cache OutInstance_* no Redis para os formulários dos jobs tocados,
    /// para o serviço de saída recarregar os XMLs sem reiniciar.
    /// </summary>
    public sealed class ConnectorOutCacheRefresher
    {
        private const int GeneralSettingsType = 10;
        private const int RedisServerIdentifierType = 32;

        private readonly ConnectionInfo _connection;
        private readonly FileProcessLogger _logger;

        public ConnectorOutCacheRefresher(ConnectionInfo connection, FileProcessLogger logger)
        {
            _connection = connection;
            _logger = logger;
        }

        /// <summary>
        /// Returns how many Redis keys were rewritten. It returns 0, with a warning, when input is
        /// empty, the Redis config is missing, no form qualifies, no key is found, or no key
        /// changed.
        /// </summary>
        public int RefreshFormularyPaths(IList<FormularyRow> forms, ICollection<long> jobsTouched)
        {
            _logger.Info("Cache Redis: iniciando refresh imediato.");
            if (forms == null || forms.Count == 0 || jobsTouched == null || jobsTouched.Count == 0)
            {
                _logger.Warn("Cache Redis: abortado - forms/jobsTouched vazios.");
                return 0;
            }

            if (!TryReadRedisConfig(out var redisAddress, out var serverGuid))
            {
                _logger.Warn("Cache Redis: RedisAddress/ServerGuid não encontrados em TBPARAMETERS (TYPE 10/32). Mantido apenas TBCACHEUPDATES.");
                return 0;
            }

            _logger.Info("Cache Redis: RedisAddress=" + redisAddress + " | ServerGuid=" + TruncateGuid(serverGuid) + " | forms=" + forms.Count + " | jobs=" + string.Join(",", jobsTouched.OrderBy(x => x)));

            // Only rows with a positive Id whose JobId is among the touched jobs qualify.
            // Duplicates by Id keep the last row, so rows A and B that both have Id 5 leave only B
            // in the map.
            var patchesByFormId = forms
                .Where(f => f != null && jobsTouched.Contains(f.JobId) && f.Id > 0)
                .GroupBy(f => f.Id)
                .ToDictionary(g => g.Key, g => g.Last());

            if (patchesByFormId.Count == 0)
            {
                _logger.Warn("Cache Redis: nenhum formulário elegível para patch (Id/JobId).");
                return 0;
            }

            _logger.Info("Cache Redis: patch FormIds=" + string.Join(",", patchesByFormId.Keys.OrderBy(x => x)));

            var keys = ResolveOutInstanceKeys(redisAddress, serverGuid, jobsTouched);
            if (keys.Count == 0)
            {
                _logger.Warn("Cache Redis: nenhuma chave OutInstance_* encontrada no Redis. Serviço de saída está rodando? Mantido TBCACHEUPDATES.");
                return 0;
            }

            var patchedKeys = 0;
            // Each key is patched inside its own try, so one failing key is logged and the rest
            // still get processed.
            foreach (var key in keys)
            {
                try
                {
                    if (PatchKey(redisAddress, key, patchesByFormId)) patchedKeys++;
                }
                catch (Exception ex)
                {
                    _logger.Warn("Cache Redis: falha em " + key + ": " + ex.Message);
                }
            }

            if (patchedKeys > 0)
                _logger.Info("Cache Redis: " + patchedKeys + " OutInstance atualizado(s) + _UpdTime. Serviço deve recarregar em até ~10s (sem reinício).");
            else
                _logger.Warn("Cache Redis: nenhuma OutInstance foi alterada (formulários não encontrados no JSON?).");

            return patchedKeys;
        }

        /// <summary>
        /// Builds the list of keys to patch, with no key repeated. Keys are compared
        /// case-insensitively through the shared seen set.
        /// </summary>
        private List<string> ResolveOutInstanceKeys(string redisAddress, string serverGuid, ICollection<long> jobsTouched)
        {
            var keys = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Caminho principal: JobId -> INSTANCEID.
            try
            {
                var byJob = new JobInstanceLookup(_connection).GetConnectorInstanceIds(jobsTouched);
                foreach (var kv in byJob)
                {
                    // A job with no instance id is skipped here. Note that the scan below runs
                    // only when no job at all produced a key, so one resolved job is enough to
                    // suppress it.
                    if (!kv.Value.HasValue || kv.Value.Value <= 0)
                    {
                        _logger.Warn("Cache Redis: JobId=" + kv.Key + " sem INSTANCEID (THREADID/EVENTEXECUTORID). Tentando scan Redis.");
                        continue;
                    }
                    // The key format must match what the output service writes:
                    // "JalvaTec.eForms.<serverGuid>.OutInstance_<instanceId>". The seen set drops
                    // repeats when several jobs share one instance.
                    var key = "JalvaTec.eForms." + serverGuid + ".OutInstance_" + kv.Value.Value;
                    if (seen.Add(key))
                    {
                        keys.Add(key);
                        _logger.Info("Cache Redis: JobId=" + kv.Key + " -> InstanceId=" + kv.Value.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("Cache Redis: lookup INSTANCEID falhou: " + ex.Message + " - usando scan.");
            }

            // Keys found by the instance lookup win outright, and the Redis scan is a fallback
            // used only when that list is empty.
            if (keys.Count > 0) return keys;

            // Fallback: scan das chaves OutInstance_* no Redis.
            try
            {
                using (var redis = new RedisClient(redisAddress))
                {
                    var pattern = "JalvaTec.eForms." + serverGuid + ".OutInstance_*";
                    var found = redis.SearchKeys(pattern) ?? new List<string>();
                    foreach (var key in found)
                    {
                        if (string.IsNullOrWhiteSpace(key)) continue;
                        // The pattern also matches the timestamp companions written by PatchKey,
                        // and those are not instance payloads, so they are dropped.
                        if (key.EndsWith("_UpdTime", StringComparison.OrdinalIgnoreCase)) continue;
                        if (seen.Add(key)) keys.Add(key);
                    }
                }
                _logger.Info("Cache Redis: scan encontrou " + keys.Count + " OutInstance_* (fallback).");
            }
            catch (Exception ex)
            {
                _logger.Warn("Cache Redis: scan Redis falhou: " + ex.Message);
            }

            return keys;
        }

        /// <summary>
        /// Opens its own Redis client for each key. It reads and parses the JSON, patches the
        /// matching objects in memory, and writes both the key and its _UpdTime companion only when
        /// at least one field changed. If a key is missing, is blank, or holds JSON that does not
        /// parse, it returns false without writing anything.
        /// </summary>
        private bool PatchKey(string redisAddress, string key, IDictionary<long, FormularyRow> patchesByFormId)
        {
            var timeKey = key + "_UpdTime";
            using (var redis = new RedisClient(redisAddress))
            {
                var json = redis.Get<string>(key);
                if (string.IsNullOrWhiteSpace(json))
                {
                    _logger.Warn("Cache Redis: chave vazia/ausente: " + key);
                    return false;
                }

                JToken root;
                try
                {
                    root = JToken.Parse(json);
                }
                catch (Exception ex)
                {
                    _logger.Warn("Cache Redis: JSON inválido em " + key + ": " + ex.Message);
                    return false;
                }

                var jsonText = root.ToString(Formatting.None);
                // This is a plain text search for each job id, either after a colon or as a quoted
                // string. It works on the compact serialized form, so no whitespace sits between
                // the colon and the value.
                var jobIdsOnKey = patchesByFormId.Values.Select(f => f.JobId).Distinct()
                    .Where(jobId => jsonText.IndexOf(":" + jobId, StringComparison.Ordinal) >= 0
                                 || jsonText.IndexOf("\"" + jobId + "\"", StringComparison.Ordinal) >= 0)
                    .ToList();
                // A miss here only logs a warning. Patching of the key still continues below.
                if (jobIdsOnKey.Count == 0)
                {
                    _logger.Warn("Cache Redis: " + ShortKey(key) + " não contém o(s) JobId atualizado(s). Job sem vínculo com executor/instância no Redis - associe o job a um ThreadTORRELIOJob no Settings (como o Settings faz ao gravar).");
                }

                var patchedFields = 0;
                var pathById = 0;
                var pathByPageName = 0;
                var modalByPageName = 0;
                foreach (var obj in EnumerateFormularyObjects(root))
                {
                    // Both the "Path" and "path" spellings are accepted. Objects carrying only the
                    // page file name fields skip this block and go straight to the modal patching.
                    var currentPath = obj["Path"] ?? obj["path"];
                    if (currentPath != null && currentPath.Type != JTokenType.Null)
                    {
                        var path = Convert.ToString(currentPath);
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            if (TryResolvePatch(obj, path, patchesByFormId, out var patch, out var matchKind))
                            {
                                // The counters tally how objects were matched, whether or not
                                // ApplyPathPatch then found anything to change. Only real changes
                                // raise patchedFields.
                                if (matchKind == "id") pathById++; else pathByPageName++;
                                if (ApplyPathPatch(obj, patch))
                                {
                                    patchedFields++;
                                    _logger.Info("Cache Redis: " + ShortKey(key) + " Path match=" + matchKind + " Id=" + patch.Id + " -> " + patch.Path);
                                }
                            }
                        }
                    }

                    // This runs for every enumerated object, whether or not its Path matched.
                    // Through the ref argument it raises patchedFields once for each file name it
                    // rewrites.
                    modalByPageName += PatchModalFileNames(obj, patchesByFormId, key, ref patchedFields);
                }

                if (patchedFields == 0)
                {
                    _logger.Warn("Cache Redis: " + ShortKey(key) + " lido, mas nenhum Path/FileNameFirst|SecondPage correspondente (FormIds=" + string.Join(",", patchesByFormId.Keys.OrderBy(x => x)) + ").");
                    return false;
                }

                // The payload is written back compact, before its _UpdTime key. The timestamp is
                // the current local time, serialized with JsonSettings.
                redis.Set(key, root.ToString(Formatting.None));
                redis.Set(timeKey, JsonConvert.SerializeObject(DateTime.Now, JsonSettings));
                _logger.Info("Cache Redis: " + ShortKey(key) + " - " + patchedFields + " campo(s) atualizado(s) (Path id=" + pathById + ", Path page/name=" + pathByPageName + ", Modal FileName=" + modalByPageName + ") + _UpdTime.");
                return true;
            }
        }

        /// <summary>
        /// Casa pelo Id do objeto no cache; sem correspondência, reconcilia pela página
        /// e pelo nome do arquivo e sincroniza o Id.
        /// </summary>
        private bool TryResolvePatch(JObject obj, string currentPath, IDictionary<long, FormularyRow> patchesByFormId, out FormularyRow patch, out string matchKind)
        {
            patch = null;
            matchKind = null;

            // Three spellings of the id property are checked, in the order shown. For example, an
            // id of "12" with no row for 12 returns false. An id of "0", or one that does not
            // parse, falls through to name matching.
            var idToken = obj["id"] ?? obj["Id"] ?? obj["ID"];
            if (idToken != null && idToken.Type != JTokenType.Null)
            {
                if (long.TryParse(Convert.ToString(idToken), out var cacheId)
                    && patchesByFormId.TryGetValue(cacheId, out patch))
                {
                    matchKind = "id";
                    return true;
                }
                if (cacheId > 0) return false;
            }

            // The fallback runs only when there is no id property or its id is not a positive
            // number. The page is then inferred from the current path, because no page is forced.
            patch = FindPatchByPageAndName(patchesByFormId.Values, currentPath, null);
            if (patch == null) return false;

            matchKind = "page/name";
            // A name match writes the row's Id into the object, so the next run matches it by id.
            SyncFormId(obj, patch.Id);
            return true;
        }

        /// <summary>
        /// Returns how many of the two page file name properties were rewritten, from 0 to 2. Each
        /// property is matched against the rows using its fixed page kind.
        /// </summary>
        private int PatchModalFileNames(JObject obj, IDictionary<long, FormularyRow> patchesByFormId, string redisKey, ref int changed)
        {
            var n = 0;
            n += TryPatchNamedFile(obj, "FileNameFirstPage", FormPageKind.Page1, patchesByFormId, redisKey, ref changed);
            n += TryPatchNamedFile(obj, "FileNameSecondPage", FormPageKind.Page2, patchesByFormId, redisKey, ref changed);
            return n;
        }

        private int TryPatchNamedFile(JObject obj, string propName, FormPageKind page, IDictionary<long, FormularyRow> patchesByFormId, string redisKey, ref int changed)
        {
            var token = obj[propName];
            if (token == null || token.Type == JTokenType.Null) return 0;
            var current = Convert.ToString(token);
            if (string.IsNullOrWhiteSpace(current)) return 0;

            var patch = FindPatchByPageAndName(patchesByFormId.Values, current, page);
            // A rewrite happens only when the found row has a path that differs from the current
            // value, ignoring case.
            if (patch == null || string.IsNullOrWhiteSpace(patch.Path)) return 0;
            if (string.Equals(current, patch.Path, StringComparison.OrdinalIgnoreCase)) return 0;

            obj[propName] = patch.Path;
            changed++;
            _logger.Info("Cache Redis: " + ShortKey(redisKey) + " " + propName + " -> " + patch.Path);
            return 1;
        }

        /// <summary>Casa pela página E pelo primeiro token do nome do arquivo; se houver mais de um candidato, retorna null.</summary>
        internal static FormularyRow FindPatchByPageAndName(IEnumerable<FormularyRow> patches, string currentPath, FormPageKind? forcedPage = null)
        {
            if (patches == null || string.IsNullOrWhiteSpace(currentPath)) return null;

            var page = forcedPage ?? FormNameClassifier.ClassifyPage(currentPath);
            var businessToken = BusinessToken(currentPath);
            if (string.IsNullOrEmpty(businessToken)) return null;

            FormularyRow match = null;
            foreach (var c in patches)
            {
                if (c == null || string.IsNullOrWhiteSpace(c.Path)) continue;
                if (FormNameClassifier.ClassifyPage(c.Path, c.NOrder, c.ParentId) != page) continue;
                if (!string.Equals(businessToken, BusinessToken(c.Path), StringComparison.OrdinalIgnoreCase)) continue;
                if (match != null) return null;
                match = c;
            }

            return match;
        }

        /// <summary>
        /// Takes the file name without its directory or extension, splits it on '_', '-' or space,
        /// and returns the first piece. For example, "C:\f\ABC_x-y.xml" gives "ABC". It returns
        /// null for a blank name, or when Path throws.
        /// </summary>
        private static string BusinessToken(string path)
        {
            try
            {
                var name = Path.GetFileNameWithoutExtension(path ?? string.Empty) ?? string.Empty;
                if (string.IsNullOrWhiteSpace(name)) return null;
                var tokens = name.Split(new[] { '_', '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                return tokens.Length == 0 ? null : tokens[0];
            }
            catch
            {
                return null;
            }
        }

        private static void SyncFormId(JObject obj, long formId)
        {
            // Every id property that already exists is overwritten. "id" is added only when none
            // of the three spellings is present.
            if (obj["id"] != null) obj["id"] = formId;
            if (obj["Id"] != null) obj["Id"] = formId;
            if (obj["ID"] != null) obj["ID"] = formId;
            if (obj["id"] == null && obj["Id"] == null && obj["ID"] == null) obj["id"] = formId;
        }

        /// <summary>
        /// Uses |= rather than || so that every setter runs even after an earlier one reports a
        /// change. It returns true if any field changed.
        /// </summary>
        internal static bool ApplyPathPatch(JObject obj, FormularyRow patch)
        {
            var changed = false;
            changed |= SetStringProp(obj, "Path", patch.Path);
            changed |= SetStringProp(obj, "path", patch.Path);
            changed |= SetStringProp(obj, "ContingencyPath", patch.ContingencyPath);
            changed |= SetStringProp(obj, "LandscapePath", patch.LandscapePath);
            changed |= SetStringProp(obj, "WithoutDeliveryOrWithdrawPath", patch.WithoutDeliveryOrWithdrawPath);
            changed |= SetStringProp(obj, "WithoutDeliveryOrWithdrawPathLandscape", patch.WithoutDeliveryOrWithdrawPathLandscape);
            changed |= SetIntProp(obj, "NumberItems", patch.NumberItems);
            changed |= SetIntProp(obj, "NItemsConting", patch.NItemsConting);
            changed |= SetIntProp(obj, "LandscapeNumberItems", patch.LandscapeNumberItems);
            changed |= SetIntProp(obj, "WithoutDeliveryOrWithdrawItens", patch.WithoutDeliveryOrWithdrawItens);
            changed |= SetIntProp(obj, "WithoutDeliveryOrWithdrawItensLandscape", patch.WithoutDeliveryOrWithdrawItensLandscape);
            return changed;
        }

        /// <summary>
        /// Only properties already on the object are touched, and a null row value leaves them as
        /// they are. The comparison ignores case, so a value that differs only in letter case is
        /// not rewritten.
        /// </summary>
        private static bool SetStringProp(JObject obj, string name, string value)
        {
            if (value == null || obj[name] == null) return false;
            var current = Convert.ToString(obj[name]);
            if (string.Equals(current, value, StringComparison.OrdinalIgnoreCase)) return false;
            obj[name] = value;
            return true;
        }

        private static bool SetIntProp(JObject obj, string name, int? value)
        {
            if (!value.HasValue || obj[name] == null) return false;
            // A current value that does not parse as an int is always overwritten with the row's
            // value.
            if (int.TryParse(Convert.ToString(obj[name]), out var current) && current == value.Value) return false;
            obj[name] = value.Value;
            return true;
        }

        /// <summary>
        /// Walks the root and every nested container lazily. It yields each object that has any of
        /// the four path or file name properties, nested ones included. A root that is a bare value
        /// yields nothing.
        /// </summary>
        internal static IEnumerable<JObject> EnumerateFormularyObjects(JToken root)
        {
            if (root == null) yield break;
            var container = root as JContainer;
            if (container == null) yield break;
            foreach (var obj in container.DescendantsAndSelf().OfType<JObject>())
            {
                if (obj["Path"] != null || obj["path"] != null || obj["FileNameFirstPage"] != null || obj["FileNameSecondPage"] != null)
                    yield return obj;
            }
        }

        /// <summary>
        /// Succeeds only when both values are non-blank after trimming. For example, a stored id of
        /// "\"abc\"" becomes abc after the whitespace and quote trim.
        /// </summary>
        private bool TryReadRedisConfig(out string redisAddress, out string serverGuid)
        {
            redisAddress = null;
            serverGuid = null;
            var parameters = new ParametersRepository(_connection);
            serverGuid = parameters.ReadXml(RedisServerIdentifierType);
            if (!string.IsNullOrWhiteSpace(serverGuid))
                serverGuid = serverGuid.Trim().Trim('"', '\'');

            var settingsXml = parameters.ReadXml(GeneralSettingsType);
            if (!string.IsNullOrWhiteSpace(settingsXml))
            {
                try
                {
                    // Settings that do not start with '<' are not parsed, and neither are settings
                    // that fail to parse, because the empty catch swallows the error. Either way
                    // the address stays null and the method returns false.
                    if (settingsXml.TrimStart().StartsWith("<", StringComparison.Ordinal))
                    {
                        var root = XDocument.Parse(settingsXml).Root;
                        // A RedisAddress element directly under the root wins. Otherwise the first
                        // one at any depth is used.
                        redisAddress = (string)root?.Element("RedisAddress")
                            ?? (string)root?.Descendants("RedisAddress").FirstOrDefault();
                    }
                }
                catch { }
            }

            if (!string.IsNullOrWhiteSpace(redisAddress))
                redisAddress = redisAddress.Trim();

            return !string.IsNullOrWhiteSpace(serverGuid) && !string.IsNullOrWhiteSpace(redisAddress);
        }

        private static string TruncateGuid(string guid)
        {
            if (string.IsNullOrEmpty(guid)) return "?";
            // Keeps at most the first 8 characters, so a 36-character id is logged as its first 8
            // characters followed by "...".
            return guid.Length <= 8 ? guid : guid.Substring(0, 8) + "...";
        }

        private static string ShortKey(string key)
        {
            if (string.IsNullOrEmpty(key)) return key;
            var idx = key.LastIndexOf('.');
            // This keeps the text after the last dot, e.g. "JalvaTec.eForms.<guid>.OutInstance_7"
            // becomes "OutInstance_7" in the logs.
            return idx >= 0 && idx < key.Length - 1 ? key.Substring(idx + 1) : key;
        }

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects
        };
    }
}
