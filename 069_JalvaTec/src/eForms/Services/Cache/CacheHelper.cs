/*
 * Builds Redis keys from a per-server identifier and sends reads, writes and key searches through
 * RedisDataAccess at the address held in GeneralSettings. The identifier is fetched from the
 * config service on first use and then reused for the life of the process. Writes and the instance
 * discovery share one lock, so within this process they run one at a time, while reads, key
 * searches and connection tests run without it. Each Redis failure is logged at debug level and
 * rethrown to the caller unchanged.
 */
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading;


namespace JalvaTec.eForms.Services.Cache
{
    /// <summary>
    /// Redis access. Keys get the prefix "JalvaTec.eForms.&lt;server id&gt;.", so each server keeps
    /// its own namespace.
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// Taken by DiscoverCurrentInstanceId and all four write methods; ReadFromCache, GetAllKeys
        /// and TestConnection do not take it.
        /// </summary>
        private static object _lockProcess = new object();
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// Resolved once, through the service factory, when the class is initialized; a failure
        /// here surfaces as a TypeInitializationException on any member.
        /// </summary>
        private static JalvaTec.Services.Business.Config.IConfigService _configService = (JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

        private static string _serverGuid;
        private static string ServerGuid
        {
            get
            {
                // The ?? assignment keeps the first non-null identifier; a null result is not
                // stored, so the config service is asked again on the next access. No lock is
                // taken, so concurrent first calls may each query it.
                string value = _serverGuid ?? (_serverGuid = _configService.GetRedisServerIdentifier());
                return value;
            }
        }

        /// <summary>
        /// Scans the .exe files next to the executing assembly for the first one whose name starts
        /// with serviceName, and parses the text left after removing serviceName and ".exe" as the
        /// instance number. length is compared with the whole file name. Example: serviceName
        /// "Svc", file "Svc3.exe" (8 characters) and length 7 gives 3; length 8 gives -1.
        /// Directory.GetFiles does not promise an order, so with several matches whichever comes
        /// first wins.
        /// </summary>
        public static long DiscoverCurrentInstanceId(string serviceName, int length)
        {
            lock (_lockProcess)
            {
                // Stays -1 when no file matches, when the first match is not longer than length,
                // or when any IO or parse exception occurs, since the empty catch swallows them
                // all.
                long instance = -1;
                try
                {
                    Assembly assem = Assembly.GetExecutingAssembly();
                    string assemblyDllPath = Path.GetDirectoryName(assem.Location);

                    string[] files = Directory.GetFiles(assemblyDllPath, "*.exe");

                    foreach (var file in files)
                    {
                        var file_name = Path.GetFileName(file);

                        if (file_name.StartsWith(serviceName))
                        {
                            if (file_name.Length > length)
                                instance = long.Parse(file_name.Replace(serviceName, "").Replace(".exe", ""));

                            // The loop stops at the first matching name, even when that name is
                            // too short to parse.
                            break;
                        }
                    }
                }
                catch
                {
                }

                return instance;
            }
        }

        /// <summary>
        /// With fullName true the key is used exactly as given, so callers can read keys outside
        /// this server's namespace; otherwise the server prefix is added.
        /// </summary>
        public static T ReadFromCache<T>(string objectName, bool fullName = false)
        {
            try
            {
                string obj_name = (fullName ? objectName : "JalvaTec.eForms." + ServerGuid + "." + objectName);
                return RedisDataAccess.ReadRedis<T>(obj_name, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);
            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes with a relative lifetime; timeout defaults to 0 and is forwarded as is.
        /// </summary>
        public static void WriteOnCache(string objectName, object obj, TimeSpan expiresOn, int? timeout = 0)
        {
            try
            {
                lock (_lockProcess)
                {
                    RedisDataAccess.WriteOnRedis("JalvaTec.eForms." + ServerGuid + "." + objectName,
                                            obj, expiresOn, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress, timeout);

                }
            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Stores the value and, under the same key plus "_UpdTime", the local time of the write.
        /// Both writes sit inside one lock, so no other write from this process lands between them,
        /// though a reader may see the new value before its timestamp.
        /// </summary>
        public static void WriteOnCache(string objectName, object obj)
        {
            try
            {
                lock (_lockProcess)
                {
                    RedisDataAccess.WriteOnRedis("JalvaTec.eForms." + ServerGuid + "." + objectName,
                                            obj, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);

                    RedisDataAccess.WriteOnRedis("JalvaTec.eForms." + ServerGuid + "." + objectName + "_UpdTime", DateTime.Now,
                                            GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);
                }
            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Like the two-argument WriteOnCache but leaves the "_UpdTime" key untouched, so any
        /// earlier timestamp stays as it was.
        /// </summary>
        public static void WriteOnCacheWithoutTime(string objectName, object obj)
        {
            try
            {
                lock (_lockProcess)
                {
                    RedisDataAccess.WriteOnRedis("JalvaTec.eForms." + ServerGuid + "." + objectName,
                                            obj, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);
                }
            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes with an absolute expiry time; fullName works as in ReadFromCache.
        /// </summary>
        public static void WriteOnCache(string objectName, object obj, DateTime expiresAt, bool fullName = false)
        {
            // The key is built before the try, so a failure while fetching the server identifier
            // reaches the caller without the debug log entry.
            string obj_name = (fullName ? objectName : "JalvaTec.eForms." + ServerGuid + "." + objectName);
            try
            {
                lock (_lockProcess)
                {
                    RedisDataAccess.WriteOnRedis(obj_name, obj, expiresAt, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);
                }
            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The pattern is appended after the server prefix, so the search covers only this server's
        /// keys.
        /// </summary>
        public static List<String> GetAllKeys(string pattern)
        {
            try
            {
                return RedisDataAccess.GetKeysByPattern("JalvaTec.eForms." + ServerGuid + "." + pattern, GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);

            }
            catch (Exception ex)
            {
                _log.Debug("Erro de comunicação com o Redis: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Uses the uri given by the caller rather than the configured address, adds no key prefix
        /// and does not log.
        /// </summary>
        public static bool TestConnection(string uri)
        {
            return RedisDataAccess.RedisTestConnection(uri);
        }

        /// <summary>
        /// Starts the action on a new dedicated thread and returns at once; the Thread object is
        /// not kept, so callers cannot join or observe it.
        /// </summary>
        public static void CreateAndStartThread(Action action)
        {
            // A new Thread is a foreground thread by default, so the process does not exit while
            // the action is still running.
            Thread t = new Thread(new ThreadStart(action));
            t.Priority = ThreadPriority.Normal;
            t.Start();
        }
    }
}
