/*
 * Carries the four CallPrint arguments as one state object, since QueueUserWorkItem passes
 * ExecuteReturnPrint.Execute a single value; the parameterless constructor leaves every property
 * at its default.
 */
using System;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class PrintVO
    {
        public PrintVO() { }

        public PrintVO(string key, Boolean printed, int tpImp, int tpOp)
        {
            this.Key = key;
            this.Printed = printed;
            this.TpImp = tpImp;
            this.TpOp = tpOp;
        }

        public string Key { get; set; }
        public Boolean Printed { get; set; }
        public int TpImp { get; set; }
        public int TpOp { get; set; }
    }
}
