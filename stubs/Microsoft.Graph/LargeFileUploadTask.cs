// Stand-in for Microsoft.Graph.Core's LargeFileUploadTask<T> and UploadResult<T>: PUTs the stream to the upload
// session's URL in slices with Content-Range headers (the URL carries its own authorization), and reads the item
// Graph answers with once the last slice is in.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Microsoft.Graph
{
    public class UploadResult<T>
    {
        public UploadSession UploadSession { get; set; }

        public T ItemResponse { get; set; }

        public Uri Location { get; set; }

        internal bool Completed { get; set; }

        public bool UploadSucceeded
        {
            get { return Completed || ItemResponse != null || Location != null; }
        }
    }

    public class LargeFileUploadTask<T>
    {
        private const int DefaultMaxSliceSize = 5 * 1024 * 1024;
        private static readonly HttpClient _http = new HttpClient();

        private readonly UploadSession _session;
        private readonly Stream _stream;
        private readonly int _maxSliceSize;

        /// <summary>
        /// The baseClient argument is ignored, and slices always go out through this class's own
        /// HttpClient, whereas the library sends them through the given client's pipeline.
        /// </summary>
        public LargeFileUploadTask(UploadSession uploadSession, Stream uploadStream, int maxSliceSize = DefaultMaxSliceSize, GraphServiceClient baseClient = null)
        {
            if (uploadSession == null || string.IsNullOrEmpty(uploadSession.UploadUrl))
                throw new ArgumentException("The upload session has no upload URL.", nameof(uploadSession));
            if (uploadStream == null || !uploadStream.CanRead || !uploadStream.CanSeek)
                throw new ArgumentException("The stream must be readable and seekable.", nameof(uploadStream));
            _session = uploadSession;
            _stream = uploadStream;
            _maxSliceSize = maxSliceSize > 0 ? maxSliceSize : DefaultMaxSliceSize;
        }

        public async Task<UploadResult<T>> UploadAsync(IProgress<long> progress = null, int maxTries = 3)
        {
            long total = _stream.Length;
            // The upload always starts at byte 0 and never reads the session's NextExpectedRanges.
            // The library starts from those ranges, so it can resume an upload that was partly
            // sent.
            long start = 0;
            var result = new UploadResult<T> { UploadSession = _session };

            while (start < total)
            {
                int length = (int)Math.Min(_maxSliceSize, total - start);
                var buffer = new byte[length];
                _stream.Seek(start, SeekOrigin.Begin);
                int read = 0;
                while (read < length)
                {
                    int n = await _stream.ReadAsync(buffer, read, length - read).ConfigureAwait(false);
                    if (n == 0) break;
                    read += n;
                }

                HttpResponseMessage response = null;
                for (int attempt = 1; ; attempt++)
                {
                    var request = new HttpRequestMessage(HttpMethod.Put, _session.UploadUrl) { Content = new ByteArrayContent(buffer, 0, read) };
                    request.Content.Headers.ContentRange = new ContentRangeHeaderValue(start, start + read - 1, total);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    try
                    {
                        response = await _http.SendAsync(request).ConfigureAwait(false);
                        if (response.IsSuccessStatusCode || attempt >= maxTries) break;
                    }
                    catch (HttpRequestException) when (attempt < maxTries)
                    {
                    }
                }

                string content = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
                if (!response.IsSuccessStatusCode)
                    throw new ServiceException(Error.Parse(content), response.Headers, response.StatusCode);

                start += read;
                if (progress != null) progress.Report(start);

                if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
                {
                    // The last slice: Graph answers with the item (or only its Location).
                    if (!string.IsNullOrWhiteSpace(content))
                        result.ItemResponse = JsonConvert.DeserializeObject<T>(content, GraphServiceClient.JsonSettings);
                    result.Location = response.Headers.Location;
                    result.Completed = start >= total;
                    return result;
                }
            }

            return result;
        }
    }
}
