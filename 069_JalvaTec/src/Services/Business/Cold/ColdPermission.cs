/*
 * Holds data for one field-level permission: a user component, the field name, a connection id, an
 * optional profile and lists of allowed and denied values. The value lists start empty rather than
 * null, and ConnectionID starts at InitField.iNumberOpt. The setters accept any value, including
 * null lists, without checking them.
 */
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.User;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Cold
{
    [System.Serializable()]
    public class ColdPermission
    {
        private UserComponent _user;
        private string _fieldName;
        private int _connectionID = InitField.iNumberOpt;
        private List<string> _allowedValues = new List<string>();
        private List<string> _deniedValues = new List<string>();

        public UserComponent UserComponent
        {
            get { return _user; }
            set { _user = value; }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public int ConnectionID
        {
            get { return _connectionID; }
            set { _connectionID = value; }
        }

        public List<string> AllowedValues
        {
            get { return _allowedValues; }
            set { _allowedValues = value; }
        }

        public List<string> DeniedValues
        {
            get { return _deniedValues; }
            set { _deniedValues = value; }
        }

        public UserProfileVO Profile { get; set; }
    }
}
