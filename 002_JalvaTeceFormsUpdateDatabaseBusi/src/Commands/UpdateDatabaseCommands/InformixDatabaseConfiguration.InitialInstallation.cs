/*
 * Registers the complete Informix schema for a new installation as one ordered list of SQL command
 * strings under version 4850, and registers nothing for any other version number. The order is
 * tables, then sequences, primary keys, foreign keys, indexes, base rows, row-level locking, two
 * stored procedures, and finally preset web service connections. Each later group relies on
 * objects created by an earlier one, so groups can't be reordered freely. Connection rows are
 * written in pairs: a parent TBCONNECTION row, then a TBNFECONNECTION row that takes its ID from
 * the parent.
 */
using System;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands
{
   public partial class InformixDatabaseConfiguration : UpdateDatabaseConfiguration
   {
      #region Private methods 

      /// <summary>
      /// Takes the version number being processed and, on a match, hands one CommandsVersion
      /// holding every install statement to AddVersion. The method returns nothing and doesn't
      /// touch the database itself. It only queues command text, so SQL errors appear only when
      /// that list is run. A new table or seed row for a fresh install belongs in this chain at the
      /// right stage. For example, a table with a foreign key goes in the table group, and its
      /// constraint goes in the foreign key group after both tables exist and have keys.
      /// </summary>
      private void GetInitialInstallationScript(int versionNumber)
      {
         // Only 4850 is handled. Any other value, including 0 or negative numbers, falls through
         // without adding a version. A caller that asks for another number gets an empty result
         // rather than an error. The same install script can't be registered under two numbers
         // from here, because the literal 4850 is also passed to CommandsVersion below and the two
         // must stay equal.
         if (versionNumber == 4850)
         {
            // Each AddCommand call returns the object the next call chains on, so statements are
            // queued in source order. Several commands hold many semicolon-separated statements in
            // one string; the constraint and lock groups are examples. Primary keys come before
            // foreign keys because a referenced column must carry a primary key or unique
            // constraint. Each TBNFECONNECTION insert uses SELECT MAX(ID) FROM TBCONNECTION. On an
            // empty table, the first SERIAL8 insert gets ID 1 and its child row gets 1, and the
            // next pair gets 2. Putting any other TBCONNECTION insert between a pair would link
            // the child to the wrong parent.
            AddVersion(new CommandsVersion(4850, 0)
                  .AddCommand("CREATE TABLE TBCACHEUPDATES(" +
                     "ID SERIAL8," +
                     "ENTITYID INT8 NOT NULL," +
                     "ENTITYKIND SMALLINT NOT NULL," +
                     "OPERATIONKIND SMALLINT NOT NULL," +
                     "INSTANCEID INT8," +
                     "CREATEDATE DATETIME YEAR TO FRACTION(5) NOT NULL" +
                     ");")
                  .AddCommand("CREATE TABLE TBSCHEDULEDTASKS (" +
                     "ID SERIAL8 NOT NULL," +
                     "TYPE INTEGER," +
                     "XMLCONFIG TEXT in standarddbsblob," +
                     "UPDATED BOOLEAN NOT NULL" +
                     ");")
                  .AddCommand("CREATE TABLE TBEXPORTFILEFORMAT(" +
                     "ID SERIAL8," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "CONFIGXML TEXT in standarddbsblob" +
                     ");")
                  .AddCommand("CREATE TABLE TBDFEINSTANCE(" +
                     "ID SERIAL8," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "REGISTERED SMALLINT NOT NULL," +
                     "SERVICENAME VARCHAR(50) NOT NULL," +
                     "CONTROLID INT8 NOT NULL," +
                     "CONFIGXML TEXT in standarddbsblob" +
                     ");")
                  .AddCommand("CREATE TABLE TBDFECONFIG(" +
                     "ID SERIAL8," +
                     "CNPJ INT8 NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "CERTIFICATE VARCHAR(200) NOT NULL," +
                     "NSU INT8 NOT NULL," +
                     "LASTCONSULTATION DATETIME YEAR TO FRACTION(5)," +
                     "STARTTYPE SMALLINT NOT NULL," +
                     "STARTDATE DATETIME YEAR TO FRACTION(5)," +
                     "DFEINSTANCEID INT8," +
                     "UF SMALLINT NOT NULL," +
                     "CONFIGXML TEXT in standarddbsblob," +
                     "INTEGRATEMANIFESTATIONRETURN SMALLINT" +
                     ");")
                  .AddCommand("CREATE TABLE TBDFERESULT(" +
                     "ID SERIAL8," +
                     "CNPJ INT8 NOT NULL," +
                     "DOCUMENTKEY1 INT8 NOT NULL," +
                     "DOCUMENTKEY2 INT8 NOT NULL," +
                     "DOCUMENTKEY3 INT8 NOT NULL," +
                     "NSU INT8 NOT NULL," +
                     "DOCTYPE SMALLINT NOT NULL," +
                     "DATERESULT DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "DOCUMENT TEXT in standarddbsblob NOT NULL" +
                     ");")
                  .AddCommand("CREATE TABLE TBAUTOMATE(" +
                     "ID SERIAL8 NOT NULL," +
                     "INSTANCEID INT8 NOT NULL," +
                     "PROCESSDATAID INT8 NOT NULL," +
                     "KEEPNUMERICVALUES SMALLINT," +
                     "DOCUMENTNUMBER INTEGER," +
                     "SERIE SMALLINT," +
                     "TYPE SMALLINT," +
                     "XJUST VARCHAR(255)" +
                  ");")
                  .AddCommand("CREATE TABLE TBBODYSUBJECT (" +
                     "ID SERIAL NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "SUBJECT VARCHAR(60) NOT NULL," +
                     "BODY LVARCHAR(32039)" +
                  ");")
                  .AddCommand("CREATE TABLE TBCLEARABLEFIELDS (" +
                     "ID SERIAL NOT NULL," +
                     "NAME VARCHAR(50)," +
                     "XML TEXT in standarddbsblob," +
                     "TYPE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBCOLDCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "DATABASECONNECTION VARCHAR(255)," +
                     "WEBSERVICEADDRESS VARCHAR(255) NOT NULL," +
                     "FORMID INT8," +
                     "TABLENAME VARCHAR(255)," +
                     "COMPILED INTEGER," +
                     "METADATAFILE TEXT in standarddbsblob," +
                     "PROVIDERKIND SMALLINT NOT NULL," +
                     "WSDATABASECONNECTION VARCHAR(255)," +
                     "WSPROVIDERKIND INTEGER," +
                     "BIDESTINATIONFILES VARCHAR(255)," +
                     "CONFIGXML TEXT in standarddbsblob," +
                     "STORENULLIFYDOCS SMALLINT NOT NULL," +
                     "EXPORTFILEFORMATID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBCOLDFILEGENERATORINSTANCE(" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME varchar(50) NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "SERVICENAME varchar(100) NOT NULL," +
                     "CONTROLID int8," +
                     "REGISTERED SMALLINT NOT NULL," +
                     "SERVERNAME varchar(30) NOT NULL," +
                     "THREADCOUNT SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBCOLDINSTANCE (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "WORKPATH VARCHAR(255) NOT NULL," +
                     "REGISTERED SMALLINT," +
                     "SERVICENAME VARCHAR(50) NOT NULL," +
                     "CONTROLID INT8," +
                     "CONFIGXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBCOLDPERMISSION (" +
                     "USERID INT8 NOT NULL," +
                     "COLDCONNECTIONID INT8 NOT NULL," +
                     "FIELDNAME VARCHAR(40) NOT NULL," +
                     "EXPRESSION LVARCHAR(32039)," +
                     "DENIED SMALLINT NOT NULL," +
                     "PROFILEID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBCONNECTION (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBCONSULTINSTANCE(" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME varchar(50) NOT NULL," +
                     "REGISTERED SMALLINT NOT NULL," +
                     "SERVICENAME varchar(100) NOT NULL," +
                     "CONTROLID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBCONSULTEXECUTOR(" +
                     "ID SERIAL8 NOT NULL," +
                     "CONFIGXML TEXT in standarddbsblob NOT NULL," +
                     "CONSULTINSTANCEID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBCONTINGENCYSERIES(" +
                     "ID SERIAL8 NOT NULL," +
                     "CNPJ INT8 NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "ORIGINALSERIE SMALLINT NOT NULL," +
                     "CONTINGENCYSERIE SMALLINT NOT NULL," +
                     "EMISSIONTYPE SMALLINT NOT NULL," +
                     "CURRENTNUMBER INT8 NOT NULL," +
                     "ACTIVE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBCTECONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "CTERECEIPT VARCHAR(255) NOT NULL," +
                     "CTEREGRESS VARCHAR(255) NOT NULL," +
                     "CTECANCELING VARCHAR(255)," +
                     "CTECONSULTATION VARCHAR(255) NOT NULL," +
                     "CTERECEIPTLETTER VARCHAR(255)," +
                     "CTENULLIFY VARCHAR(255) NOT NULL," +
                     "CTESTATUS VARCHAR(255) NOT NULL," +
                     "CTEEVENT VARCHAR(255)," +
                     "CTEDFECONSULTATION VARCHAR(255)," +
                     "CTEQRCODE VARCHAR(255)," +
                     "CABVERSIONRECEIPT VARCHAR(20)," +
                     "CABVERSIONCANCELING VARCHAR(20)," +
                     "CABVERSIONCONSULTATION VARCHAR(20)," +
                     "CABVERSIONNULLIFY VARCHAR(20)," +
                     "CABVERSIONREGRESS VARCHAR(20)," +
                     "CABVERSIONSTATUS VARCHAR(20)," +
                     "CABVERSIONRECEIPTLETTER VARCHAR(20)," +
                     "CABVERSIONEVENT VARCHAR(20)," +
                     "CABVERSIONDFECONSULTATION VARCHAR(20)," +
                     "CABVERSIONQRCODE VARCHAR(20)," +
                     "AMBIENTTYPE SMALLINT," +
                     "UF SMALLINT," +
                     "LOTSTOOFFLINE INTEGER," +
                     "CONFIGXML LVARCHAR(10000)" +
                  ");")
                  .AddCommand("CREATE TABLE TBDATABASECONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "CONNECTIONSTRING LVARCHAR(1000)," +
                     "JOBKEY VARCHAR(60)," +
                     "TABLENAME VARCHAR(60)," +
                     "PROVIDERKIND INTEGER," +
                     "USEJOBENCODING SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBDATABASEINPUTCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "CONNECTIONSTRING LVARCHAR(1000)," +
                     "TABLENAME VARCHAR(60)," +
                     "PROVIDERKIND INTEGER" +
                  ");")
                  .AddCommand("CREATE TABLE TBDESTCONSULTATION(" +
                     "ID INT8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "CONNECTIONID INT8 NOT NULL," +
                     "CNPJDEST INT8 NOT NULL," +
                     "NSU INT8 NOT NULL," +
                     "LASTCONSULTATION DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "WSKIND SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBDPSCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "DESTADDRESS VARCHAR(100) NOT NULL," +
                     "PRINTERID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBDRIVER (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(100)," +
                     "XMLDATA LVARCHAR(5000)" +
                  ");")
                  .AddCommand("CREATE TABLE TBDYNAMICFIELD (" +
                     "ID SERIAL NOT NULL," +
                     "NAME VARCHAR(50)," +
                     "XML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBEMAILACCOUNT (" +
                     "ID SERIAL NOT NULL," +
                     "EMAIL VARCHAR(100) NOT NULL," +
                     "DISPLAYNAME VARCHAR(100)," +
                     "SERVERID INTEGER NOT NULL," +
                     "DOMAIN VARCHAR(50)," +
                     "USERNAME VARCHAR(50)," +
                     "PASSWORD VARCHAR(50)," +
                     "BODYSUBJECTID INTEGER," +
                     "CONFIGXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBEMAILPERMISSION (" +
                     "EMAILACCOUNTID INTEGER NOT NULL," +
                     "USERID INT8 NOT NULL," +
                     "DENIED SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBEMAILSERVER (" +
                     "ID SERIAL NOT NULL," +
                     "NAME VARCHAR(100) NOT NULL," +
                     "COLDBODYSUBJECTID INTEGER," +
                     "B2BBODYSUBJECTID INTEGER," +
                     "ADDRESS VARCHAR(50) NOT NULL," +
                     "PORT INTEGER," +
                     "ENABLESSL SMALLINT," +
                     "PROTOCOL SMALLINT default 0," +
                     "AUTHENTICATION SMALLINT default 0," +
                     "CONFIGXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBENTRYDOCUMENT(" +
                     "ENTRYDOCUMENTID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "CORPORATENAME varchar(75)," +
                     "TOTALVALUE FLOAT," +
                     "CNPJDEST INT8," +
                     "CNPJTOMA INT8," +
                     "ENTRYTYPE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBENTRYEXECUTOR(" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME varchar(50) NOT NULL," +
                     "PRIORITY SMALLINT NOT NULL," +
                     "ENTRYINSTANCEID INT8," +
                     "COLDINSTANCEID INT8," +
                     "CONFIGXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBENTRYINSTANCE(" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME varchar(50) NOT NULL," +
                     "REGISTERED smallint," +
                     "SERVICENAME varchar(50) NOT NULL," +
                     "CONTROLID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBEVENT(" +
                     "EVENTID int8 NOT NULL," +
                     "TPEVENTO smallint NOT NULL," +
                     "NSEQ smallint NOT NULL," +
                     "NPROT int8," +
                     "EVENTDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "LOGDOCID int8 NOT NULL," +
                     "PROCESSDATAID int8 NOT NULL," +
                     "CSTAT smallint," +
                     "COLDED smallint NOT NULL," +
                     "DHREGEVENTO DATETIME YEAR TO FRACTION(5)" +
                  ");")
                  .AddCommand("CREATE TABLE TBFILECONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "OUTPUTFILEPATH VARCHAR(255) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBFORM (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50)," +
                     "FORMDATA TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBFORMATFIELDS (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50)," +
                     "XML TEXT in standarddbsblob," +
                     "TYPE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBFORMCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "DESTADDRESS VARCHAR(255) NOT NULL," +
                     "PRINTDIRECT SMALLINT NOT NULL," +
                     "LOCALDIRECTORY LVARCHAR(256)," +
                     "MAXDOCUMENTSONLOT INTEGER," +
                     "LOTTIMEOUT INTEGER," +
                     "SORTDOCUMENTS SMALLINT," +
                     "SORTKIND SMALLINT DEFAULT 0" +
                  ");")
                  .AddCommand("CREATE TABLE TBFORMULARY (" +
                     "ID SERIAL8 NOT NULL," +
                     "PATH LVARCHAR(256) NOT NULL," +
                     "INITIALTAG VARCHAR(20)," +
                     "FINALTAG VARCHAR(20)," +
                     "MAPPERID INT8," +
                     "NDDJOBID INT8 NOT NULL," +
                     "NORDER SMALLINT DEFAULT 0 NOT NULL," +
                     "PARENTID INT8," +
                     "DANFE INTEGER NOT NULL," +
                     "RAWDATA LVARCHAR(256)," +
                     "PRINTERID INT8 NOT NULL," +
                     "PRINTERCONTINGENCYID INT8," +
                     "AUTOMATICFIELDS TEXT in standarddbsblob," +
                     "RAWDATACONTINGENCY LVARCHAR(256)," +
                     "NUMBERITEMS SMALLINT," +
                     "WATERMARK LVARCHAR(256)," +
                     "TOTALPRINT SMALLINT," +
                     "REMOVEBLANKSPACES SMALLINT," +
                     "COLDCONNECTIONID INT8," +
                     "PJLHEADERDATA VARCHAR(255)," +
                     "PJLFOOTERDATA VARCHAR(255)," +
                     "RUNTIMECHOICED SMALLINT," +
                     "INSERTINCOLD SMALLINT," +
                     "NUMBERITEMSDUPLEX SMALLINT," +
                     "CONTINGENCYPATH LVARCHAR(256)," +
                     "NITEMSCONTING SMALLINT," +
                     "NITEMSDUPLEXCONTING SMALLINT," +
                     "NOTPRINT SMALLINT," +
                     "PATHVERSO LVARCHAR(256)," +
                     "NUMBERITEMSVERSO SMALLINT," +
                     "CONTINGENCYPATHVERSO LVARCHAR(256)," +
                     "NITEMSCONTINGVERSO SMALLINT"+
                  ");")
                  .AddCommand("CREATE TABLE TBFORMULARYSETTINGS (" +
                     "ID SERIAL8 NOT NULL," +
                     "SETTINGSXML TEXT in standarddbsblob," +
                     "KIND SMALLINT DEFAULT 0 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBFPSCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "DESTADDRESS VARCHAR(100) NOT NULL," +
                     "PRINTERID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBINPUTCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "INPUTFILEPATH VARCHAR(255)," +
                     "KIND SMALLINT DEFAULT 0 NOT NULL," +
                     "NUMBEROFLINES SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBINSTANCE (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "REMOTINGPORT INTEGER NOT NULL," +
                     "REGISTERED SMALLINT," +
                     "SERVICENAME VARCHAR(50) NOT NULL," +
                     "CONTROLID INT8," +
                     "MONITORWS SMALLINT," +
                     "VERSIONDLL VARCHAR(10)" +
                  ");")
                  .AddCommand("CREATE TABLE TBINTEGRATION (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME LVARCHAR(500)," +
                     "INTEGRATIONTYPE INTEGER," +
                     "XMLDATA TEXT in standarddbsblob," +
                     "TOKEN INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBINVALIDENTRYDOCUMENT(" +
                     "INVALIDENTRYDOCID SERIAL8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "ENTRYDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "ORIGINKIND SMALLINT NOT NULL," +
                     "MSGCODE SMALLINT NOT NULL," +
                     "ENTRYTITLE varchar(255) NOT NULL," +
                     "FILENAME varchar(255) NOT NULL," +
                     "EMAILSENDER varchar(255) ," +
                     "FILEPATH varchar(255) NOT NULL," +
                     "CNPJEMIT INT8," +
                     "CNPJDEST INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGDOCMESSAGE (" +
                     "MSGID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "PROCESSID INT8," +
                     "MSGDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "MSGCODE SMALLINT NOT NULL," +
                     "MSGSTATUSID SMALLINT NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "MSGDESCRIPTION LVARCHAR(500)," +
                     "MSGTYPE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGDOCUMENT (" +
                     "LOGDOCID INT8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "DOCUMENTNUMBER INTEGER NOT NULL," +
                     "DOCUMENTDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "EMISSIONDATE DATETIME YEAR TO SECOND NOT NULL," +
                     "ALLOWDELETE SMALLINT NOT NULL," +
                     "DOCUMENTKEY1 INT8 NOT NULL," +
                     "DOCUMENTKEY2 INT8 NOT NULL," +
                     "DOCUMENTKEY3 INTEGER NOT NULL," +
                     "HIDDEN SMALLINT NOT NULL," +
                     "SERIE SMALLINT NOT NULL," +
                     "CNPJEMIT INT8 NOT NULL," +
                     "DOCUMENTNUMBERCUT DECIMAL(30) NOT NULL," +
                     "DOCUMENTSTATUS SMALLINT NOT NULL," +
                     "LASTINTERACTION DATETIME YEAR TO SECOND NOT NULL," +
                     "ERPCONTROL VARCHAR(50)," +
                     "DEST VARCHAR(24)," +
                     "LASTREJECTION SMALLINT," +
                     "REJECTIONKIND SMALLINT," +
                     "CORRECTIONSTATUS SMALLINT," +
                     "TOTALVALUE FLOAT," +
                     "XPED VARCHAR(60)," +
                     "DESTNAME VARCHAR(65)," +
                     "NREC INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGDOCUMENTACTION(" +
                     "ACTIONID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "ACTIONDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "USERNAME varchar(50) NOT NULL," +
                     "DOMAIN VARCHAR(255)" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGDOCUMENTPRINTED (" +
                     "PRINTEDID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "PRINTEDSTATUS INTEGER NOT NULL," +
                     "PRINTEDDATE DATETIME YEAR TO FRACTION(5) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGDOCUMENTSTATUS (" +
                     "LOGDOCSTATUSID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "PROCESSID INT8," +
                     "KIND INTEGER NOT NULL," +
                     "DATESTATUS DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "CSTAT INTEGER" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGFILTERDOCUMENT (" +
                     "FILTERID SERIAL8 NOT NULL," +
                     "PROCESSID INT8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "FILTERMESSAGE LVARCHAR(1000) NOT NULL," +
                     "FILTERDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "DOCUMENTNUMBER INTEGER," +
                     "SERIE SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOT (" +
                     "LOTID INT8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "RECEPTION TEXT in standarddbsblob," +
                     "LOTSTATUS INTEGER NOT NULL," +
                     "CONNECTIONID INT8 NOT NULL," +
                     "PROCESSIDLIST LVARCHAR(900) NOT NULL," +
                     "LOTDATE DATETIME YEAR TO FRACTION(5) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOTS(" +
                     "LOTID int8 NOT NULL," +
                     "JOBID int8 NOT NULL," +
                     "CREATEDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "LOTSTATUS smallint NOT NULL," +
                     "RETURNDATE DATETIME YEAR TO FRACTION(5)" +
                  ");")
                  .AddCommand("CREATE TABLE TBMAPPER (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "MAPPERDATA TEXT in standarddbsblob," +
                     "FORMID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBMONITORPERMISSION (" +
                     "USERID INT8 NOT NULL," +
                     "NDDJOBID INT8 NOT NULL," +
                     "DENIED SMALLINT NOT NULL," +
                     "PROFILEID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBNDDJOB (" +
                     "ID SERIAL8 NOT NULL," +
                     "JOBNAME VARCHAR(200) NOT NULL," +
                     "SEQUENTIALCONTROL SMALLINT DEFAULT 0," +
                     "LOTSIZE SMALLINT DEFAULT 0," +
                     "KIND SMALLINT DEFAULT 0," +
                     "FILESIZE INTEGER," +
                     "THREADID INT8," +
                     "PJLHEADERDATA VARCHAR(255)," +
                     "PJLFOOTERDATA VARCHAR(255)," +
                     "INPUTCONNECTIONID INT8," +
                     "NDDLINKCOMPONENTID INT8," +
                     "FILEINTEGRATION VARCHAR(255)," +
                     "AUTOMATICFIELDS TEXT in standarddbsblob," +
                     "ETIMEOUT INTEGER," +
                     "FORMULARYSETTINGSID INT8," +
                     "CTEFORMULARYXML TEXT in standarddbsblob," +
                     "ENCODETYPEID SMALLINT," +
                     "GROUPED SMALLINT," +
                     "B2BEMAILACCOUNTID INTEGER," +
                     "B2BBODYSUBJECTID INTEGER," +
                     "DYNAMICFIELDID INTEGER," +
                     "CLEARABLEFIELDSID INTEGER," +
                     "USEONLYFORMSOUTPUT SMALLINT," +
                     "INTEGRATIONID INT8," +
                     "VALIDATEDOCUMENTSBEFORESEND SMALLINT," +
                     "USEMEDICALSUMMARYLINE SMALLINT," +
                     "IGNOREFIRSTMEDICALLINE SMALLINT," +
                     "CONTINGENCYTYPE SMALLINT," +
                     "NOTPRINTDETVAG SMALLINT," +
                     "HIDEREMDOCUMENTS SMALLINT," +
                     "SENDPDFWITHXML SMALLINT," +
                     "SENDOTHERDOCSWITHPDF SMALLINT," +
                     "USEERRORINTEGRATION SMALLINT," +
                     "RETURNRECEIPTTIMEOUT SMALLINT," +
                     "CERTNAME VARCHAR(200)," +
                     "AUTOMATENULLIFY SMALLINT," +
                     "AUTOMATECANINU SMALLINT," +
                     "AUTOMATECONTINGDOCGEN SMALLINT," +
                     "REUSESERIENDOC SMALLINT," +
                     "IGNOREMEDICAL SMALLINT," +
                     "SENDTIMEOUT INTEGER," +
                     "FORMATFIELDSID INT8," +
                     "AUTOMATECONTINGDOCGENRET SMALLINT," +
                     "JOBKEY VARCHAR(60)," +
                     "FILEFINALTAG VARCHAR(50)," +
                     "SEQUENTIALPRINT SMALLINT," +
                     "IGNOREKEYCHANGES SMALLINT," +
                     "ENTRYXML TEXT in standarddbsblob," +
                     "ENTRYEXECUTORID INT8," +
                     "CREATEALLPRODUCTSLINE SMALLINT," +
                     "CONFIGXML TEXT in standarddbsblob," +
                     "JOBKEYEVENTS VARCHAR(60)," +
                     "EVENTEXECUTORID INT8," +
                     "SVCCONNECTIONID INT8," +
                     "MDFEFORMULARYSETTINGSID int8," +
                     "MDFEFORMULARYXML TEXT in standarddbsblob," +
                     "VERSIONDLL VARCHAR(10)," +
                     "ADDITIONALDATAAUTOMATICFIELDS TEXT in standarddbsblob," +
                     "BLOCKPRINTFSDA SMALLINT DEFAULT 0 NOT NULL," +
                     "PRINTSTATUS SMALLINT DEFAULT 0 NOT NULL," +
                     "BLOCKPRINTFSDAALERT SMALLINT DEFAULT 0 NOT NULL," +
                     "EXPORTFILEFORMATID int8" +
                  ");")
                  .AddCommand("CREATE TABLE TBNDDLINKCOMPONENT (" +
                     "ID SERIAL8 NOT NULL," +
                     "KIND SMALLINT," +
                     "GROUPID INT8," +
                     "OUTPUTID INT8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBNFECONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "NFERECEIPT VARCHAR(255)," +
                     "NFEREGRESS VARCHAR(255)," +
                     "NFECANCELING VARCHAR(255)," +
                     "NFECONSULTATION VARCHAR(255)," +
                     "NFENULLIFY VARCHAR(255)," +
                     "NFESTATUS VARCHAR(255)," +
                     "CABVERSIONRECEIPT VARCHAR(20)," +
                     "CABVERSIONCANCELING VARCHAR(20)," +
                     "CABVERSIONCONSULTATION VARCHAR(20)," +
                     "CABVERSIONNULLIFY VARCHAR(20)," +
                     "CABVERSIONREGRESS VARCHAR(20)," +
                     "CABVERSIONSTATUS VARCHAR(20)," +
                     "AMBIENTTYPE SMALLINT," +
                     "UF SMALLINT," +
                     "LOTSTOOFFLINE INTEGER," +
                     "CONFIGXML LVARCHAR(10000)," +
                     "NFEEVENT VARCHAR(255)," +
                     "CABVERSIONEVENT VARCHAR(20)," +
                     "NFEREGISTERCONSULT VARCHAR(255)," +
                     "CABVERSIONREGISTERCONSULT VARCHAR(20)," +
                     "NFEDFECONSULTATION VARCHAR(255)," +
                     "CABVERSIONDFECONSULTATION VARCHAR(20)," +
                     "NFERECOPI VARCHAR(255)," +
                     "NFECHECKOUT VARCHAR(255)," +
                     "CABCHECKOUT VARCHAR(20)," +
                     "NFECANCELCHECKOUT VARCHAR(255)," +
                     "CABCANCELCHECKOUT VARCHAR(20)" +
                  ");")
                  .AddCommand("CREATE TABLE TBPARAMETERS (" +
                     "ID SERIAL8 NOT NULL," +
                     "TYPE INTEGER," +
                     "PARAMETERSXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBPRINTER (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME LVARCHAR(256) NOT NULL," +
                     "DRIVERID INT8" +
                  ");")
                  .AddCommand("CREATE TABLE TBPROCESS (" +
                     "PROCESSID INT8 NOT NULL," +
                     "PROCESSDATAID INT8," +
                     "JOBID INT8," +
                     "LOGDOCID INT8," +
                     "PROCESSSTATUS INTEGER NOT NULL," +
                     "PRINTERID INT8," +
                     "STARTDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "ENDDATE DATETIME YEAR TO FRACTION(5)," +
                     "KIND INTEGER NOT NULL," +
                     "CONNECTIONID INT8," +
                     "REGISTRYPROCESSID INT8," +
                     "DOCSEARCHPROTOCOL LVARCHAR(40)" +
                  ");")
                  .AddCommand("CREATE TABLE tbprocessdata(" +
                     "processdataid INT8 NOT NULL," +
                     "DOCUMENTLEGACY TEXT in standarddbsblob NOT NULL," +
                     "RETXML TEXT in standarddbsblob," +
                     "PROCESSFILENAME VARCHAR(255)," +
                     "EXTRADOC TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBPROCESSLOTS(" +
                     "PROCLOTID SERIAL8 NOT NULL," +
                     "PROCESSID int8 NOT NULL," +
                     "LOTID int8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBRELATEDDOCUMENT(" +
                     "ID INT8 NOT NULL," +
                     "PARENTID INT8," +
                     "LOGDOCID INT8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBSENDERCONSULT(" +
                     "ID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "STATUS SMALLINT NOT NULL," +
                     "INSERTDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "LASTCONSULTATION DATETIME YEAR TO FRACTION(5)," +
                     "DOCSEARCHPROTOCOL varchar(40)" +
                  ");")
                  .AddCommand("CREATE TABLE TBSTATISTICS (" +
                     "STATISTICSID SERIAL8 NOT NULL," +
                     "DOCUMENTKEY1 INT8," +
                     "DOCUMENTKEY2 INT8," +
                     "DOCUMENTKEY3 INTEGER," +
                     "EMISSIONDATE DATETIME YEAR TO SECOND NOT NULL," +
                     "CNPJ INT8 NOT NULL," +
                     "CNPJ_DEST INT8," +
                     "MODEL SMALLINT NOT NULL," +
                     "SERIE SMALLINT NOT NULL," +
                     "DOCNUM INTEGER NOT NULL," +
                     "CUF SMALLINT NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "EMISSIONTYPE SMALLINT," +
                     "STATISTICSDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "DOCTYPE SMALLINT NOT NULL," +
                     "PROCESSED SMALLINT NOT NULL," +
                     "ABORTED SMALLINT NOT NULL," +
                     "TPAMB SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBSTATISTICSCONSULT (" +
                     "STATISTICSID SERIAL8 NOT NULL," +
                     "CNPJ INT8 NOT NULL," +
                     "DOCTYPE SMALLINT NOT NULL," +
                     "AMBIENTTYPE SMALLINT NOT NULL," +
                     "PROCSTATUS SMALLINT NOT NULL," +
                     "DOCUMENTKEY1 INT8 NOT NULL," +
                     "DOCUMENTKEY2 INT8 NOT NULL," +
                     "DOCUMENTKEY3 INTEGER NOT NULL," +
                     "CONSULTDATE DATETIME YEAR TO FRACTION(5) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBTHREADJOB (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "PRIORITY SMALLINT DEFAULT 10 NOT NULL," +
                     "MOUNTLOTSBYFILE SMALLINT," +
                     "INSTANCEID INT8," +
                     "COLDINSTANCEID INT8,"+
                     "EVENT smallint,"+
                     "VERSIONDLL VARCHAR(10)"+
                  ");")
                  .AddCommand("CREATE TABLE TBUSER (" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "PASSWORD VARCHAR(100)," +
                     "KIND SMALLINT NOT NULL," +
                     "ISADMIN SMALLINT," +
                     "CHANGEPWD SMALLINT," +
                     "ENTRYOPERATIONKIND SMALLINT default 0," +
                     "TABMONITOR SMALLINT DEFAULT 0," +
                     "CONFIGXML TEXT in standarddbsblob," +
                     "MASTERID INT8," +
                     "DEPARTMENTID INT8," +
                     "ISMASTER SMALLINT DEFAULT 1 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBUSERGROUP (" +
                     "USERID INT8 NOT NULL," +
                     "GROUPID INT8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBWAYCONNECTION (" +
                     "ID INT8 NOT NULL," +
                     "XMLDATA LVARCHAR(5000)" +
                  ");")
                  .AddCommand("CREATE TABLE TBWAYDOCUMENT (" +
                     "ID SERIAL8 NOT NULL," +
                     "LOGDOCID INT8," +
                     "WAYID INT8," +
                     "XMLDATA LVARCHAR(5000)," +
                     "STATUS SMALLINT," +
                     "MESSAGEDATA LVARCHAR(300)" +
                  ");")
                  .AddCommand("CREATE TABLE TBDOCSEARCHNFE(" +
                     "PROTOCOLID SERIAL8 NOT NULL," +
                     "GROUPID SMALLINT NOT NULL," +
                     "IDENTIFY varchar(50) NOT NULL," +
                     "HEADERIN TEXT in standarddbsblob," +
                     "MESSAGEIN TEXT in standarddbsblob," +
                     "MESSAGEOUT TEXT in standarddbsblob," +
                     "STATUS SMALLINT," +
                     "CREATED DATETIME YEAR TO SECOND NOT NULL " +
                     "ENABLED" +
                  ");")
                  .AddCommand("CREATE TABLE TBDOCSEARCHCTE(" +
                     "PROTOCOLID SERIAL8 NOT NULL," +
                     "GROUPID SMALLINT NOT NULL," +
                     "IDENTIFY varchar(50) NOT NULL," +
                     "HEADERIN TEXT in standarddbsblob," +
                     "MESSAGEIN TEXT in standarddbsblob," +
                     "MESSAGEOUT TEXT in standarddbsblob," +
                     "STATUS SMALLINT," +
                     "CREATED DATETIME YEAR TO SECOND NOT NULL " +
                     "ENABLED" +
                  ");")
                  .AddCommand("CREATE TABLE TBDOCSEARCHMDFE(" +
                     "PROTOCOLID SERIAL8 NOT NULL," +
                     "GROUPID SMALLINT NOT NULL," +
                     "IDENTIFY varchar(50) NOT NULL," +
                     "HEADERIN TEXT in standarddbsblob," +
                     "MESSAGEIN TEXT in standarddbsblob," +
                     "MESSAGEOUT TEXT in standarddbsblob," +
                     "STATUS SMALLINT," +
                     "CREATED DATETIME YEAR TO SECOND NOT NULL " +
                     "ENABLED" +
                  ");")
                  .AddCommand("CREATE TABLE TBMDFEFORMULARYSETTINGS(" +
                     "ID SERIAL8 NOT NULL," +
                     "SETTINGSXML TEXT in standarddbsblob" +
                  ");")
                  .AddCommand("CREATE TABLE TBMDFECONNECTION(" +
                     "ID SERIAL8 NOT NULL," +
                     "MDFERECEIPT varchar(255) NOT NULL," +
                     "MDFEREGRESS varchar(255) NOT NULL," +
                     "MDFECONSULTATION varchar(255) NOT NULL," +
                     "MDFESTATUS varchar(255) NOT NULL," +
                     "MDFEEVENT varchar(255)," +
                     "MDFECONSULTNOTCLOSED varchar(255)," +
                     "MDFEDFECONSULTATION varchar(255)," +
                     "MDFEQRCODE varchar(255)," +
                     "CABVERSIONRECEIPT varchar(20)," +
                     "CABVERSIONREGRESS varchar(20)," +
                     "CABVERSIONCONSULTATION varchar(20)," +
                     "CABVERSIONSTATUS varchar(20)," +
                     "CABVERSIONEVENT varchar(20)," +
                     "CABVERSIONCONSULTNOTCLOSED varchar(20)," +
                     "CABVERSIONDFECONSULTATION varchar(20)," +
                     "CABVERSIONQRCODE varchar(20)," +
                     "AMBIENTTYPE smallint," +
                     "UF smallint," +
                     "LOTSTOOFFLINE INTEGER," +
                     "CONFIGXML LVARCHAR(10000)" +
                  ");")
                  .AddCommand("CREATE TABLE TBDESTMANUALCONSULTATION(" +
                     "ID SERIAL8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "CNPJDEST INT8 NOT NULL," +
                     "NSU INT8 NOT NULL," +
                     "LASTCONSULTATION DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "WSKIND SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBDEPARTMENT(" +
                     "ID SERIAL8 NOT NULL," +
                     "DEPARTAMENTNAME varchar(50) NOT NULL ," +
                     "TYPE smallint NOT NULL," +
                     "UNIQUE (DEPARTAMENTNAME) CONSTRAINT UQ_DEPARTAMENTNAME" +
                  "); "+
                  "CREATE TABLE TBLISTDATA("+
                     "ID SERIAL8 NOT NULL,"+
                     "DOCUMENTKEY1 INT8 NOT NULL,"+
                     "DOCUMENTKEY2 INT8 NOT NULL,"+
                     "DOCUMENTKEY3 INTEGER NOT NULL,"+
                     "XMLRESNFE TEXT in standarddbsblob,"+
                     "XMLRESCANC TEXT in standarddbsblob,"+
                     "STATUS smallint NOT NULL,"+
                     "JOBID INT8 NOT NULL"+
                  "); "+
                  "CREATE TABLE TBLICENSE ("+
                     "licenseid SERIAL8 NOT NULL,"+
                     "licensexml LVARCHAR(32039),"+
                     "token VARCHAR(250),"+
                     "lastupdate DATETIME HOUR TO MINUTE,"+
                     "laststatisticid VARCHAR(100) NOT NULL,"+
                     "lasttransmission VARCHAR(100) NOT NULL,"+
                     "licenseguid CHAR(36) NOT NULL,"+
                     "UNIQUE (licenseguid) CONSTRAINT uq_licenseguid"+
                  "); "+
                  "CREATE TABLE TBLICENSEACTIVATION ("+
                     "activationid SERIAL8 NOT NULL,"+
                     "xmlinput LVARCHAR(20000),"+
                     "xmlreturn LVARCHAR(12000)"+
                  "); "+
                  "CREATE TABLE TBLICENSECNPJCONTROL ("+
                     "cnpj NVARCHAR(30),"+
                     "emissiondate DATETIME YEAR TO SECOND,"+
                     "UNIQUE (cnpj) CONSTRAINT uq_tblicensecnpjcontrol"+
                  "); "+
                  "CREATE TABLE TBLICENSETRANSMISSION ("+
                     "oid SERIAL8 NOT NULL,"+
                     "transmissionid VARCHAR(50),"+
                     "xmlshipping LVARCHAR(20000),"+
                     "xmlreturn LVARCHAR(12000),"+
                     "transmissiondate DATETIME YEAR TO SECOND,"+
                     "status INTEGER"+
                  ");")
                  .AddCommand("CREATE TABLE TBREGISTERCONSULT(" +
                     "ID SERIAL8 NOT NULL," +
                     "XNOME VARCHAR(255)," +
                     "CNPJDEST INT8," +
                     "CPFDEST INT8," +
                     "IE VARCHAR(20)," +
                     "DOCUMENTDATA TEXT in standarddbsblob," +
                     "STATUS SMALLINT NOT NULL," +
                     "CONSULTDATE DATETIME YEAR TO SECOND NOT NULL," +
                     "USERNAME VARCHAR(50) NOT NULL," +
                     "DOMAIN VARCHAR(255)" +
                  ");")
                  .AddCommand("CREATE TABLE TBAUTHORGANIZATION(" +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(50) NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "AUTHENTICATIONURL VARCHAR(255)," +
                     "ADDOMAIN VARCHAR(255) NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBRECOPI (" +
                     "ID SERIAL8 NOT NULL," +
                     "JOBID INT8 NOT NULL," +
                     "INTERNALID VARCHAR(60) NOT NULL," +
                     "REQUESTXML TEXT in standarddbsblob NOT NULL," +
                     "RETXML TEXT in standarddbsblob," +
                     "STATUS SMALLINT NOT NULL," +
                     "PROCESSDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "TPOP VARCHAR(60) NOT NULL," +
                     "NPROT VARCHAR(50)," +
                     "CNPJORIG INT8 NOT NULL," +
                     "ORIGUF VARCHAR(2) NOT NULL," +
                     "CNPJDEST INT8 NOT NULL," +
                     "DESTUF VARCHAR(2) NOT NULL," +
                     "CSTAT INTEGER," +
                     "MSGDESCRIPTION LVARCHAR(500)" +
                  ");")
                  .AddCommand(" CREATE TABLE TBPRINTERKEYS ( " +
                     "PRINTERID INT8 NOT NULL," +
                     "USERID INT8," +
                     "PRINTERKEY LVARCHAR(256)" +
                  ");")
                  .AddCommand(" CREATE TABLE TBEVENTREASON( " +
                     "ID SERIAL8," +
                     "NAME varchar(50) NOT NULL," +
                     "MESSAGE varchar(250) NOT NULL," +
                     "KIND SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBLOGO( " +
                     "ID SERIAL8," +
                     "NAME varchar(150) NOT NULL," +
                     "DATA BYTE NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBDFEMANIFESTATION( " +
                     "ID SERIAL8," +
                     "CNPJ INT8 NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "DATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "STATUS SMALLINT NOT NULL," +
                     "INSTANCEID INT8," +
                     "DOCUMENTKEY varchar(44) NOT NULL," +
                     "DOCUMENT TEXT in standarddbsblob NOT NULL," +
                     "INTEGRATE SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBDOCNUMBERFAILURE ( " +
                     "ID SERIAL8," +
                     "CNPJ INT8 NOT NULL," +
                     "SERIE SMALLINT NOT NULL," +
                     "VERIFYDATE DATETIME YEAR TO FRACTION(5) NOT NULL," +
                     "DOCUMENTNUMBER INTEGER NOT NULL," +
                     "DOCUMENTKEY varchar(44)," +
                     "EMISSIONDATE DATETIME YEAR TO FRACTION(5)," +
                     "EMISSIONTYPE Smallint," +
                     "CSTAT Smallint," +
                     "REJECTIONREASON LVARCHAR(4000)," +
                     "STATISTICSID INT8," +
                     "MODEL SMALLINT," +
                     "STATUS SMALLINT NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBDOCNUMBERFAILURECONFIG ( " +
                     "ID SERIAL8 NOT NULL," +
                     "CNPJ INT8 NOT NULL," +
                     "SERIE SMALLINT NOT NULL," +
                     "LASTSTATISTICSID INT8 NOT NULL," +
                     "UNIQUE (CNPJ, SERIE) CONSTRAINT UQ_TBDOCNUMBERFAILURECONFIG" +
                  ");")
                  .AddCommand("CREATE TABLE TBENTERPRISE ( " +
                     "ID SERIAL8 NOT NULL," +
                     "NAME VARCHAR(60) NOT NULL," +
                     "CNPJ INT8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBTECHNICALMANAGERS ( " +
                     "ID SERIAL8 NOT NULL," +
                     "UF INT8 NOT NULL," +
                     "JOBTYPE INT8 NOT NULL," +
                     "CNPJ VARCHAR(30)," +
                     "CONTACT VARCHAR(150)," +
                     "EMAIL VARCHAR(100)," +
                     "PHONE VARCHAR(50)," +
                     "IDCSRT VARCHAR(4)," +
                     "CSRT VARCHAR(100)," +
                     "ISDEFAULT SMALLINT" +
                  ");")
                  .AddCommand("CREATE TABLE TBENTERPRISETECHNICALMANAGERS ( " +
                     "ID SERIAL8 NOT NULL," +
                     "ENTERPRISEID INT8 NOT NULL," +
                     "TECHNICALMANAGERID INT8 NOT NULL" +
                  ");")
                  .AddCommand("CREATE TABLE TBUSERNOTIFICATION(" +
                     "ID SERIAL8," +
                     "RECEIVERID INT8 NOT NULL," +
                     "KIND SMALLINT NOT NULL," +
                     "RECEIVERKIND SMALLINT NOT NULL," +
                     "XMLMESSAGE TEXT in standarddbsblob NOT NULL," +
                     "MODULE SMALLINT NOT NULL," +
                     "STATUS SMALLINT NOT NULL," +
                     "CREATEDATE DATETIME YEAR TO FRACTION(5)," +
                     "EXPIRATIONDATE DATETIME YEAR TO FRACTION(5)" +
                  "); " +
                  "CREATE TABLE TBPIX(" +
                     "ID SERIAL8," +
                     "LOGDOCID INT8 NOT NULL," +
                     "DOCUMENTKEY1 INT8 NOT NULL," +
                     "DOCUMENTKEY2 INT8 NOT NULL," +
                     "DOCUMENTKEY3 INT8 NOT NULL," +
                     "DADOSPIX varchar(255) NOT NULL," +
                     "PROCESSSTATUS INTEGER NOT NULL," +
                     "STARTDATE DATETIME YEAR TO SECOND NOT NULL," +
                     "ENDDATE DATETIME YEAR TO SECOND," +
                     "IDPIX varchar(255)," +
                     "QRCODE varchar(255)," +
                     "COPIACOLA varchar(255)," +
                     "CNPJ INT8 NOT NULL," +
                     "FILENAME varchar(100) NOT NULL," +
                     "TRACKINGCODE varchar(60) NOT NULL" +
                  ");"
                  )
                  .AddCommand("create sequence TBDESTCONSULTATION_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBDOWNLOADLOT_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBEVENT_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBLOGDOCUMENT_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBLOT_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBLOTS_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBPROCESS_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBPROCESSDATA_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBRELATEDDOCUMENT_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBDOCSEARCHNFE_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBDOCSEARCHCTE_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBDOCSEARCHMDFE_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;" +
                     "create sequence TBDESTMANUALCONSULTATION_SEQ start with 1 increment by 1 nomaxvalue nominvalue cache 20 Noorder;")
                  .AddCommand("ALTER TABLE TBDOCNUMBERFAILURECONFIG ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDOCNUMBERFAILURE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDFEINSTANCE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDFECONFIG ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDFERESULT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBAUTOMATE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBBODYSUBJECT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCLEARABLEFIELDS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCOLDCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCOLDFILEGENERATORINSTANCE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "alter table TBCOLDINSTANCE add constraint primary key (ID);" +
                     "ALTER TABLE TBCOLDPERMISSION ADD CONSTRAINT PRIMARY KEY (USERID, COLDCONNECTIONID, FIELDNAME, DENIED);" +
                     "ALTER TABLE TBCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCONSULTINSTANCE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCONSULTEXECUTOR ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCONTINGENCYSERIES ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCTECONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDATABASECONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDATABASEINPUTCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDESTCONSULTATION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDPSCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDRIVER ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDYNAMICFIELD ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBEMAILACCOUNT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBEMAILPERMISSION ADD CONSTRAINT PRIMARY KEY (EMAILACCOUNTID, USERID);" +
                     "ALTER TABLE TBEMAILSERVER ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBENTRYDOCUMENT ADD CONSTRAINT PRIMARY KEY (ENTRYDOCUMENTID);" +
                     "ALTER TABLE TBENTRYEXECUTOR ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBENTRYINSTANCE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBEVENT ADD CONSTRAINT PRIMARY KEY (EVENTID);" +
                     "ALTER TABLE TBFILECONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBFORM ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "alter table TBFORMATFIELDS add constraint primary key (ID);" +
                     "ALTER TABLE TBFORMCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBFORMULARY ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBFORMULARYSETTINGS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBFPSCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBINPUTCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "alter table TBINSTANCE add constraint primary key (ID);" +
                     "ALTER TABLE TBINTEGRATION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBINVALIDENTRYDOCUMENT ADD CONSTRAINT PRIMARY KEY (INVALIDENTRYDOCID);" +
                     "ALTER TABLE TBLOGDOCMESSAGE ADD CONSTRAINT PRIMARY KEY (MSGID);" +
                     "ALTER TABLE TBLOGDOCUMENT ADD CONSTRAINT PRIMARY KEY (LOGDOCID);" +
                     "ALTER TABLE TBLOGDOCUMENTACTION ADD CONSTRAINT PRIMARY KEY (ACTIONID);" +
                     "ALTER TABLE TBLOGDOCUMENTPRINTED ADD CONSTRAINT PRIMARY KEY (PRINTEDID);" +
                     "ALTER TABLE TBLOGFILTERDOCUMENT ADD CONSTRAINT PRIMARY KEY (FILTERID);" +
                     "ALTER TABLE TBLOT ADD CONSTRAINT PRIMARY KEY (LOTID);" +
                     "ALTER TABLE TBLOTS ADD CONSTRAINT PRIMARY KEY (LOTID);" +
                     "ALTER TABLE TBMAPPER ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBMONITORPERMISSION ADD CONSTRAINT PRIMARY KEY (USERID, NDDJOBID, DENIED);" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBNDDLINKCOMPONENT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBNFECONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBPARAMETERS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBPRINTER ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBPROCESS ADD CONSTRAINT PRIMARY KEY (PROCESSID);" +
                     "ALTER TABLE TBPROCESSDATA ADD CONSTRAINT PRIMARY KEY (PROCESSDATAID);" +
                     "ALTER TABLE TBPROCESSLOTS ADD CONSTRAINT PRIMARY KEY (PROCLOTID);" +
                     "ALTER TABLE TBRELATEDDOCUMENT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBSENDERCONSULT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBSTATISTICS ADD CONSTRAINT PRIMARY KEY (STATISTICSID);" +
                     "ALTER TABLE TBSTATISTICSCONSULT ADD CONSTRAINT PRIMARY KEY (STATISTICSID);" +
                     "ALTER TABLE TBTHREADJOB ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBUSER ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBUSERGROUP ADD CONSTRAINT PRIMARY KEY (USERID, GROUPID);" +
                     "ALTER TABLE TBWAYCONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBWAYDOCUMENT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDOCSEARCHNFE ADD CONSTRAINT PRIMARY KEY (PROTOCOLID);" +
                     "ALTER TABLE TBDOCSEARCHCTE ADD CONSTRAINT PRIMARY KEY (PROTOCOLID);" +
                     "ALTER TABLE TBDOCSEARCHMDFE ADD CONSTRAINT PRIMARY KEY (PROTOCOLID);" +
                     "ALTER TABLE TBMDFECONNECTION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBMDFEFORMULARYSETTINGS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDEPARTMENT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBLISTDATA ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBAUTHORGANIZATION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBRECOPI ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBEVENTREASON ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBLOGO ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBDFEMANIFESTATION ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBEXPORTFILEFORMAT ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBSCHEDULEDTASKS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBCACHEUPDATES ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBENTERPRISE ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBTECHNICALMANAGERS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBENTERPRISETECHNICALMANAGERS ADD CONSTRAINT PRIMARY KEY (ID);" +
                     "ALTER TABLE TBUSERNOTIFICATION ADD CONSTRAINT PRIMARY KEY (ID);")
                  .AddCommand("ALTER TABLE TBDOCNUMBERFAILURECONFIG ADD CONSTRAINT FOREIGN KEY(LASTSTATISTICSID) REFERENCES TBSTATISTICS(STATISTICSID)" +
                     " CONSTRAINT FK_TBDOCNUMBERFAILURECONFIG_1;" +
                     "ALTER TABLE TBDOCNUMBERFAILURE ADD CONSTRAINT FOREIGN KEY(STATISTICSID) REFERENCES TBSTATISTICS(STATISTICSID)" +
                     " CONSTRAINT FK_TBDOCNUMBERFAILURE_1;" +
                     "ALTER TABLE TBDFECONFIG ADD CONSTRAINT FOREIGN KEY(DFEINSTANCEID) REFERENCES TBDFEINSTANCE(ID)" +
                     " CONSTRAINT FK_TBDFECONFIG_TBDFEINSTANCE;" +
                     "ALTER TABLE TBAUTOMATE ADD CONSTRAINT FOREIGN KEY(INSTANCEID) REFERENCES TBINSTANCE (ID)" +
                     " CONSTRAINT FK_TBAUTOMATE_TBINSTANCE;" +
                     "ALTER TABLE TBAUTOMATE ADD CONSTRAINT FOREIGN KEY(PROCESSDATAID) REFERENCES TBPROCESSDATA (PROCESSDATAID)" +
                     " CONSTRAINT FK_TBAUTOMATE_TBPROCESSDATA;" +
                     "ALTER TABLE TBCOLDCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCOLDCONNECTION_1;" +
                     "ALTER TABLE TBCOLDCONNECTION ADD CONSTRAINT FOREIGN KEY (FORMID) REFERENCES TBFORM (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCOLDCONNECTION_2;" +
                     "ALTER TABLE TBCOLDPERMISSION ADD CONSTRAINT FOREIGN KEY (USERID) REFERENCES TBUSER (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBCOLDPERMISSION_1 ;" +
                     "ALTER TABLE TBCOLDPERMISSION ADD CONSTRAINT FOREIGN KEY (COLDCONNECTIONID) REFERENCES TBCOLDCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCOLDPERMISSION_2 ;" +
                     "ALTER TABLE TBCOLDPERMISSION ADD CONSTRAINT FOREIGN KEY (PROFILEID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCOLDPERMISSION_3 ;" +
                     "ALTER TABLE TBCONSULTEXECUTOR ADD CONSTRAINT FOREIGN KEY(CONSULTINSTANCEID) REFERENCES TBCONSULTINSTANCE (ID)" +
                     " CONSTRAINT FK_TBCONSULTEXECUTOR_1;" +
                     "ALTER TABLE TBCTECONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCTECONNECTION_1 ;" +
                     "ALTER TABLE TBDATABASECONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBDATABASECONNECTION_1 ;" +
                     "ALTER TABLE TBDATABASEINPUTCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBDATABASEINPUTCONNECTION_1 ;" +
                     "ALTER TABLE TBDESTCONSULTATION ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBDESTCONSULTATION_1;" +
                     "ALTER TABLE TBDESTCONSULTATION ADD CONSTRAINT FOREIGN KEY(CONNECTIONID) REFERENCES TBCONNECTION (ID)" +
                     " CONSTRAINT FK_TBDESTCONSULTATION_2;" +
                     "ALTER TABLE TBDPSCONNECTION ADD CONSTRAINT FOREIGN KEY (PRINTERID) REFERENCES TBPRINTER (ID) CONSTRAINT FK_TBDPSCONNECTION_1 ;" +
                     "ALTER TABLE TBDPSCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBDPSCONNECTION_2 ;" +
                     "ALTER TABLE TBEMAILACCOUNT ADD CONSTRAINT FOREIGN KEY (SERVERID) REFERENCES TBEMAILSERVER (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBEMAILACCOUNT_1 ;" +
                     "ALTER TABLE TBEMAILACCOUNT ADD CONSTRAINT FOREIGN KEY (BODYSUBJECTID) REFERENCES TBBODYSUBJECT (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBEMAILACCOUNT_2 ;" +
                     "ALTER TABLE TBEMAILPERMISSION ADD CONSTRAINT FOREIGN KEY (EMAILACCOUNTID) REFERENCES TBEMAILACCOUNT (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBEMAILPERMISSION_1 ;" +
                     "ALTER TABLE TBEMAILPERMISSION ADD CONSTRAINT FOREIGN KEY (USERID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBEMAILPERMISSION_2 ;" +
                     "ALTER TABLE TBEMAILSERVER ADD CONSTRAINT FOREIGN KEY (COLDBODYSUBJECTID) REFERENCES TBBODYSUBJECT (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBEMAILSERVER_1 ;" +
                     "ALTER TABLE TBEMAILSERVER ADD CONSTRAINT FOREIGN KEY (B2BBODYSUBJECTID) REFERENCES TBBODYSUBJECT (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBEMAILSERVER_2 ;" +
                     "ALTER TABLE TBENTRYDOCUMENT ADD CONSTRAINT FOREIGN KEY(LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBENTRYDOCUMENT_1 ;" +
                     "ALTER TABLE TBENTRYEXECUTOR ADD CONSTRAINT FOREIGN KEY(ENTRYINSTANCEID) REFERENCES TBENTRYINSTANCE (ID)" +
                     " CONSTRAINT FK_TBENTRYEXECUTOR_1 ;" +
                     "ALTER TABLE TBENTRYEXECUTOR ADD CONSTRAINT FOREIGN KEY(COLDINSTANCEID) REFERENCES TBCOLDINSTANCE (ID)" +
                     " CONSTRAINT FK_TBENTRYEXECUTOR_2;" +
                     "ALTER TABLE TBEVENT ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBEVENT_TBLOGDOCUMENT;" +
                     "ALTER TABLE TBEVENT ADD CONSTRAINT FOREIGN KEY (PROCESSDATAID) REFERENCES TBPROCESSDATA (PROCESSDATAID)" +
                     " CONSTRAINT FK_TBEVENT_TBPROCESSDATA;" +
                     "ALTER TABLE TBFILECONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBFILECONNECTION_1 ;" +
                     "ALTER TABLE TBFORMCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBFORMCONNECTION_1 ;" +
                     "ALTER TABLE TBFORMULARY ADD CONSTRAINT FOREIGN KEY (MAPPERID) REFERENCES TBMAPPER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBFORMULARY_1 ;" +
                     "ALTER TABLE TBFORMULARY ADD CONSTRAINT FOREIGN KEY (NDDJOBID) REFERENCES TBNDDJOB (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBFORMULARY_2 ;" +
                     "ALTER TABLE TBFORMULARY ADD CONSTRAINT FOREIGN KEY (PRINTERID) REFERENCES TBPRINTER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBFORMULARY_3 ;" +
                     "ALTER TABLE TBFORMULARY ADD CONSTRAINT FOREIGN KEY (COLDCONNECTIONID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBFORMULARY_4 ;" +
                     "ALTER TABLE TBFPSCONNECTION ADD CONSTRAINT FOREIGN KEY (PRINTERID) REFERENCES TBPRINTER (ID)" +
                     " CONSTRAINT FK_TBFPSCONNECTION_1 ;" +
                     "ALTER TABLE TBFPSCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBFPSCONNECTION_2 ;" +
                     "ALTER TABLE TBINPUTCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBINPUTCONNECTION_1 ;" +
                     "ALTER TABLE TBINVALIDENTRYDOCUMENT ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBINVALIDENTRYDOCUMENT_TBNDDJOB ;" +
                     "ALTER TABLE TBLOGDOCMESSAGE ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBLOGDOCMESSAGE_1 ;" +
                     "ALTER TABLE TBLOGDOCUMENT ADD CONSTRAINT FOREIGN KEY (JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBLOGDOCUMENT_2 ;" +
                     "ALTER TABLE TBLOGDOCUMENTACTION ADD CONSTRAINT FOREIGN KEY(LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBLOGDOCUMENTACTION_1;" +
                     "ALTER TABLE TBLOGDOCUMENTPRINTED ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBLOGDOCUMENTPRINTED_1 ;" +
                     "ALTER TABLE TBLOGDOCUMENTSTATUS ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBLOGDOCUMENTSTATUS_1 ;" +
                     "ALTER TABLE TBLOGFILTERDOCUMENT ADD CONSTRAINT FOREIGN KEY (PROCESSID) REFERENCES TBPROCESS (PROCESSID)" +
                     " CONSTRAINT FK_TBLOGFILTERDOCUMENT_1 ;" +
                     "ALTER TABLE TBLOGFILTERDOCUMENT ADD CONSTRAINT FOREIGN KEY (JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBLOGFILTERDOCUMENT_2 ;" +
                     "ALTER TABLE TBLOT ADD CONSTRAINT FOREIGN KEY (CONNECTIONID) REFERENCES TBCONNECTION (ID)" +
                     " CONSTRAINT FK_TBLOT_1 ;" +
                     "ALTER TABLE TBLOT ADD CONSTRAINT FOREIGN KEY (JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBLOT_2 ;" +
                     "ALTER TABLE TBLOTS ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBLOTS_1;" +
                     "ALTER TABLE TBMAPPER ADD CONSTRAINT FOREIGN KEY (FORMID) REFERENCES TBFORM (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBMAPPER_1 ;" +
                     "ALTER TABLE TBMONITORPERMISSION ADD CONSTRAINT FOREIGN KEY (USERID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBMONITORPERMISSION_1 ;" +
                     "ALTER TABLE TBMONITORPERMISSION ADD CONSTRAINT FOREIGN KEY (NDDJOBID) REFERENCES TBNDDJOB (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBMONITORPERMISSION_2 ;" +
                     "ALTER TABLE TBMONITORPERMISSION ADD CONSTRAINT FOREIGN KEY (PROFILEID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBMONITORPERMISSION_3 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (DYNAMICFIELDID) REFERENCES TBDYNAMICFIELD (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_1 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (INPUTCONNECTIONID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBNDDJOB_2 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (NDDLINKCOMPONENTID) REFERENCES TBNDDLINKCOMPONENT (ID)" +
                     " ON DELETE CASCADE CONSTRAINT FK_TBNDDJOB_3 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (CLEARABLEFIELDSID) REFERENCES TBCLEARABLEFIELDS (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_4 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (THREADID) REFERENCES TBTHREADJOB (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_5 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (FORMULARYSETTINGSID) REFERENCES TBFORMULARYSETTINGS (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_6 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (B2BEMAILACCOUNTID) REFERENCES TBEMAILACCOUNT (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_7 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (B2BBODYSUBJECTID) REFERENCES TBBODYSUBJECT (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_8 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (INTEGRATIONID) REFERENCES TBINTEGRATION (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_9 ;" +
                     "ALTER TABLE TBNDDJOB add constraint foreign key (FORMATFIELDSID) references TBFORMATFIELDS(ID)" +
                     " constraint FK_TBNDDJOB_11 ;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY(ENTRYEXECUTORID) REFERENCES TBENTRYEXECUTOR (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_TBENTRYEXECUTOR;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (EVENTEXECUTORID) REFERENCES TBTHREADJOB (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_12;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (SVCCONNECTIONID) REFERENCES TBCONNECTION (ID)" +
                     " CONSTRAINT FK_TBNDDJOB_13;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (MDFEFORMULARYSETTINGSID) REFERENCES TBMDFEFORMULARYSETTINGS(ID)" +
                     " CONSTRAINT FK_TBNDDJOB_TBMDFEFORMULARYSETTINGS;" +
                     "ALTER TABLE TBNDDLINKCOMPONENT ADD CONSTRAINT FOREIGN KEY (OUTPUTID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE " +
                     "CONSTRAINT FK_TBNDDLINKCOMPONENT_1 ;" +
                     "ALTER TABLE TBNFECONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBNFECONNECTION_1 ;" +
                     "ALTER TABLE TBPRINTER ADD CONSTRAINT FOREIGN KEY (DRIVERID) REFERENCES TBDRIVER (ID) CONSTRAINT FK_TBPRINTER_1 ;" +
                     "ALTER TABLE TBPROCESS ADD CONSTRAINT FOREIGN KEY (CONNECTIONID) REFERENCES TBCONNECTION (ID) CONSTRAINT FK_TBPROCESS_1 ;" +
                     "ALTER TABLE TBPROCESS ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID) CONSTRAINT FK_TBPROCESS_3 ;" +
                     "ALTER TABLE TBPROCESS ADD CONSTRAINT FOREIGN KEY (PROCESSDATAID) REFERENCES TBPROCESSDATA (PROCESSDATAID) " +
                     "CONSTRAINT FK_TBPROCESS_4 ;" +
                     "ALTER TABLE TBPROCESSLOTS ADD CONSTRAINT FOREIGN KEY (PROCESSID) REFERENCES TBPROCESS (PROCESSID)" +
                     " CONSTRAINT FK_TBPROCESSLOTS_1;" +
                     "ALTER TABLE TBPROCESSLOTS ADD CONSTRAINT FOREIGN KEY (LOTID) REFERENCES TBLOTS (LOTID) CONSTRAINT FK_TBPROCESSLOTS_2;" +
                     "ALTER TABLE TBRELATEDDOCUMENT ADD CONSTRAINT FOREIGN KEY(LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBRELATEDDOCUMENT_TBLOGDOCUMENT;" +
                     "ALTER TABLE TBSENDERCONSULT ADD CONSTRAINT FOREIGN KEY(LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)" +
                     " CONSTRAINT FK_TBSENDERCONSULT_1;" +
                     "ALTER TABLE TBSENDERCONSULT ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB (ID)" +
                     " CONSTRAINT FK_TBSENDERCONSULT_2;" +
                     "ALTER TABLE TBTHREADJOB add constraint foreign key (INSTANCEID) references TBINSTANCE(ID)" +
                     " constraint FK_TBTHREADJOB_1;" +
                     "ALTER TABLE TBTHREADJOB add constraint foreign key (COLDINSTANCEID) references TBCOLDINSTANCE(ID)" +
                     " constraint FK_TBTHREADJOB_2;" +
                     "ALTER TABLE TBUSER ADD CONSTRAINT FOREIGN KEY (MASTERID) REFERENCES TBUSER (ID) CONSTRAINT FK_TBUSER_1;" +
                     "ALTER TABLE TBUSERGROUP ADD CONSTRAINT FOREIGN KEY (USERID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBUSERGROUP_1 ;" +
                     "ALTER TABLE TBUSERGROUP ADD CONSTRAINT FOREIGN KEY (GROUPID) REFERENCES TBUSER (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBUSERGROUP_2 ;" +
                     "ALTER TABLE TBWAYCONNECTION ADD CONSTRAINT FOREIGN KEY (ID) REFERENCES TBCONNECTION (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBWAYCONNECTION_1 ;" +
                     "ALTER TABLE TBWAYDOCUMENT ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBWAYDOCUMENT_1 ;" +
                     "ALTER TABLE TBWAYDOCUMENT ADD CONSTRAINT FOREIGN KEY (WAYID) REFERENCES TBWAYCONNECTION (ID)" +
                     " CONSTRAINT FK_TBWAYDOCUMENT_2 ;" +
                     "ALTER TABLE TBDESTMANUALCONSULTATION ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB(ID)" +
                     " CONSTRAINT FK_TBNDDJOB_TBDESTMANUALCONSULTATION ;" +
                     "ALTER TABLE TBUSER ADD CONSTRAINT FOREIGN KEY(DEPARTMENTID) REFERENCES TBDEPARTMENT(ID) CONSTRAINT FK_TBUSER_2;" +
                     "ALTER TABLE TBRECOPI ADD CONSTRAINT FOREIGN KEY(JOBID) REFERENCES TBNDDJOB(ID) CONSTRAINT FK_TBRECOPI_1;" +
                     "ALTER TABLE TBPRINTERKEYS ADD CONSTRAINT FOREIGN KEY(PRINTERID) REFERENCES TBPRINTER(ID) CONSTRAINT FK_TBPRINTERKEYS_1;" +
                     "ALTER TABLE TBPRINTERKEYS ADD CONSTRAINT FOREIGN KEY(USERID) REFERENCES TBUSER(ID) CONSTRAINT FK_TBPRINTERKEYS_2;" +
                     "ALTER TABLE TBCOLDCONNECTION ADD CONSTRAINT FOREIGN KEY (EXPORTFILEFORMATID) REFERENCES TBEXPORTFILEFORMAT (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBCOLDCONNECTION_TBEXPORTFI;" +
                     "ALTER TABLE TBNDDJOB ADD CONSTRAINT FOREIGN KEY (EXPORTFILEFORMATID) REFERENCES TBEXPORTFILEFORMAT (ID) ON DELETE CASCADE" +
                     " CONSTRAINT FK_TBNDDJOB_TBEXPORTFI;" +
                     "ALTER TABLE TBENTERPRISETECHNICALMANAGERS ADD CONSTRAINT FOREIGN KEY(ENTERPRISEID) REFERENCES TBENTERPRISE(ID)" +
                     " CONSTRAINT FK_TBENTERPRISETECHNICALMANAGERS_TBENTERPRISE;" +
                     "ALTER TABLE TBENTERPRISETECHNICALMANAGERS ADD CONSTRAINT FOREIGN KEY(TECHNICALMANAGERID) REFERENCES TBTECHNICALMANAGERS(ID)" +
                     " CONSTRAINT FK_TBENTERPRISETECHNICALMANAGERS_TECHNICALMANAGERID;")
                  .AddCommand("CREATE INDEX IX_TBEVENT_1 ON TBEVENT (LOGDOCID, TPEVENTO, NSEQ, CSTAT) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBEVENT_2 ON TBEVENT (EVENTDATE, CSTAT) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCMESSAGE_1 ON TBLOGDOCMESSAGE (MSGDATE, MSGCODE, MSGSTATUSID, LOGDOCID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCMESSAGE_2 ON TBLOGDOCMESSAGE (PROCESSID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCMESSAGE_3 ON TBLOGDOCMESSAGE (LOGDOCID, MSGCODE, MSGTYPE) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_1 ON TBLOGDOCUMENT (EMISSIONDATE, JOBID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_2 ON TBLOGDOCUMENT (DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, JOBID, DOCUMENTDATE, HIDDEN) " +
                     "in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_3 ON TBLOGDOCUMENT (DOCUMENTNUMBERCUT, JOBID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_4 ON TBLOGDOCUMENT (JOBID, DOCUMENTSTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_5 ON TBLOGDOCUMENT (LASTINTERACTION, HIDDEN, JOBID, ERPCONTROL) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENT_6 ON TBLOGDOCUMENT (DEST) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENTPRINTED_1 ON TBLOGDOCUMENTPRINTED (LOGDOCID, PRINTEDDATE, PRINTEDSTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENTSTATUS_1 ON TBLOGDOCUMENTSTATUS (DATESTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENTSTATUS_2 ON TBLOGDOCUMENTSTATUS (LOGDOCID, KIND, CSTAT) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENTSTATUS_3 ON TBLOGDOCUMENTSTATUS (PROCESSID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGDOCUMENTSTATUS_4 ON TBLOGDOCUMENTSTATUS (KIND, PROCESSID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOGFILTERDOCUMENT_1 ON TBLOGFILTERDOCUMENT (FILTERDATE) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOT_1 ON TBLOT (JOBID, LOTSTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOT_2 ON TBLOT (JOBID,LOTSTATUS,LOTID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBLOTS_1 ON TBLOTS (JOBID, LOTSTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_1 ON TBPROCESS (STARTDATE, ENDDATE) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_3 ON TBPROCESS (PROCESSSTATUS, JOBID, KIND, LOGDOCID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_4 ON TBPROCESS (PROCESSDATAID, KIND) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_5 ON TBPROCESS (REGISTRYPROCESSID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_6 ON TBPROCESS (PROCESSSTATUS, KIND) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBPROCESS_8 ON TBPROCESS (PROCESSSTATUS, LOGDOCID) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX1 ON TBSTATISTICS (PROCESSED, TPAMB, MODEL) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX2 ON TBSTATISTICS (STATISTICSID, PROCESSED, MODEL) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX3 ON TBSTATISTICS (DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, MODEL, SERIE, DOCNUM, KIND, TPAMB, " +
                     "DOCTYPE) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX4 ON TBSTATISTICS (CNPJ, DOCNUM, SERIE, MODEL, TPAMB, STATISTICSID) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX5 ON TBSTATISTICS (DOCTYPE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, KIND) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX6 ON TBSTATISTICS (EMISSIONDATE, MODEL, TPAMB) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICS_IDX7 ON TBSTATISTICS (CNPJ,MODEL,SERIE,KIND,TPAMB,STATISTICSID) in standarddbsidx1;" +
                     "CREATE INDEX TBLICENSETRANSMISSION_IDX1 ON TBLICENSETRANSMISSION (STATUS) in standarddbsidx1;" +
                     "CREATE INDEX TBSTATISTICSCONSULT_IDX1 ON TBSTATISTICSCONSULT (CONSULTDATE, PROCSTATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBREGISTERCONSULT_1 ON TBREGISTERCONSULT (CNPJDEST, CONSULTDATE, STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBREGISTERCONSULT_2 ON TBREGISTERCONSULT (CPFDEST, CONSULTDATE, STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBREGISTERCONSULT_3 ON TBREGISTERCONSULT (CONSULTDATE) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBRELATEDDOCUMENT_1 ON TBRELATEDDOCUMENT (PARENTID,LOGDOCID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDFERESULT_1 ON TBDFERESULT (CNPJ, NSU) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDFERESULT_2 ON TBDFERESULT (DATERESULT) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBWAYDOCUMENT_1 ON TBWAYDOCUMENT (LOGDOCID, STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBRECOPI_1 ON TBRECOPI (STATUS, JOBID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDFEMANIFESTATION_1 ON TBDFEMANIFESTATION (KIND, STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDFEMANIFESTATION_2 ON TBDFEMANIFESTATION (INSTANCEID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDFEMANIFESTATION_3 ON TBDFEMANIFESTATION (STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDOCNUMBERFAILURE_1 ON TBDOCNUMBERFAILURE (CNPJ, VERIFYDATE, DOCUMENTNUMBER, SERIE) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDOCNUMBERFAILURE_2 ON TBDOCNUMBERFAILURE (VERIFYDATE, SERIE, CNPJ) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBDOCNUMBERFAILURE_3 ON TBDOCNUMBERFAILURE (CNPJ, SERIE, DOCUMENTNUMBER, MODEL) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBNDDLINKCOMPONENT_1 ON TBNDDLINKCOMPONENT (GROUPID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBINVALIDENTRYDOCUMENT_1 ON TBINVALIDENTRYDOCUMENT (JOBID, INVALIDENTRYDOCID) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBTECHNICALMANAGERS_01 ON TBTECHNICALMANAGERS (ISDEFAULT, JOBTYPE, UF) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBENTERPRISE_1 ON TBENTERPRISE (NAME) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBUSERNOTIFICATION_1 ON TBUSERNOTIFICATION (RECEIVERID, RECEIVERKIND, MODULE, STATUS) in standarddbsidx1;" +
                     "CREATE INDEX IX_TBUSERNOTIFICATION_2 ON TBUSERNOTIFICATION (EXPIRATIONDATE) in standarddbsidx1;")
                  .AddCommand("insert into TBUSER (" +
                     "NAME," +
                     "PASSWORD," +
                     "KIND," +
                     "ISADMIN," +
                     "CHANGEPWD)" +
                     "values (" +
                     "'admin'," +
                     "'dAam1wFIjHNSqJDiBOSqlA==', 0,1,1); " +
                     "INSERT INTO TBINSTANCE (" +
                     "NAME," +
                     "REMOTINGPORT," +
                     "REGISTERED," +
                     "SERVICENAME," +
                     "CONTROLID," +
                     "MONITORWS," +
                     "VERSIONDLL" +
                     ")" +
                     "VALUES (" +
                     "'Instância padrão'," +
                     "4198," +
                     "1," +
                     "'JalvaTeceFormsConnectorService'," +
                     "1," +
                     "0," +
                     "'1.0'" +
                     ")" +
                     "; " +
                     "INSERT INTO TBINSTANCE (" +
                     "NAME," +
                     "REMOTINGPORT," +
                     "REGISTERED," +
                     "SERVICENAME," +
                     "CONTROLID," +
                     "MONITORWS," +
                     "VERSIONDLL" +
                     ")" +
                     "VALUES (" +
                     "'Instância padrão'," +
                     "4199," +
                     "0," +
                     "'JalvaTeceFormsConnectorServices'," +
                     "1," +
                     "0," +
                     "'2.0'" +
                     ");")
                  .AddCommand("alter table TBAUTOMATE modify lock mode (ROW);" +
                     "alter table tbbodysubject modify lock mode (ROW);" +
                     "alter table tbclearablefields modify lock mode (ROW);" +
                     "alter table tbcoldconnection modify lock mode (ROW);" +
                     "alter table TBCOLDFILEGENERATORINSTANCE modify lock mode (ROW);" +
                     "alter table TBCOLDINSTANCE modify lock mode (ROW);" +
                     "alter table tbcoldpermission modify lock mode (ROW);" +
                     "alter table tbconnection modify lock mode (ROW);" +
                     "alter table TBCONSULTINSTANCE modify lock mode (ROW);" +
                     "alter table TBCONSULTEXECUTOR modify lock mode (ROW);" +
                     "alter table TBCONTINGENCYSERIES modify lock mode (ROW);" +
                     "alter table tbcteconnection modify lock mode (ROW);" +
                     "alter table tbdatabaseconnection modify lock mode (ROW);" +
                     "alter table tbdatabaseinputconnection modify lock mode (ROW);" +
                     "alter table TBDESTCONSULTATION modify lock mode (ROW);" +
                     "alter table tbdpsconnection modify lock mode (ROW);" +
                     "alter table tbdriver modify lock mode (ROW);" +
                     "alter table tbdynamicfield modify lock mode (ROW);" +
                     "alter table tbemailaccount modify lock mode (ROW);" +
                     "alter table tbemailpermission modify lock mode (ROW);" +
                     "alter table tbemailserver modify lock mode (ROW);" +
                     "alter table TBENTRYDOCUMENT modify lock mode (ROW);" +
                     "alter table TBENTRYEXECUTOR modify lock mode (ROW);" +
                     "alter table TBENTRYINSTANCE modify lock mode (ROW);" +
                     "alter table TBEVENT modify lock mode (ROW);" +
                     "alter table tbfileconnection modify lock mode (ROW);" +
                     "alter table tbform modify lock mode (ROW);" +
                     "alter table tbformconnection modify lock mode (ROW);" +
                     "alter table tbformulary modify lock mode (ROW);" +
                     "alter table tbformularysettings modify lock mode (ROW);" +
                     "alter table tbfpsconnection modify lock mode (ROW);" +
                     "alter table tbinputconnection modify lock mode (ROW);" +
                     "alter table tbintegration modify lock mode (ROW);" +
                     "alter table TBINVALIDENTRYDOCUMENT modify lock mode (ROW);" +
                     "alter table tblogdocmessage modify lock mode (ROW);" +
                     "alter table tblogdocument modify lock mode (ROW);" +
                     "alter table TBLOGDOCUMENTACTION modify lock mode (ROW);" +
                     "alter table tblogdocumentprinted modify lock mode (ROW);" +
                     "alter table tblogdocumentstatus modify lock mode (ROW);" +
                     "alter table tblogfilterdocument modify lock mode (ROW);" +
                     "alter table tblot modify lock mode (ROW);" +
                     "alter table TBLOTS modify lock mode (ROW);" +
                     "alter table tbmapper modify lock mode (ROW);" +
                     "alter table tbmonitorpermission modify lock mode (ROW);" +
                     "alter table tbnddjob modify lock mode (ROW);" +
                     "alter table tbnddlinkcomponent modify lock mode (ROW);" +
                     "alter table tbnfeconnection modify lock mode (ROW);" +
                     "alter table tbparameters modify lock mode (ROW);" +
                     "alter table tbprinter modify lock mode (ROW);" +
                     "alter table tbprocess modify lock mode (ROW);" +
                     "alter table tbprocessdata modify lock mode (ROW);" +
                     "alter table TBPROCESSLOTS modify lock mode (ROW);" +
                     "alter table TBRELATEDDOCUMENT modify lock mode (ROW);" +
                     "alter table TBSENDERCONSULT modify lock mode (ROW);" +
                     "alter table tbstatistics modify lock mode (ROW);" +
                     "alter table TBSTATISTICSCONSULT modify lock mode (ROW);" +
                     "alter table tbthreadjob modify lock mode (ROW);" +
                     "alter table tbuser modify lock mode (ROW);" +
                     "alter table tbusergroup modify lock mode (ROW);" +
                     "alter table tbwayconnection modify lock mode (ROW);" +
                     "alter table tbwaydocument modify lock mode (ROW);" +
                     "alter table TBRECOPI modify lock mode (ROW);" +
                     "alter table TBDFEMANIFESTATION modify lock mode (ROW);" +
                     "alter table TBSCHEDULEDTASKS modify lock mode (ROW);" +
                     "alter table TBLOGO modify lock mode (ROW);" +
                     "alter table TBENTERPRISE modify lock mode (ROW);" +
                     "alter table TBTECHNICALMANAGERS modify lock mode (ROW);" +
                     "alter table TBENTERPRISETECHNICALMANAGERS modify lock mode (ROW);" +
                     "alter table TBUSERNOTIFICATION modify lock mode (ROW);")
                  .AddCommand("update systables set locklevel = 'R' where tabname like '%_seq'; ")
                  .AddCommand("CREATE PROCEDURE ADDPROCESS ( " +
                     "P_PROCESSID INT8," +
                     "P_PROCESSDATAID INT8," +
                     "P_JOBID INT8," +
                     "P_LOGDOCID INT8," +
                     "P_PROCESSSTATUS INTEGER," +
                     "P_PRINTERID INT8," +
                     "P_STARTDATE DATETIME YEAR TO FRACTION(5)," +
                     "P_KIND INTEGER," +
                     "P_CONNECTIONID INT8," +
                     "P_REGISTRYPROCESSID INT8" +
                     ") set lock mode to wait;" +
                     "	INSERT into TBPROCESS (PROCESSID, PROCESSDATAID, JOBID, LOGDOCID, PROCESSSTATUS, PRINTERID, STARTDATE, KIND, CONNECTIONID, " +
                     "REGISTRYPROCESSID) " +
                     "VALUES (P_PROCESSID, P_PROCESSDATAID, P_JOBID, P_LOGDOCID, P_PROCESSSTATUS, P_PRINTERID, P_STARTDATE, P_KIND, " +
                     "P_CONNECTIONID, P_REGISTRYPROCESSID);" +
                     "end procedure; ")
                  .AddCommand("CREATE PROCEDURE ADDPROCESSDATA ( " +
                     "P_PROCESSDATAID INT8," +
                     "P_DOCUMENTLEGACY REFERENCES TEXT," +
                     "P_PROCESSFILENAME VARCHAR(255)," +
                     "P_EXTRADOC REFERENCES TEXT default null" +
                     ") set lock mode to wait;" +
                     "INSERT into TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, PROCESSFILENAME, EXTRADOC) " +
                     "VALUES ( P_PROCESSDATAID, P_DOCUMENTLEGACY, P_PROCESSFILENAME, P_EXTRADOC); " +
                     "end procedure; ")
                  .AddCommand("INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(11, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(12, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(13, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(14, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(15, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(16, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(17, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(21, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(22, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(23, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(24, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(25, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(26, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(27, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(28, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(29, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(31, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(32, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(33, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(35, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(41, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(42, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(43, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES" +
                     "(50, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(51, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(52, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0); " +
                     "INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) VALUES " +
                     "(53, 1, 12345678000195, 'Contato Tecnico', 'products@vendor.example', 550000000000, NULL, NULL, 0);")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Acre 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 12, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Alagoas 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE," +
                     "UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 27, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Amapá 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE," +
                     "UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 16, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Distrito Federal 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE," +
                     "UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 53, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Espírito Santo 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://app.sefaz.es.gov.br/ConsultaCadastroService/CadConsultaCadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 32, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Paraíba 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 25, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Piauí 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS," +
                     "CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 22, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Rio de Janeiro 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS," +
                     "CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 33, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Rio Grande do Norte 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 24, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Rio Grande do Sul 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.sefazrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 43, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Rondônia 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT,CABVERSIONRECEIPT,CABVERSIONREGRESS," +
                     "CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 11, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Roraima 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 14, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Pará 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','4.00', " +
                     "2, 15, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Santa Catarina 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT, " +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro2.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00','2.00', " +
                     "2, 42, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Sergipe 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 28, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Tocantins 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT," +
                     "CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'4.00','4.00','4.00','4.00','4.00','1.00', " +
                     "2, 17, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT," +
                     "NFEREGISTERCONSULT, " +
                     "CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, CABVERSIONEVENT," +
                     "CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://hom.nfe.sefaz.ms.gov.br/ws/NFeAutorizacao4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/NFeRetAutorizacao4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/NFeConsultaProtocolo4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/NFeInutilizacao4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/NFeStatusServico4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/NFeRecepcaoEvento4', " +
                     "'https://hom.nfe.sefaz.ms.gov.br/ws/CadConsultaCadastro4', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "2, 50, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Minas Gerais 4.00 Homolocação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, NFEREGISTERCONSULT," +
                     "NFECHECKOUT,NFECANCELCHECKOUT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, " +
                     "CABVERSIONNULLIFY, CABVERSIONSTATUS, CABVERSIONEVENT,CABVERSIONREGISTERCONSULT,CABCHECKOUT,CABCANCELCHECKOUT, AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeConsultaProtocolo4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/CadConsultaCadastro4', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/RegistrarSaida2', " +
                     "'https://hnfe.fazenda.mg.gov.br/nfe2/services/CancRegSaida2', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00','1.00','1.00', " +
                     "2, 31, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('Ambiente Nacional 4.00 Homologação');")
                  .AddCommand("INSERT INTO TBNFECONNECTION (ID,NFERECEIPT,NFEREGRESS,NFECANCELING,NFECONSULTATION,NFENULLIFY,NFESTATUS,NFEEVENT,NFEDFECONSULTATION, " +
                     "CABVERSIONEVENT,CABVERSIONDFECONSULTATION,AMBIENTTYPE,UF) " +
                     "SELECT MAX(ID), '','','','','','', " +
                     "'https://hom.nfe.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx', " +
                     "'https://hom.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx', " +
                     "'1.00','1.00',2,91 " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT," +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 11, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 12, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand(" INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefaz.am.gov.br/services2/services/NfeAutorizacao4 ', " +
                     "'https://nfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao4 ', " +
                     "'https://nfe.sefaz.am.gov.br/services2/services/NfeConsulta4', " +
                     "'https://nfe.sefaz.am.gov.br/services2/services/NfeInutilizacao4', " +
                     "'https://nfe.sefaz.am.gov.br/services2/services/NfeStatusServico4', " +
                     "'https://nfe.sefaz.am.gov.br/services2/services/RecepcaoEvento4', " +
                     "'', '4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 13, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand(" INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 14, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '4.00','4.00', " +
                     "1, 15, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand(" INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 16, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand(" INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 17, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://www.sefazvirtual.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx', " +
                     "'https://www.sefazvirtual.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx', " +
                     "'https://www.sefazvirtual.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx', " +
                     "'https://www.sefazvirtual.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx', " +
                     "'https://www.sefazvirtual.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx', " +
                     "'https://www.sefazvirtual.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx', " +
                     "'', '4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 21, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 22, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 24, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 25, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeAutorizacao4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRetAutorizacao4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeConsultaProtocolo4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeInutilizacao4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeStatusServico4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRecepcaoEvento4?wsdl', " +
                     "'https://nfe.sefaz.pe.gov.br/nfe-service/services/CadConsultaCadastro4', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 26, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 27, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 28, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefaz.ba.gov.br/webservices/NFeAutorizacao4/NFeAutorizacao4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/NFeInutilizacao4/NFeInutilizacao4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/NFeStatusServico4/NFeStatusServico4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx', " +
                     "'https://nfe.sefaz.ba.gov.br/webservices/CadConsultaCadastro4/CadConsultaCadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 29, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 32, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 33, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/nferetautorizacao4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/nfeconsultaprotocolo4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/nfeinutilizacao4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/nfestatusservico4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/nferecepcaoevento4.asmx', " +
                     "'https://nfe.fazenda.sp.gov.br/ws/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 35, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/NFeRetAutorizacao4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/NFeConsultaProtocolo4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/NFeInutilizacao4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/NFeStatusServico4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/NFeRecepcaoEvento4?wsdl', " +
                     "'https://nfe.sefa.pr.gov.br/nfe/CadConsultaCadastro4?wsdl', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 41, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 42, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.sefazrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 43, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefaz.ms.gov.br/ws/NFeAutorizacao4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/NFeRetAutorizacao4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/NFeConsultaProtocolo4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/NFeInutilizacao4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/NFeStatusServico4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/NFeRecepcaoEvento4', " +
                     "'https://nfe.sefaz.ms.gov.br/ws/CadConsultaCadastro4', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 50, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl', " +
                     "'https://nfe.sefaz.go.gov.br/nfe/services/CadConsultaCadastro4?wsdl', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 52, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS, " +
                     "CABVERSIONEVENT,CABVERSIONREGISTERCONSULT, " +
                     "AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx', " +
                     "'https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx', " +
                     "'https://cad.svrs.rs.gov.br/ws/cadconsultacadastro/cadconsultacadastro4.asmx', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00', " +
                     "1, 53, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;")
                  .AddCommand("INSERT INTO TBCONNECTION (NAME) VALUES ('SEFAZ Minas Gerais 4.00 Produção');")
                  .AddCommand("INSERT INTO TBNFECONNECTION(ID, NFERECEIPT, NFEREGRESS, NFECONSULTATION, NFENULLIFY, NFESTATUS, NFEEVENT, " +
                     "NFEREGISTERCONSULT,NFECHECKOUT,NFECANCELCHECKOUT, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, " +
                     "CABVERSIONSTATUS, CABVERSIONEVENT,CABVERSIONREGISTERCONSULT,CABCHECKOUT,CABCANCELCHECKOUT, AMBIENTTYPE, UF, CONFIGXML) " +
                     "SELECT MAX(ID), 'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeConsultaProtocolo4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4 ', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/CadConsultaCadastro4', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/RegistrarSaida2', " +
                     "'https://nfe.fazenda.mg.gov.br/nfe2/services/CancRegSaida2', " +
                     "'4.00', '4.00', '4.00', '4.00', '4.00', '1.00','2.00','1.00','1.00', " +
                     "1, 31, " +
                     "'<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' " +
                     "FROM TBCONNECTION;"));
         }
      }

      #endregion

   }
}
