/*
 * Holds the result of one operation: a status, per-field details, a document key and an insert
 * query, all freely settable through properties.
 */
using System;

namespace JalvaTec.eForms.ColdWebService
{
	 public class OperationSummary
	 {
		  /// <summary>
		  /// Defaults to Success, the enum's zero value, until it is set.
		  /// </summary>
		  private OperationStatusEnum _status;
		  private FieldSummary[] _detailList;
		  private string _documentKey = "";
		  private string _insertQuery = "";

		  /// <summary>
		  /// Preallocates detailListSize null slots; a negative size throws.
		  /// </summary>
		  public OperationSummary(int detailListSize)
		  {
			   _detailList = new FieldSummary[detailListSize];
		  }

		  public OperationSummary()
		  {
		       
		  }

		  /// <summary>
		  /// Leaves DetailList null and DocumentKey empty.
		  /// </summary>
		  public OperationSummary(OperationStatusEnum status, string insertQuery)
		  {
			 _insertQuery = insertQuery;
			 _status = status;
		  }

		  public OperationStatusEnum Status
		  {
			   get { return _status; }
			   set { _status = value; }
		  }

		  public FieldSummary[] DetailList
		  {
			   get { return _detailList; }
			   set { _detailList = value; }
		  }

		  public String DocumentKey
		  {
			  get { return _documentKey; }
			  set { _documentKey = value; }
		  }

		  public String InsertQuery
		  {
			  get { return _insertQuery; }
			  set { _insertQuery = value; }
		  }

	 }
}
