/*
 * Holds a parameter name and DbType behind plain property wrappers; the name starts as
 * InitField.iTextOpt and the type starts at the enum default.
 */
using JalvaTec.eForms.VO.Util;
using System.Data;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ParameterFieldVO
    {
        #region Properties

        public string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        private DbType _parameterType;
        public DbType ParamaterType
        {
            get { return _parameterType; }
            set { _parameterType = value; }
        }

        private string _parameterName = InitField.iTextOpt;

        #endregion

    }

}
