/*
 * Records, per job and destination address, which process holds the print turn; CanPrint lets a
 * process print when no turn is recorded or when it holds the turn.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Forms
{
    public static class SequentialFormsManager
    {
        static IDictionary<string, long> dictionary = new Dictionary<string, long>();

        public static void Add(long jobId, string destAddress, long processId)
        {
            var key = string.Format("{0}{1}", jobId, destAddress);
            // A later Add for the same key replaces the holder.
            if (dictionary.ContainsKey(key))
                dictionary[key] = processId;
            else
                dictionary.Add(new KeyValuePair<string, long>(key, processId));
        }

        public static void Remove(long jobId, string destAddress)
        {
            var key = string.Format("{0}{1}", jobId, destAddress);
            // Removing an unknown key does nothing.
            if (dictionary.ContainsKey(key))
                dictionary.Remove(key);
        }

        public static bool CanPrint(long jobId, string destAddress, long processId)
        {
            var key = string.Format("{0}{1}", jobId, destAddress);
            if (dictionary.ContainsKey(key))
                return dictionary[key] == processId;
            // Without an entry, any process may print.
            return true;
        }
    }
}
