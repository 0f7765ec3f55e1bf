// Stand-in for TORRELIO's PowerBI data API (NFe, CTe, import) and its identity server (connect/token), which
// are the maker's servers: an HttpListener on 127.0.0.1 that issues client-credentials tokens, takes the
// documents and events only with a token it issued, and keeps what it receives (in memory, and one JSON file
// per request when a folder is given).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PowerBIDataApi
{
    /// <summary>One document or event the API received.</summary>
    public class Recebido
    {
        public string Caminho { get; set; }
        public string ClientId { get; set; }
        public JObject Corpo { get; set; }
    }

    public class PowerBIDataApiServer : IDisposable
    {
        private static readonly string[] Envios =
        {
            "/api/NFeEmissao/Envio", "/api/NFeEmissao/Evento", "/api/NFeRecepcao/Envio", "/api/NFeRecepcao/Evento",
            "/api/CTeEmissao/Envio", "/api/CTeEmissao/Evento", "/api/CTeRecepcao/Envio", "/api/CTeRecepcao/Evento"
        };

        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentQueue<Recebido> _recebidos = new ConcurrentQueue<Recebido>();
        private readonly string _pasta;
        private int _tokensEmitidos;

        /// <param name="prefixo">e.g. http://127.0.0.1:5091/</param>
        /// <param name="pasta">folder where each received request is written, or null</param>
        public PowerBIDataApiServer(string prefixo, string pasta = null)
        {
            _listener.Prefixes.Add(prefixo);
            _pasta = pasta;
            if (_pasta != null) Directory.CreateDirectory(_pasta);
        }

        public IReadOnlyList<Recebido> Recebidos => _recebidos.ToList();

        public int TokensEmitidos => _tokensEmitidos;

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { var contexto = _listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Atender(contexto)); }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }

        private void Atender(HttpListenerContext contexto)
        {
            var req = contexto.Request;
            string corpo;
            using (var leitor = new StreamReader(req.InputStream, Encoding.UTF8)) corpo = leitor.ReadToEnd();
            string caminho = req.Url.AbsolutePath.TrimEnd('/');

            try
            {
                if (req.HttpMethod == "POST" && caminho.EndsWith("/connect/token", StringComparison.OrdinalIgnoreCase))
                    Token(contexto, HttpUtility.ParseQueryString(corpo));
                else if (req.HttpMethod == "GET" && caminho.Equals("/api/Public/is-alive", StringComparison.OrdinalIgnoreCase))
                    Responder(contexto, 200, "true");
                else if (req.HttpMethod == "POST" && (Envios.Contains(caminho, StringComparer.OrdinalIgnoreCase) || caminho.Equals("/api/Importar", StringComparison.OrdinalIgnoreCase)))
                    Receber(contexto, caminho, corpo);
                else
                    Responder(contexto, 404, "");
            }
            catch (JsonException ex)
            {
                Responder(contexto, 400, JsonConvert.SerializeObject(new { erro = ex.Message }));
            }
        }

        private void Token(HttpListenerContext contexto, System.Collections.Specialized.NameValueCollection form)
        {
            // Any non-empty client_id and client_secret get a token here, since the secret is
            // compared with nothing. An OAuth 2.0 token server authenticates the client before it
            // issues a token. It also answers a grant_type it does not support with
            // unsupported_grant_type, where this stub answers invalid_client.
            if (form["grant_type"] != "client_credentials" || string.IsNullOrEmpty(form["client_id"]) || string.IsNullOrEmpty(form["client_secret"]))
            {
                Responder(contexto, 400, JsonConvert.SerializeObject(new { error = "invalid_client" }));
                return;
            }

            string token = Guid.NewGuid().ToString("N");
            // The token stays valid for as long as the process runs. The expires_in of 3600 is
            // only reported back, so a token reused after an hour is still accepted here, whereas
            // an identity server rejects an expired token.
            _tokens[token] = form["client_id"];
            Interlocked.Increment(ref _tokensEmitidos);
            Responder(contexto, 200, JsonConvert.SerializeObject(new { access_token = token, expires_in = "3600", token_type = "Bearer", scope = form["scope"] }));
        }

        private void Receber(HttpListenerContext contexto, string caminho, string corpo)
        {
            string autorizacao = contexto.Request.Headers["Authorization"] ?? "";
            string clientId;
            if (!autorizacao.StartsWith("Bearer ") || !_tokens.TryGetValue(autorizacao.Substring(7), out clientId))
            {
                Responder(contexto, 401, "Token ausente ou invalido");
                return;
            }

            var json = JObject.Parse(corpo);
            bool importacao = caminho.Equals("/api/Importar", StringComparison.OrdinalIgnoreCase);
            if (!importacao && string.IsNullOrEmpty((string)json["ChaveDocumento"]) || importacao && !(json["Documentos"] is JArray docs && docs.Count > 0))
            {
                Responder(contexto, 400, "Documento sem chave");
                return;
            }

            var recebido = new Recebido { Caminho = caminho, ClientId = clientId, Corpo = json };
            _recebidos.Enqueue(recebido);
            if (_pasta != null)
                File.WriteAllText(Path.Combine(_pasta, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".json"),
                    JsonConvert.SerializeObject(recebido, Formatting.Indented));

            Responder(contexto, 200, importacao
                ? JsonConvert.SerializeObject(new { RequisicaoGuid = Guid.NewGuid() })
                : JsonConvert.SerializeObject(new { Codigo = 200, Descricao = "Recebido" }));
        }

        private static void Responder(HttpListenerContext contexto, int status, string corpo)
        {
            var bytes = Encoding.UTF8.GetBytes(corpo);
            contexto.Response.StatusCode = status;
            contexto.Response.ContentType = "application/json";
            contexto.Response.ContentLength64 = bytes.Length;
            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            contexto.Response.OutputStream.Close();
        }
    }

    public static class Program
    {
        /// <summary>PowerBIDataApi [prefix, default http://127.0.0.1:5091/] [folder, default ./received]</summary>
        public static void Main(string[] args)
        {
            var servidor = new PowerBIDataApiServer(args.Length > 0 ? args[0] : "http://127.0.0.1:5091/", args.Length > 1 ? args[1] : "received");
            servidor.Start();
            Console.WriteLine("PowerBI data API stand-in listening on " + (args.Length > 0 ? args[0] : "http://127.0.0.1:5091/"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
