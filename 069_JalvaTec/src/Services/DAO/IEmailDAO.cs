using System.Data;
using System.Data.Common;
using JalvaTec.Services.Business.Email;
using JalvaTec.Core.DAO;

namespace JalvaTec.Services.DAO
{
    /// <summary>
    /// To work with email operations in the database.
    /// </summary>
    internal interface IEmailDAO : IDatabaseDAO
    {
      #region BodySubject
	    /// <summary>
	    /// Inserts an BodySubjectVO in the database.
	    /// </summary>
	    /// <param name="bodySubject"> 
	    /// Instance of BodySubjectVO to be inserted.
	    /// </param>
	    void InsertBodySubject(BodySubjectVO bodySubject);

      /// <summary>
      /// Updates an BodySubjectVO in the database.
      /// </summary>
      /// <param name="bodySubject">
      /// Instance of BodySubjectVO to be updated.
      /// </param>
      void UpdateBodySubject(BodySubjectVO bodySubject);

	    /// <summary>
	    /// Deletes an BodySubjectVO from the database.
	    /// </summary>
	    /// <param name="bodySubjectId">
      /// Id of the BodySubjectVO to be deleted.
	    /// </param>
	    void DeleteBodySubject(int bodySubjectId);

      /// <summary>
      /// Verifies if an BodySubjectVO can be deleted.
      /// </summary>
      /// <param name="boduSubjectId">
      /// Id of the BodySubjectVO to be deleted.
      /// </param>
      void CheckBodySubjectForDelete(int boduSubjectId);

	    /// <summary>
	    /// Gets all registered BodySubjectVOs.
	    /// </summary>
	    DataSet FindAllBodySubjects();

	    /// <summary>
	    /// Searches for the specified BodySubjectVO.
	    /// </summary>
	    /// <param name="id"> BodySubjectVO's id. </param>
	    BodySubjectVO FindBodySubjectById(int id);
      #endregion BodySubject

      #region EmailServer
      /// <summary>
      /// Inserts an EmailServerVO in the database.
	    /// </summary>
	    /// <param name="server"> 
	    /// Instance of EmailServerVO to be inserted.
	    /// </param>
	    void InsertEmailServer(EmailServerVO server);

      /// <summary>
      /// Updates an EmailServerVO in the database.
      /// </summary>
      /// <param name="server">
      /// Instance of EmailServerVO to be updated.
      /// </param>
      void UpdateEmailServer(EmailServerVO server);

	    /// <summary>
	    /// Deletes an EmailServerVO from the database.
	    /// </summary>
	    /// <param name="serverId">
      /// Id of the EmailServerVO to be deleted.
	    /// </param>
	    void DeleteEmailServer(int serverId);

      /// <summary>
      /// Gets all registered EmailServerVOs.
      /// </summary>
      DataSet FindAllEmailServers();

      /// <summary>
      /// Searches for the specified EmailServerVO.
      /// </summary>
      /// <param name="id"> EmailServerVO's id. </param>
      EmailServerVO FindEmailServerById(int id);
      
      /// <summary>
      /// Searches for the specified EmailServerVO.
      /// </summary>
      /// <param name="id"> Email AccountVO's id. </param>
      EmailServerVO FindEmailServerByAccountId(int id);
              
      /// <summary>
      /// Verifies if an EmailServerVO can be deleted.
      /// </summary>
      /// <param name="serverId">
      /// Id of the EmailServerVO to be deleted.
      /// </param>
      void CheckEmailServerForDelete(int serverId);    
      #endregion EmailServer

      #region EmailAccount
      /// <summary>
      /// Inserts an EmailAccountVO in the database.
	    /// </summary>
	    /// <param name="account"> 
	    /// Instance of EmailAccountVO to be inserted.
	    /// </param>
      void InsertEmailAccount(EmailAccountVO account);

      /// <summary>
      /// Updates an EmailAccountVO in the database.
      /// </summary>
      /// <param name="account">
      /// Instance of EmailAccountVO to be updated.
      /// </param>
      void UpdateEmailAccount(EmailAccountVO account);

	    /// <summary>
	    /// Deletes an EmailAccountVO from the database.
	    /// </summary>
	    /// <param name="accountId">
      /// Id of the EmailAccountVO to be deleted.
	    /// </param>
	    void DeleteEmailAccount(int accountId);

	    /// <summary>
      /// Verifies if an EmailAccountVO can be deleted.
      /// </summary>
      /// <param name="accountId">
      /// Id of the EmailAccountVO to be deleted.
      /// </param>
      void CheckEmailAccountForDelete(int accountId);

      /// <summary>
      /// Gets all registered EmailAccountVOs.
      /// </summary>
      DataSet FindAllEmailAccounts();
     
      /// <summary>
      /// Searches for the specified EmailAccountVO.
      /// </summary>
      /// <param name="id"> EmailAccountVO's id. </param>
      EmailAccountVO FindEmailAccountById(int id);

      /// <summary>
      /// Searches EmailAccountVO used in a Job.
      /// </summary>
      /// <param name="jobId"> TorrelioJobVO's id. </param>
      EmailAccountVO FindTorrelioJobEmailAccount(long jobId);
      
      /// <summary>
      /// Searches EmailBodySubjectVO used in a Job.
      /// </summary>
      /// <param name="jobId"> TorrelioJobVO's id. </param>
      BodySubjectVO FindTorrelioJobBodySubject(long jobId);


      /// <summary>
      /// Retrieves the email account with an especific email address.
      /// </summary>
      /// <param name="email"> Email Address. </param>
      /// <returns></returns>
      EmailAccountVO FindEmailAccountByEmail(string email);


      /// <summary>
      /// Retrieves the Google token.
      /// </summary>
      /// <param name="accountId"> Account id. </param>
      /// <returns></returns>
      string GetGmailToken(long accountId);

      /// <summary>
      /// Sets the Google token.
      /// </summary>
      /// <param name="accountId"> account id. </param>
      /// <param name="token"> token. </param>
      void UpdateGmailToken(long accountId, string token);
      #endregion
    }
}
