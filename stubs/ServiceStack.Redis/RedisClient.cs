// Stand-in for ServiceStack.Redis.RedisClient (ServiceStack.Redis is not served): the members the
// project calls, handing every command on to StackExchange.Redis.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public class RedisClient : IDisposable
    {
        private readonly ConfigurationOptions _options;
        private ConnectionMultiplexer _connection;

        /// <summary>Connect timeout in milliseconds; -1 keeps the client library's default.</summary>
        public int ConnectTimeout { get; set; } = -1;

        /// <summary>Accepts "host", "host:port", "password@host:port" or "redis://[:password@]host[:port][?db=N]".</summary>
        public RedisClient(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                throw new ArgumentNullException(nameof(host));

            _options = new ConfigurationOptions();
            var address = host.Trim();
            if (address.StartsWith("redis://", StringComparison.OrdinalIgnoreCase))
            {
                var uri = new Uri(address);
                _options.EndPoints.Add(uri.Host, uri.IsDefaultPort || uri.Port <= 0 ? 6379 : uri.Port);
                if (!string.IsNullOrEmpty(uri.UserInfo))
                    _options.Password = Uri.UnescapeDataString(uri.UserInfo.Substring(uri.UserInfo.IndexOf(':') + 1));
                var db = uri.Query.TrimStart('?').Split('&').FirstOrDefault(p => p.StartsWith("db=", StringComparison.OrdinalIgnoreCase));
                if (db != null)
                    _options.DefaultDatabase = int.Parse(db.Substring(3));
            }
            else
            {
                var at = address.LastIndexOf('@');
                if (at >= 0)
                {
                    _options.Password = address.Substring(0, at);
                    address = address.Substring(at + 1);
                }
                _options.EndPoints.Add(address.Contains(":") ? address : address + ":6379");
            }
        }

        private IDatabase Db
        {
            get { return Connection.GetDatabase(); }
        }

        private ConnectionMultiplexer Connection
        {
            get
            {
                if (_connection == null)
                {
                    if (ConnectTimeout > 0)
                        _options.ConnectTimeout = ConnectTimeout;
                    _connection = ConnectionMultiplexer.Connect(_options);
                }
                return _connection;
            }
        }

        public bool Set<T>(string key, T value)
        {
            return Db.StringSet(key, ToValue(value));
        }

        public bool Set<T>(string key, T value, DateTime expiresAt)
        {
            return Db.StringSet(key, ToValue(value), expiresAt.ToUniversalTime() - DateTime.UtcNow);
        }

        public bool Set<T>(string key, T value, TimeSpan expiresIn)
        {
            return Db.StringSet(key, ToValue(value), expiresIn);
        }

        public T Get<T>(string key)
        {
            var value = Db.StringGet(key);
            if (value.IsNull)
                return default(T);
            if (typeof(T) == typeof(string))
                return (T)(object)(string)value;
            return JsonConvert.DeserializeObject<T>(value);
        }

        public bool Remove(string key)
        {
            return Db.KeyDelete(key);
        }

        /// <summary>Keys matching a glob pattern, as raw bytes.</summary>
        public byte[][] Keys(string pattern)
        {
            return ScanKeys(pattern).Select(k => (byte[])k).ToArray();
        }

        public List<string> SearchKeys(string pattern)
        {
            return ScanKeys(pattern).Select(k => (string)k).ToList();
        }

        private IEnumerable<RedisKey> ScanKeys(string pattern)
        {
            var database = Db.Database;
            // ServiceStack's Keys sends the KEYS command to its one server; here the keys are
            // gathered from every non-replica endpoint of the multiplexer through
            // StackExchange.Redis's IServer.Keys, which pages with SCAN where the server supports
            // it.
            return Connection.GetEndPoints()
                .Select(e => Connection.GetServer(e))
                .Where(s => !s.IsReplica)
                .SelectMany(s => s.Keys(database, pattern))
                .ToList();
        }

        private static RedisValue ToValue<T>(T value)
        {
            if (value is string text)
                return text;
            if (value is byte[] bytes)
                return bytes;
            // Other values are stored as Json.NET text, whereas ServiceStack.Redis serializes them
            // with ServiceStack.Text, so stored values of complex types may not match what the
            // library writes.
            return JsonConvert.SerializeObject(value);
        }

        public void Dispose()
        {
            _connection?.Dispose();
            _connection = null;
        }
    }
}
