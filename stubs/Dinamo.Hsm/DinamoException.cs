// Stand-in for Dinamo.Hsm.DinamoException of the Dinamo HSM client library.
using System;

namespace Dinamo.Hsm
{
    public class DinamoException : Exception
    {
        public DinamoException(string message) : base(message)
        {
        }
    }
}
