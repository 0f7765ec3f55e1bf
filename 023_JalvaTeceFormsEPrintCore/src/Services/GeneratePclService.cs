/*
 * Passes a Ghostscript path and command to the static BytePdfToPcl converter and returns the PCL
 * bytes. The virtual method lets a subclass replace that static call.
 */
using System;
using JalvaTec.eForms.EPrint.Core.Services.Components;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class GeneratePclService
    {
        public virtual Byte[] GetPclBytes(string gsPath, string command)
        {
            return BytePdfToPcl.GetPclBytes(gsPath, command);
        }
    }
}
