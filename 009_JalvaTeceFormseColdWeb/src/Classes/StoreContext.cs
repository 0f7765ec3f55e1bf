using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    /// <summary>
    /// Classe utilizada para amenizar a verificação de existencia de valores nas sessões dos usuários.
    /// </summary>
    public sealed class StoreContext
    {
        /// <summary>
        /// Recuperar os dados guardados na sessão a partir do nome passado como parametro
        /// </summary>
        /// <param name="name">Nome do Identificador</param>
        /// <returns>Retorna o valor encontrado na sessão com o identificador recebido, ou null caso não encontre</returns>
        public static object GetFromSession(Controller controller, string name)
        {
            return controller.Session[name];
        }

        /// <summary>
        /// Adiciona ou altera o valor guardado na sessão a partir do seu identificador
        /// </summary>
        /// <param name="name">Nome do identificador</param>
        /// <param name="value">Valor a ser armazedo na sessão</param>
        public static void SetInSession(Controller controller, string name, object value)
        {
            controller.Session[name] = value;
        }

        /// <summary>
        /// Recupera o usuario atual logado na aplicação
        /// </summary>
        /// <returns>Retorna o usuario da sessão que esta logado atualmente no sistema</returns>
        public static ColdUserEntityDTO GetCurrentUser(Controller controller)
        {
            // The user is built and cached on the first call of a session; later calls return the
            // cached instance.
            ColdUserEntityDTO user = (ColdUserEntityDTO)GetFromSession(controller, SessionKeys.CurrentUser);

            if ((user == null))
            {
                var objOutputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                // A domain login "DOMAIN\\name" is split so the part after the backslash is used
                // as the lookup name.
                string[] users = HttpContext.Current.User.Identity.Name.Split(new string[] { "\\" }, StringSplitOptions.None);

                EndUserVO objUsuario;

                if (users.Length > 1)
                    objUsuario = (EndUserVO)service.FindByName(users[1]);
                else
                    objUsuario = (EndUserVO)service.FindByName(users[0]);

                // No registered user was found, so identity and group are taken from the quoted
                // segments of the identity name. Quote-delimited fields 1, 3 and 5 hold the user,
                // group and domain. A name with fewer quotes throws IndexOutOfRangeException.
                if ((objUsuario == null))
                {
                    // Find group, then set basic config
                    string userEntry = users.Length > 1 ? users[1] : users[0];
                    UserGroupVO userGroup = service.FindGroupByName(userEntry.Split('"')[3]);

                    // A user found only through a group gets exactly that one group and the
                    // connections it allows.
                    List<int> groupIdList = new List<int> { userGroup.ID };
                    List<int> allCnx = objOutputService.FindAllColdConnectionIds(groupIdList);

                    ColdUserEntityDTO cUser = new ColdUserEntityDTO(userEntry.Split('"')[1], groupIdList, allCnx);
                    cUser.GroupNames = userGroup.Name;
                    cUser.Domain = userEntry.Split('"')[5];
                    // Password changes are turned off for group-derived users and turned on for
                    // registered ones.
                    cUser.AllowChangePassword = false;
                    user = cUser;

                    SetInSession(controller, SessionKeys.CurrentUser, user);

                    // Both the controller session and SessionHelper receive the same object, and
                    // both stores are refreshed on every call.
                    SessionHelper.Set<ColdUserEntityDTO>("ColdUser", cUser);

                    return cUser;
                }
                else
                {
                    List<int> allCnx = objOutputService.FindAllColdConnectionIdsAllowed(objUsuario.ID);
                    List<UserGroupVO> groupList = service.FindUserGroups(objUsuario.ID);
                    List<int> userList = groupList.Select(x => x.ID).ToList();

                    ColdUserEntityDTO cUser = new ColdUserEntityDTO(objUsuario);
                    cUser.ConnectorUser = objUsuario;
                    cUser.GroupIdList = userList;
                    cUser.ColdConnPermissionedIds = allCnx;
                    cUser.GroupNames = GetUserGroupNames(groupList);
                    cUser.AllowChangePassword = true;

                    // Group permissions are applied to the user's field configuration before the
                    // user is cached, so the cached copy already carries them.
                    ColdWebPermissionHelper.ApplyGroupColdPermissions(cUser.Config.Fields, groupList, true);

                    user = cUser;

                    SetInSession(controller, SessionKeys.CurrentUser, user);

                    SessionHelper.Set<ColdUserEntityDTO>("ColdUser", cUser);

                    return cUser;
                }
            }
            else
            {
                SessionHelper.Set<ColdUserEntityDTO>("ColdUser", user);

                return user;
            }
        }

        /// <summary>
        /// Joins the names with "; ", for example groups A and B give "A; B". An empty list gives
        /// "".
        /// </summary>
        private static string GetUserGroupNames(List<UserGroupVO> groupList)
        {
            System.Text.StringBuilder groupNames = new System.Text.StringBuilder();

            var i = 0;

            foreach (var item in groupList)
            {
                if (i > 0)
                    groupNames.Append("; ");

                groupNames.Append(item.Name);
                i++;
            }

            return groupNames.ToString();
        }

        /// <summary>
        /// Recupera as configurações de conexteção ao seus
        /// objetos do dicionario de dados que foram feitas pelo usuario
        /// </summary>
        /// <param name="conn">Parametros de conexão ao banco de dados</param>
        /// <param name="name">Nome do objeto do dicionario em questão</param>
        public static void SetColdConnection(Controller controller, ColdConnectionVO conn, string name)
        {
            // The table is created lazily, so the Get methods for it return null, or throw, until
            // a Set has run once.
            if (controller.Session[SessionKeys.Coldconnectionkey] == null)
            {
                SetInSession(controller, SessionKeys.Coldconnectionkey, new System.Collections.Hashtable());
            }

            Hashtable values = GetFromSession(controller, SessionKeys.Coldconnectionkey) as Hashtable;
            values[name] = conn;
        }

        /// <summary>
        /// Retorna no objeto da sessão a configuração de conexteção ao seu objeto do dicionario
        /// de dados que foram feitas pelo usuario
        /// </summary>
        /// <param name="name">Nome do objeto do dicionario</param>
        /// <returns>Returna as configurações de conexteção do objeto do dicionario</returns>
        public static ColdConnectionVO GetColdConnection(Controller controller, string name)
        {
            Hashtable values = (Hashtable)GetFromSession(controller, SessionKeys.Coldconnectionkey);
            // Throws NullReferenceException if no connection has been stored yet this session.
            return (values[name] as ColdConnectionVO);
        }

        /// <summary>
        /// Atribui um filtro de permissão na sessão a partir do id do objeto, caso
        /// já exista um par com o mesmo identificador, a ação será de alteração
        /// </summary>
        /// <param name="permissionFilter">Lista de permissões</param>
        /// <param name="id">Identificador do objeto</param>
        public static void SetPermissionFilter(Controller controller, List<ColdPermission> permissionFilter, int id)
        {
            if (controller.Session[SessionKeys.UserPermissionFilter] == null)
            {
                SetInSession(controller, SessionKeys.UserPermissionFilter, new System.Collections.Hashtable());
            }

            Hashtable values = GetFromSession(controller, SessionKeys.UserPermissionFilter) as Hashtable;
            values[id] = permissionFilter;
        }

        /// <summary>
        /// Recupera na sessão um filtro de permissão a partir do id do objeto
        /// </summary>
        /// <param name="id">Identificador do objeto</param>
        /// <returns>Retorna a lista de permissões cadastrada na sessão vinculado ao objeto</returns>
        public static List<ColdPermission> GetPermissionFilter(Controller controller, int id)
        {
            Hashtable values = (Hashtable)GetFromSession(controller, SessionKeys.UserPermissionFilter);
            // Throws NullReferenceException if no filter has been stored yet. Keys are ints here,
            // so a string key with the same digits does not match.
            return (values[id] as List<ColdPermission>);
        }

        /// <summary>
        /// Retorna as configurações de conexteção a todos objetos do dicionario
        /// de dados que foram feitas pelo usuario
        /// </summary>
        /// <returns>Returna as configurações de conexteção de todos os objetos do dicionario</returns>
        public static Hashtable GetColdConnections(Controller controller)
        {
            return (GetFromSession(controller, SessionKeys.Coldconnectionkey) as Hashtable);
        }

        /// <summary>
        /// Representa o objeto do dicionario com suas tabelas e campos vinculado
        /// a entidade de metadados
        /// </summary>
        /// <returns></returns>
        public static List<ColdMetadataVO> GetMetadataList(Controller controller)
        {
            return (GetFromSession(controller, SessionKeys.Metadatakey) as List<ColdMetadataVO>);
        }

        /// <summary>
        /// Adiciona novo objeto do dicionario a partir do seu arquivo de metadados
        /// </summary>
        /// <param name="metadata">Objeto do dicionario</param>
        public static void AddColdMetadata(Controller controller, ColdMetadataVO metadata)
        {
            if (controller.Session[SessionKeys.Metadatakey] == null)
            {
                List<ColdMetadataVO> list = new List<ColdMetadataVO>();
                SetInSession(controller, SessionKeys.Metadatakey, list);
            }

            List<ColdMetadataVO> metadatas = GetFromSession(controller, SessionKeys.Metadatakey) as List<ColdMetadataVO>;
            metadatas.Add(metadata);
        }

        /// <summary>
        /// Recupera um objeto do dicionario de dados pelo seu nome
        /// </summary>
        /// <param name="name">Nome do objeto na sessão</param>
        /// <returns></returns>
        public static ColdMetadataVO GetMetadataByName(Controller controller, string name)
        {
            List<ColdMetadataVO> metaDatas = null;
            object metadatas = GetFromSession(controller, SessionKeys.Metadatakey);

            // With an empty session, the metadata is rebuilt from the connection whose code is
            // stored under ColdIdKey. The selected name, the connection and the permission filter
            // are set together, and the requested name is replaced by the loaded one.
            if (metadatas == null)
            {
                Int64 Id = Convert.ToInt64(GetFromSession(controller, SessionKeys.ColdIdKey));
                var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

                ColdConnectionVO conn = service.FindColdByCode((int)Id);

                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(conn.MetadataFile, false);
                name = metadata.name;

                metaDatas = new List<ColdMetadataVO>();
                metaDatas.Add(metadata);

                SetInSession(controller, SessionKeys.Metadatakey, metaDatas);

                SetSelectedMetadataName(controller, metadata.name);

                SetColdConnection(controller, conn, metadata.name);

                ColdUserEntityDTO cUser = StoreContext.GetCurrentUser(controller);

                var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                var permissions = userService.FindUserColdPermissions(cUser.Id, cUser.GroupIdList, conn.id);

                // The filter is keyed by the metadata oid, which GetPermissionFilter must use to
                // find it.
                SetPermissionFilter(controller, permissions, metadata.oid);
            }
            else
            {

                metaDatas = (metadatas as List<ColdMetadataVO>);
            }

            foreach (ColdMetadataVO metadata in metaDatas)
            {
                // A null name matches the first metadata in the list.
                if (name == null)
                    name = metadata.name;

                // Spaces are ignored on both sides, so "Nota Fiscal" matches "NotaFiscal".
                if (metadata.name.Replace(" ", "") == name.Replace(" ", ""))
                {
                    return metadata;
                }
            }

            return null;
        }

        /// <summary>
        /// Recupera o nome do objeto do dicionario selecionado na sessão
        /// </summary>
        /// <returns>Retorna o nome do objeto do dicionario selecionado na sessão se houver no objeto da sessão relacionado ao nome</returns>
        public static string GetSelectedMetadataName(Controller controller)
        {
            string name = GetFromSession(controller, SessionKeys.SelectedMetadataKey) as string;

            return name;
        }

        /// <summary>
        /// Atribui o nome do objeto do dicionario selecionado na sessão
        /// </summary>
        /// <param name="name">Nome do objeto na sessão</param>
        public static void SetSelectedMetadataName(Controller controller, string name)
        {
            SetInSession(controller, SessionKeys.SelectedMetadataKey, name);
        }

        /// <summary>
        /// Atribui o nome do objeto associado selecionado na sessão
        /// </summary>
        /// <param name="name">Nome do objeto na sessão</param>
        public static void SetSelectedAssocieteName(Controller controller, string name)
        {
            SetInSession(controller, SessionKeys.SelectedAssocieteKey, name);
        }

        /// <summary>
        /// Desalocar e remover o objeto da memoria e da sessão a partir de
        /// seu identificador
        /// </summary>
        /// <param name="name">Nome do objeto na sessão</param>
        public static void RemoveAndDestroyMetadataFile(Controller controller, string name)
        {
            // Removes only the session entry; other references to the object stay alive.
            if (controller.Session[name] != null)
            {
                object obj = controller.Session[name];
                controller.Session.Remove(name);

                obj = null;
            }
        }

        public static void RemoveAndDestroyPermissionFilter(Controller controller, string name)
        {
            // The table entry is only checked. The session key with this name is removed, while
            // the table entry itself stays.
            if (controller.Session[SessionKeys.UserPermissionFilter] != null)
            {
                Hashtable values = GetFromSession(controller, SessionKeys.UserPermissionFilter) as Hashtable;

                if (values != null)
                {
                    if (values[name] != null)
                    {
                        object obj = values[name];
                        controller.Session.Remove(name);

                        obj = null;
                    }
                }
            }
        }

        public static void RemoveAndDestroyColdConnection(Controller controller, string name)
        {
            if (controller.Session[SessionKeys.Coldconnectionkey] != null)
            {
                Hashtable values = GetFromSession(controller, SessionKeys.Coldconnectionkey) as Hashtable;

                if (values != null)
                {
                    if (values[name] != null)
                    {
                        object obj = values[name];
                        controller.Session.Remove(name);
                        values.Remove(name);

                        obj = null;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the file, the permission filter and the connection in turn, each under the same
        /// name.
        /// </summary>
        public static void RemoveAndDestroyMetadataFileReferences(Controller controller, string name)
        {
            RemoveAndDestroyMetadataFile(controller, name);

            RemoveAndDestroyPermissionFilter(controller, name);

            RemoveAndDestroyColdConnection(controller, name);
        }

        public static void RedirectToLogin(Controller controller)
        {
            // Read before the session is cleared; otherwise it would always report the session as
            // expired.
            var sessionExpired = controller.Session["CurrentUser"] == null;

            FormsAuthentication.SignOut();
            controller.Session.Abandon();
            controller.Session.RemoveAll();

            var xRequested = controller.Request.Headers["X-Requested-With"];
            var isAjaxReqiest = (xRequested == "XMLHttpRequest");

            // Ajax callers get the non-standard status 278, so client script can tell session
            // expiry apart from a normal redirect.
            if (isAjaxReqiest) controller.Response.StatusCode = 278; // SessionTimedOut
            else controller.Response.Redirect($"{FormsAuthentication.LoginUrl}/?exSession={sessionExpired}");
        }
    }
}
