/*
 * Pages and sorts an in-memory list of monitor rows. The constructor fixes the page count from the
 * list size and the page size. GetPage, Next, Prev, First and Last move the shared current-page
 * index and return that page's slice through PageList. Sort stores the requested keys and sorts
 * the list in place; the comparers read those keys in order, so the first key that tells two rows
 * apart decides, and Desc flips its sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.EntryDocuments;

namespace JalvaTec.Services.Business.LogDocument {
  public class LogDocumentStatusCache<T> where T : LogDocumentMonitor {

    #region Attributes

    private List<T> _documents;
    private int _rows;
    /// <summary>
    /// -1 means no page has been shown yet, so Next first moves to page 0 and HasPrev is false.
    /// </summary>
    private int _actualPage = -1;
    private int _totalPages = 0;

    private LogDocumentStatusCacheSort[] _sortOrder;

    #endregion

    #region Properties

    public List<T> Documents {
      get { return _documents; }
      set { _documents = value; }
    }

    public int Rows {
      get { return _rows; }
      set { _rows = value; }
    }

    public int ActualPage {
      get { return _actualPage; }
      set { _actualPage = value; }
    }

    public int TotalPages {
      get { return _totalPages; }
      set { _totalPages = value; }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Rows must be positive, because zero makes the division throw. TotalPages is computed only
    /// here, so replacing Documents or Rows later leaves it stale unless it is set again.
    /// </summary>
    public LogDocumentStatusCache(List<T> docs, int rows) {
      _documents = docs;
      _rows = rows;
      long remainder;
      // Rounds up: 25 documents with 10 rows give quotient 2 and remainder 5, so there are 3
      // pages. An empty list gives 0 pages.
      _totalPages = (int)Math.DivRem(_documents.Count, _rows, out remainder);
      if (remainder > 0) _totalPages++;
    }

    #endregion

    #region Methods

    public List<T> GetPage(int page) {
      // An out-of-range page returns null and leaves the current page unchanged.
      if (page < 0 || page >= _totalPages) return null;
      _actualPage = page;
      return PageList();
    }

    /// <summary>
    /// The last page is shortened. For page 2 of 25 documents with 10 rows, index is 20 and only 5
    /// remain, so 5 rows are returned. GetRange returns a new list holding those elements.
    /// </summary>
    private List<T> PageList() {
      int index = _actualPage * _rows;
      int count = _rows;
      int listRemaining = _documents.Count - index;
      if (count > listRemaining) count = listRemaining;
      return _documents.GetRange(index, count);
    }

    #endregion

    #region Method Get

    /// <summary>
    /// Advances only if another page exists; otherwise it returns null without moving.
    /// </summary>
    public List<T> Next {
      get {
        if (_actualPage + 1 < _totalPages) {
          _actualPage++;
          return PageList();
        }
        return null;
      }
    }

    /// <summary>
    /// From page 0 or the initial -1, this returns null.
    /// </summary>
    public List<T> Prev {
      get {
        if (_actualPage - 1 >= 0) {
          _actualPage--;
          return PageList();
        }
        return null;
      }
    }

    /// <summary>
    /// On an empty list the page is clamped to 0, and PageList returns an empty list.
    /// </summary>
    public List<T> Last {
      get {
        _actualPage = Math.Max(_totalPages - 1, 0);
        return PageList();
      }
    }

    public List<T> First {
      get {
        _actualPage = 0;
        return PageList();
      }
    }

    public Boolean HasNext {
      get {
        return (_actualPage + 1 < _totalPages);
      }
    }

    public Boolean HasPrev {
      get {
        return (_actualPage - 1 >= 0);
      }
    }

    #endregion

    #region Methods Sort

    /// <summary>
    /// Sorts the whole list in place and keeps the current page index, so the next page read
    /// returns the re-sorted slice. List.Sort is unstable, so rows equal on every key may swap
    /// places.
    /// </summary>
    public void Sort(LogDocumentStatusCacheSort[] sortOrder) {
      _sortOrder = sortOrder;
      _documents.Sort(CompareDocuments);
    }

    /// <summary>
    /// An unknown key gives 0, which moves on to the next key. If every key ties, the rows compare
    /// equal.
    /// </summary>
    private int CompareLogDocumentMonitorVO(LogDocumentMonitorVO source, LogDocumentMonitorVO dest) {
      foreach (LogDocumentStatusCacheSort entry in _sortOrder) {
        int result = 0;
        switch (entry.CacheKind) {
          case LogDocumentStatusCacheEnum.DocumentId: result = (int)(source.DocumentId - dest.DocumentId); break;
          case LogDocumentStatusCacheEnum.Job: result = (int)(source.JobId - dest.JobId); break;
          case LogDocumentStatusCacheEnum.Kind: result = CompareKind(source, dest); break;
          case LogDocumentStatusCacheEnum.ShowDate: result = source.ShowDate.CompareTo(dest.ShowDate); break;
          case LogDocumentStatusCacheEnum.DocumentNumber: result = source.DocNumber.CompareTo(dest.DocNumber); break;
          case LogDocumentStatusCacheEnum.DocumentSeries: {
            // A null series sorts before any non-null series in ascending order.
            if (source.DocSeries == null && dest.DocSeries == null) result = 0;
            else if (source.DocSeries == null && dest.DocSeries != null) result = -1;
            else if (source.DocSeries != null && dest.DocSeries == null) result = 1;
            else result = source.DocSeries.CompareTo(dest.DocSeries);
            break;
          };
          default: result = 0; break;
        }
        if (result != 0) {
          // Only the deciding key's order is applied.
          if (entry.Order == OrderEnum.Desc) result *= -1;
          return result;
        }
      }
      return 0;
    }

    private int CompareLogDocumentMonitorEntryVO(LogDocumentMonitorEntryVO entrySource, LogDocumentMonitorEntryVO entryDest) {
      foreach (LogDocumentStatusCacheSort entry in _sortOrder) {
        int result = 0;
        switch (entry.CacheKind) {
          case LogDocumentStatusCacheEnum.EntryCNPJ: result = entrySource.CNPJ.CompareTo(entryDest.CNPJ); break;
          case LogDocumentStatusCacheEnum.EntryCorporateName: result = entrySource.CorporateName.CompareTo(entryDest.CorporateName); break;
          case LogDocumentStatusCacheEnum.EntryKind: result = CompareEntryKind(entrySource, entryDest); break;
          case LogDocumentStatusCacheEnum.EntryEmissionDate: result = entrySource.EmissionDate.CompareTo(entryDest.EmissionDate); break;
          case LogDocumentStatusCacheEnum.EntryDocumentNumber: result = entrySource.DocNumber.CompareTo(entryDest.DocNumber); break;
          case LogDocumentStatusCacheEnum.EntryDocumentSeries: {
            if (entrySource.DocSeries == null && entryDest.DocSeries == null) result = 0;
            else if (entrySource.DocSeries == null && entryDest.DocSeries != null) result = -1;
            else if (entrySource.DocSeries != null && entryDest.DocSeries == null) result = 1;
            else result = entrySource.DocSeries.CompareTo(entryDest.DocSeries);
            break;
          };
          default: result = 0; break;
        }
        if (result != 0) {
          if (entry.Order == OrderEnum.Desc) result *= -1;
          return result;
        }
      }
      return 0;
    }

    /// <summary>
    /// The comparer is chosen from the runtime type of source, and dest is cast to the same type.
    /// Any other T compares as equal, so sorting leaves no defined order.
    /// </summary>
    private int CompareDocuments(T source, T dest) {
      if (source is LogDocumentMonitorVO) {
        LogDocumentMonitor sourceLog = (LogDocumentMonitor)source;
        LogDocumentMonitor destLog = (LogDocumentMonitor)dest;
        if (sourceLog is LogDocumentMonitorVO) return CompareLogDocumentMonitorVO((LogDocumentMonitorVO)sourceLog, (LogDocumentMonitorVO)destLog);
        else if (sourceLog is LogDocumentMonitorEntryVO) return CompareLogDocumentMonitorEntryVO((LogDocumentMonitorEntryVO)(object)sourceLog, (LogDocumentMonitorEntryVO)(object)destLog);
      }
      return 0;
    }

    /// <summary>
    /// Ranks kinds as Rejected, then Forbidden, then Contingency, then Authorized, then all others
    /// as equal. For example, Rejected against Authorized gives -1, so rejected rows come first in
    /// ascending order.
    /// </summary>
    private int CompareKind(LogDocumentMonitorVO source, LogDocumentMonitorVO dest) {
      if (source.GetStatusKind() == LogDocumentStatusEnum.Rejected) return (dest.GetStatusKind() == LogDocumentStatusEnum.Rejected) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.Rejected) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.Forbidden) return (dest.GetStatusKind() == LogDocumentStatusEnum.Forbidden) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.Forbidden) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.Contingency) return (dest.GetStatusKind() == LogDocumentStatusEnum.Contingency) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.Contingency) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.Authorized) return (dest.GetStatusKind() == LogDocumentStatusEnum.Authorized) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.Authorized) return 1;

      return 0;
    }

    /// <summary>
    /// Ranks entry kinds as EntryFailed, then EntryWaitingConfirmation, then
    /// EntryWaitingAuthorization, then Authorized; every other kind ties.
    /// </summary>
    private int CompareEntryKind(LogDocumentMonitorEntryVO source, LogDocumentMonitorEntryVO dest) {
      if (source.GetStatusKind() == LogDocumentStatusEnum.EntryFailed) return (dest.GetStatusKind() == LogDocumentStatusEnum.EntryFailed) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.EntryFailed) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingConfirmation) return (dest.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingConfirmation) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingConfirmation) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingAuthorization) return (dest.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingAuthorization) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingAuthorization) return 1;
      else if (source.GetStatusKind() == LogDocumentStatusEnum.Authorized) return (dest.GetStatusKind() == LogDocumentStatusEnum.Authorized) ? 0 : -1;
      else if (dest.GetStatusKind() == LogDocumentStatusEnum.Authorized) return 1;

      return 0;
    }

    #endregion
  }

  public class LogDocumentStatusCacheSort {
    public LogDocumentStatusCacheEnum CacheKind;
    /// <summary>
    /// Sorts ascending unless Desc is set.
    /// </summary>
    public OrderEnum Order = OrderEnum.Asc;
  }
}
