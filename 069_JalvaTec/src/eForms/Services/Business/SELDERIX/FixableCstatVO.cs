/*
 * Pairs a stored id with a cStat code kept as text, deriving display text from the NFe messages.
 */
using System;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class FixableCstatVO
    {
        public long Id { get; set; }

        public string FixableCstat { get; set; }

        /// <summary>
        /// Converts FixableCstat to int on every read, so non-numeric text throws a
        /// FormatException.
        /// </summary>
        public string Description { get { return MessageFactory.NFe.GetMessage(Convert.ToInt32(FixableCstat)); } }

        public string FormsDisplayDescription { get { return String.Format("{0} - {1}", FixableCstat, Description.Replace("Rejeição: ", String.Empty)); } }
    }
}
