/*
 * Holds a validation error's title and message for display.
 */
using System.Web;

namespace eMonitor.Models
{
    public class ValidationError
    {
        public string Title { get; set; }
        public string Error { get; set; }

        public ValidationError() { }
    }
}
