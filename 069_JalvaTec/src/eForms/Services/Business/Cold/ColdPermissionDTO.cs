/*
 * Data-transfer object for one user's or group's permission on a connection and field, with
 * allowed and denied lists, a profile and state flags.
 */
using System.Collections.Generic;
using JalvaTec.Services.Business.User;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ColdPermissionDTO
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public bool IsGroup { get; set; }
        public int ConnectionID { get; set; }
        public string FieldName { get; set; }
        public bool ToDelete { get; set; }

        public string Description
        {
            // Computed from IsGroup alone: true gives "Grupo", and false gives "Usuário".
            get { if (IsGroup) return "Grupo"; else return "Usuário"; }
        }

        /// <summary>
        /// Neither list is initialized here, so both stay null until assigned.
        /// </summary>
        public List<string> AllowedList { get; set; }
        public List<string> DeniedList { get; set; }
        public UserProfileVO Profile { get; set; }
        public bool PermissionsLoaded { get; set; }
        public bool TotalPermissionFacilitator { get; set; }
    }
}
