/*
 * Indexes a way connection's fields two ways: each TORRELIOWayFieldVO is wrapped in an InternalWay
 * with an empty value. The same wrapper is stored under its field name and under its column name,
 * so both maps share it. A repeated name overwrites the earlier entry instead of throwing.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ProcessorWayVO
    {
        private WayConnectionVO _wayConnection;
        private IDictionary<string, InternalWay> _dictNameFields = new Dictionary<string, InternalWay>();
        private IDictionary<string, InternalWay> _dictColumnFields = new Dictionary<string, InternalWay>();

        public ProcessorWayVO(WayConnectionVO wcvo)
        {
            _wayConnection = wcvo;

            foreach (TORRELIOWayFieldVO torrelioWay in wcvo.WayFields)
            {
                InternalWay internalWay = new InternalWay(torrelioWay, string.Empty);
                _dictNameFields[torrelioWay.FieldName] = internalWay;
                _dictColumnFields[torrelioWay.ColumnName] = internalWay;
            }
        }
    }

    /// <summary>
    /// Pairs a field with its value; the constructor stores both exactly as given.
    /// </summary>
    internal class InternalWay
    {
        public string Value;
        public TORRELIOWayFieldVO Field;

        public InternalWay(TORRELIOWayFieldVO pfield, string pvalue)
        {
            Field = pfield;
            Value = pvalue;
        }
    }
}
