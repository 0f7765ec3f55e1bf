/*
 * Holds one configured way field and its current value. On assignment, the value is converted to
 * the DbType chosen from the field's DataType: Number becomes Int64, Date becomes DateTime, and
 * String is kept as given. A failed conversion raises a BusinessException naming the field, its
 * data type and the rejected value, and the previous value stays in place. Clone gives a shallow
 * copy, so a snapshot survives a later Clear of the original.
 */
using System;
using System.Data;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.Way
{
    public class WayInnerData : ICloneable
    {
        #region Fields

        private object _value;

        #endregion

        #region Properties

        public TORRELIOWayFieldVO Field { get; private set; }

        public WayInnerData(TORRELIOWayFieldVO field)
        {
            Field = field;
            // A DataType outside these three cases leaves Type at its default, which is not
            // String; the setter then stores values unconverted because no switch case matches.
            switch (field.DataType)
            {
                case DataTypeEnum.Number :
                        Type = DbType.Int64;
                        break;
                case DataTypeEnum.Date :
                        Type = DbType.DateTime;
                        break;
                case DataTypeEnum.String :
                        Type = DbType.String;
                        break;
            }

            ColumnName = field.ColumnName;
        }

        public object Value 
        { 
            get
            {
                return _value;
            }
            set 
            {
                // String values, including null, are stored as given; every other type goes
                // through parsing.
                if(Type!=DbType.String)
                {
                    try
                    {
                        switch (Type)
                        {
                            case DbType.Int64:
                                // Trims before parsing, so " 42 " becomes 42L. A null value fails
                                // on ToString and is reported as 'vazio'.
                                value = Int64.Parse(value.ToString().Trim());
                                break;
                            case DbType.DateTime:
                                // Switches the calling thread to pt-BR so DateTime.Parse reads day
                                // before month. The culture stays set on that thread afterwards.
                                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("pt-BR");
                                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-BR");
                                value = DateTime.Parse(value.ToString().Trim());
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        string msg = "Tipo de dados incompatível. Campo {0}, Tipo {1}, Valor que tentou ser inserido {2}";
                        object val = value;
                        value = null; 
                        if (val == null || string.IsNullOrEmpty(val.ToString()))
                            val = "'vazio'";
                        // The throw skips the assignment to _value, so the previous value is kept.
                        throw new BusinessException(string.Format(msg, Field.FieldName, Field.DataType,val.ToString()));
                    }
                }
                _value = value;
            }
        }

        public DbType Type { get; private set; }

        public string ColumnName { get; private set; }

        /// <summary>
        /// True only for PrintSequence fields.
        /// </summary>
        public bool IsSequence
        {
            get
            {
                return Field.FieldType == WayFieldType.PrintSequence ? true : false;
            }
        }

        #endregion

        #region Methods

        public void Clear()
        {
            _value = null;
        }

        /// <summary>
        /// The copy has its own _value slot and shares the Field reference, so a later Clear on the
        /// original leaves the copy's value intact.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
