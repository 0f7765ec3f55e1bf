/*
 * Holds a list of integer rejection codes in a public field that starts empty.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigRejectionCodeSELDERIX
    {
        public List<int> Rejections = new List<int>();
    }
}
