/*
 * Collects per-command outcomes of a run as three lists of messages. Only errors decide the
 * summary: ToErrorVO returns a false flag with all error messages joined, or true with "sucesso"
 * when there are none, even if alerts exist.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.UpdateDatabase.Business.Model
{
    public class ExecutionResultVO
    {
        public List<string> Errors { get; } = new List<string>();
        public List<string> Successes { get; } = new List<string>();
        public List<string> Alerts { get; } = new List<string>();

        public bool HasErrors => this.Errors.Any();
        public bool HasAlerts => this.Alerts.Any();

        public void AddError(string message)
        {
            this.Errors.Add(message);
        }

        public void AddSuccess(string message)
        {
            this.Successes.Add(message);
        }

        public void AddAlert(string message)
        {
            this.Alerts.Add(message);
        }

        public ErrorVO ToErrorVO()
        {
            if (this.HasErrors)
            {
                // Messages are separated by a line break, two blank lines and surrounding spaces.
                return new ErrorVO(false, string.Join(" \r\n\r\n\r\n ", this.Errors));
            }
            else
            {
                return new ErrorVO(true, "sucesso");
            }
        }
    }
}
