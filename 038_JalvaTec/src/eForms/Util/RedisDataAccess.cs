/*
 * Stores and reads JSON-serialized objects in Redis, opening and disposing a new client for every
 * call. Writes embed .NET type names in the JSON, while reads ignore them and deserialize into the
 * caller's T. Overloads differ only in whether and how an expiry is set. A prefix key search and a
 * connectivity probe complete the helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ServiceStack.Redis;

namespace JalvaTec.eForms.Util
{
    public static class RedisDataAccess
    {
        /// <summary>
        /// Writing with TypeNameHandling.Objects adds a "$type" property to each object in the
        /// stored JSON.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
            { TypeNameHandling = TypeNameHandling.Objects };

        /// <summary>
        /// Reads use TypeNameHandling.None, so "$type" entries in stored JSON do not choose the
        /// type that is created.
        /// </summary>
        private static readonly JsonSerializerSettings _readSettings = new JsonSerializerSettings
            { TypeNameHandling = TypeNameHandling.None };

        public static bool RedisTestConnection(string uri)
        {
            try
            {
                using (var redisClient = new RedisClient(uri))
                {
                    // The probe writes a key that expires after ten seconds; any exception while
                    // connecting or writing is caught and reported as false.
                    redisClient.Set("Teste", "Teste", DateTime.Now.AddSeconds(10));

                }
                return true;
            }catch(Exception e)
            {
                return false;
            }
        }
        public static T ReadRedis<T>(string objectName, string redisAddress)
        {
            using (var redisClient = new RedisClient(redisAddress))
            {
                var responseString = redisClient.Get<string>(objectName);
                // A missing key makes Get return null, which yields default(T) instead of calling
                // the deserializer.
                T response = responseString is null ? default(T) : JsonConvert.DeserializeObject<T>(responseString, _readSettings);
                return response;
            }
        }
        public static void WriteOnRedis(string objectName, object obj, string redisAddress)
        {
            using (var redisClient = new RedisClient(redisAddress))
            {
                redisClient.Set(objectName, JsonConvert.SerializeObject(obj, _settings));
            }
        }
        public static void WriteOnRedis(string objectName, object obj, DateTime expiresAt, string redisAddress)
        {
            using (var redisClient = new RedisClient(redisAddress))
            {
                redisClient.Set(objectName, JsonConvert.SerializeObject(obj, _settings), expiresAt);
            }
        }

        public static void WriteOnRedis(string objectName, object obj, TimeSpan expiresOn, string redisAddress, int? timeout = null)
        {
            using (var redisClient = new RedisClient(redisAddress))
            {
                // A null timeout leaves the client's own ConnectTimeout unchanged.
                redisClient.ConnectTimeout = timeout ?? redisClient.ConnectTimeout;
                redisClient.Set(objectName, JsonConvert.SerializeObject(obj, _settings), expiresOn);
            }
        }
        public static List<string> GetKeysByPattern(string pattern, string redisAddress)
        {
            using (var redisClient = new RedisClient(redisAddress))
            {
                // The appended "*" turns the argument into a key prefix, so "form:" matches
                // "form:1" and "form:abc".
                var retorno = redisClient.Keys(pattern + "*").ToArray();
                // Redis returns keys as raw bytes, decoded here with the platform's default
                // encoding.
                var keysPattern = retorno.Select(key => Encoding.Default.GetString(key)).ToList();
                return keysPattern;
            }
        }
    }
}
