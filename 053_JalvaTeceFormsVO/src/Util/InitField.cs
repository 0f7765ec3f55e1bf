/*
 * Supplies fixed default values that value objects use to initialise fields: -1 for numbers and
 * flags, an empty string for text, and a date one tick after DateTime.MinValue. All are read-only
 * static getters, so callers cannot reassign them.
 */
using System;

namespace JalvaTec.eForms.VO.Util
{
    /// <summary>
    /// Define os tipos para inicialização de campo
    /// </summary>
    public sealed class InitField
    {
        #region Public Properties

        public static Int32 iNumberOpt
        {
            get
            {
                return -1;
            }
        }

        public static Int32 iFlagOpt
        {
            get
            {
                return -1;
            }
        }

        public static String iTextOpt
        {
            get
            {
                return String.Empty;
            }
        }

        public static DateTime iDateOpt
        {
            get
            {
                return new DateTime(1);
            }
        }

        #endregion Public Properties
    }
}
