/*
 * Adds an inline middleware that rewrites the raw request target and the request path before any
 * later middleware reads them.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace TORRELIO.Certificado.Api.Extensions
{
    //Este middleware normaliza URLs recebidas com // (duas barras seguidas)
    public static class NormalizeDoubleSlashExtensions
    {
        public static IApplicationBuilder UseNormalizeDoubleSlash(this IApplicationBuilder app)
        {
            return app.Use(async (context, next) =>
            {
                string rawTarget = context.Features.Get<IHttpRequestFeature>()?.RawTarget;

                if (!string.IsNullOrEmpty(rawTarget) && rawTarget.Contains("//"))
                {
                    // One Replace pass leaves runs behind, so the loop repeats: ///a becomes //a,
                    // then /a. The query string is collapsed as well.
                    while (rawTarget.Contains("//"))
                    {
                        rawTarget = rawTarget.Replace("//", "/");
                    }

                    var requestFeature = context.Features.Get<IHttpRequestFeature>();
                    requestFeature.RawTarget = rawTarget;
                    // Path takes only the text before ?, so //api//x?y=1 gives /api/x.
                    context.Request.Path = rawTarget.Split('?')[0];
                }

                await next.Invoke();
            });
        }
    }
}
