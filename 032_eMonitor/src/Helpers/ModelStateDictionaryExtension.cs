/*
 * Builds JsonResult responses from MVC model state so that a request failing validation gets its
 * errors back as JSON. JsonValidation keys each message list by its field name. NewJsonValidation
 * returns an array of message lists with no keys. The overloads that take content add that object
 * next to the errors, and every overload allows GET requests.
 */
using System.Linq;
using System.Web.Mvc;

namespace eMonitor.Helpers
{
    /// <summary>
    /// Auxilia a criação de JsonResult quando é ocorrida a falta de validação do cliente
    /// </summary>
    public static class ModelStateDictionaryExtension
    {
        public static JsonResult JsonValidation(this ModelStateDictionary state)
        {
            // Only entries with errors are kept. Each list puts every ErrorMessage first, then the
            // Message of each error that carries an exception. One error can therefore add two
            // strings, one of them possibly empty. Example: an exception-only error gives ["",
            // "Input string was not in a correct format."].
            var validationError = state.Where(e => e.Value.Errors.Count > 0)
                .Select(e => new
                {
                    key = e.Key,
                    messages = e.Value.Errors.Select(x => x.ErrorMessage)
                        .Concat(e.Value.Errors.Where(x => x.Exception != null).Select(x => x.Exception.Message))
                }
                );

            // The query is lazy and is enumerated only when the result is serialized.
            return new JsonResult
            {
                Data = new
                {
                    ValidationError = validationError
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Same shape as the overload above, with the caller's content placed beside the errors
        /// under Content.
        /// </summary>
        public static JsonResult JsonValidation(this ModelStateDictionary state, object content)
        {
            var validationError = state.Where(e => e.Value.Errors.Count > 0)
                .Select(e => new
                {
                    key = e.Key,
                    messages = e.Value.Errors.Select(x => x.ErrorMessage)
                       .Concat(e.Value.Errors.Where(x => x.Exception != null).Select(x => x.Exception.Message))
                }
                );

            return new JsonResult
            {
                Data = new
                {
                    ValidationError = validationError,
                    Content = content
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public static JsonResult NewJsonValidation(this ModelStateDictionary state)
        {
            // Field keys are dropped and ToArray runs the query at once, so two failing fields
            // give [["Required"],["Too long"]] with no way to tell which field each list belongs
            // to.
            var validationError = state.Where(x => x.Value.Errors.Count > 0)
                                       .Select(x => x.Value.Errors.Select(y => y.ErrorMessage)
                                                       .Concat(x.Value.Errors.Where(y => y.Exception != null).Select(y => y.Exception.Message))).ToArray();

            return new JsonResult
            {
                Data = new
                {
                    ValidationError = validationError
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Keyless variant with content; the error array is built the same way as in the overload
        /// above.
        /// </summary>
        public static JsonResult NewJsonValidation(this ModelStateDictionary state, object content)
        {
            var validationError = state.Where(x => x.Value.Errors.Count > 0)
                                       .Select(x => x.Value.Errors.Select(y => y.ErrorMessage)
                                                       .Concat(x.Value.Errors.Where(y => y.Exception != null).Select(y => y.Exception.Message))).ToArray();
            return new JsonResult
            {
                Data = new
                {
                    ValidationError = validationError,
                    Content = content
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
    }
}
