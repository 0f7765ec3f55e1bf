/*
 * Wraps one HttpClient for calls to the Pix and integration APIs and turns their responses into
 * DTOs or typed exceptions. Send and Get block until the response arrives and return the raw
 * HttpResponseMessage without checking its status. Callers then pass it to ProcessPixApiResponse
 * or ProcessIntegracaoApiResponse, which read the body and either deserialize a success DTO on 200
 * OK or throw. GenerateIdentityToken works on its own: it posts a form-encoded body through
 * HttpWebRequest and reads the token response itself.
 */
using Newtonsoft.Json;
using JalvaTec.eForms.Services.Business.Pix.Api.Dto;
using JalvaTec.eForms.Services.Business.Pix.Api.Exceptions;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace JalvaTec.eForms.Services.Business.Pix.Api
{
    public class PixHttpClient
    {
        /// <summary>
        /// Created once per instance in the constructor and shared by Send and Get;
        /// GenerateIdentityToken does not use it.
        /// </summary>
        private readonly HttpClient _client;

        public PixHttpClient()
        {
            _client = new HttpClient();
        }

        /// <summary>
        /// The parameters are serialized to JSON and sent as the body whatever the method, so a GET
        /// built here also carries a body, and passing null sends the literal JSON null. The
        /// Authorization header is set only when a token is given, with authorizationMethod as its
        /// scheme. The x-requestid header is set only when requestId is not null.
        /// </summary>
        public HttpResponseMessage Send<T>(HttpMethod method, string uri, T parameters, string authorizationToken = null, string requestId = null, string authorizationMethod = "Bearer")
        {            
            var request = new HttpRequestMessage(method, uri);          

            var serializedParameters = JsonConvert.SerializeObject(parameters);
            request.Content = new StringContent(serializedParameters, Encoding.UTF8, "application/json");

            if (authorizationToken != null) request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(authorizationMethod, authorizationToken);
            if (requestId != null) request.Headers.Add("x-requestid", requestId);

            // GetAwaiter().GetResult() blocks the calling thread and rethrows the task's own
            // exception rather than an AggregateException.
            var response = _client.SendAsync(request).GetAwaiter().GetResult();
            return response;
        }

        public HttpResponseMessage Get(string uri)
        {
            // Sends no body and no headers beyond the client defaults.
            var request = new HttpRequestMessage(HttpMethod.Get, uri);

            var response = _client.SendAsync(request).GetAwaiter().GetResult();
            return response;
        }

        /// <summary>
        /// Escapes each key and value and appends "key=value&amp;", so every pair, the last
        /// included, ends with an ampersand: {"a":"1","b":"2"} gives "a=1&amp;b=2&amp;". An empty
        /// dictionary gives an empty string, and a null one throws as soon as it is enumerated.
        /// </summary>
        private String DictionaryToPostString(Dictionary<String, String> postVariables)
        {
            String postString = "";

            foreach (KeyValuePair<String, String> kvp in postVariables)
            {
                postString += System.Web.HttpUtility.UrlEncode(kvp.Key) + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value) + "&";
            }

            return postString;
        }

        /// <summary>
        /// Posts the parameters as a form body to url + "/connect/token"; the path is joined by
        /// plain concatenation, so url is the base address. Any failure is rethrown as
        /// IdentityHttpException carrying only the original message. This includes a non-success
        /// status, which GetResponse raises as a WebException, and a null dictionary.
        /// </summary>
        public IdentityApiResponseSuccess GenerateIdentityToken(string url, Dictionary<string, string> parameters)
        {
            try
            {
                // Create the web request  
                byte[] data = Encoding.UTF8.GetBytes(DictionaryToPostString(parameters));

                System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.CreateHttp(url + "/connect/token");


                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the UTF-8 byte count, not the string length, and HttpWebRequest
                // requires it to be set before GetRequestStream is called.
                webRequest.ContentLength = data.Length;

                using (System.IO.Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }

                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)webRequest.GetResponse())
                {
                    using (System.IO.Stream responseStream = response.GetResponseStream())
                    {
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(responseStream, Encoding.UTF8))
                        {
                            // The whole response body is read as UTF-8 and deserialized; an empty
                            // body yields null rather than an exception.
                            return JsonConvert.DeserializeObject<IdentityApiResponseSuccess>(reader.ReadToEnd());
                        }
                    }
                }
            }
            catch ( Exception ex )
            {                
                throw new IdentityHttpException(ex.Message);
            }
        }

        /// <summary>
        /// Reads the body once and logs it, then treats only 200 OK as success; every other status,
        /// 201 and 204 included, takes the error path.
        /// </summary>
        public PixApiRespostaSuccess ProcessPixApiResponse(HttpResponseMessage response, log4net.ILog _log)
        {
            var result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (result != null)
            {
                _log.Debug("#### RESULT não é NULO " + result);
            }
            else
            {
                _log.Debug("#### RESULT é NULO");
            }

            _log.Debug($"#### response.StatusCode {response.StatusCode}");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<PixApiRespostaSuccess>(result);
            }
            else
            {
                // The error body is read as PixApiRespostaError. An empty body deserializes to
                // null, while text that is not JSON makes Newtonsoft throw here, before any
                // PixHttpException is built.
                var erro = JsonConvert.DeserializeObject<PixApiRespostaError>(result);
                if (erro != null)
                {
                    _log.Debug("#### ERRO não é NULO");
                    if (erro.Codigo != null) _log.Debug($"#### erro.Codigo {erro.Codigo}");
                    else { _log.Debug("#### erro.Codigo é nulo"); }

                    if (erro.Mensagem != null) _log.Debug($"#### erro.Mensagem {erro.Mensagem}");
                    else { _log.Debug("#### erro.Mensagem é nulo"); }

                    if (erro.Erros != null) _log.Debug($"#### erro.Mensagem {erro.Erros.Count}");
                    else { _log.Debug("#### erro.Erros é nulo"); }

                } else { _log.Debug("#### ERRO é NULO"); }


                // When the body gave no code, the HTTP status number is used instead: a 404 with
                // an empty body throws PixHttpException with code 404 and null message and errors.
                throw new PixHttpException(erro?.Codigo ?? (int)response.StatusCode, erro?.Mensagem, erro?.Erros);
            }
        }

        /// <summary>
        /// Only 200 OK is deserialized. Any other status throws IntegracaoHttpException with a
        /// fixed message, and the body read above is not included in it.
        /// </summary>
        public IntegracaoApiResponseSuccess ProcessIntegracaoApiResponse(HttpResponseMessage response)
        {
            var result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (response.StatusCode == HttpStatusCode.OK)
            {                
                return JsonConvert.DeserializeObject<IntegracaoApiResponseSuccess>(result);
            }
            else
            {   
                throw new IntegracaoHttpException("ClientId e Secret não encontrado para o cnpj: {0}");
            }
        }
    }
}
