/*
 * One statistics lot ready to send, holding its count, the first and last statistic ids, and the
 * CrossTalk message that carries it.
 */
using System;

namespace JalvaTec.License.VO
{
    public class ProcessStatisticVO
    {
        public Int32 LotCount { get; set; }

        public long FirstId { get; set; }

        public long LastId { get; set; }

        public CrossTalkMessage CrossTalkMessage { get; set; }
    }
}
