namespace DCSCLIENTCOMPONENTLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the DCS client component: IDCSClient with the CallStatus event;
    /// "new DCSClient()" creates a DCSClientClass.
    /// </summary>
    [ComImport()]
    [Guid("A2990B88-2974-4D0F-9D8B-9F09CC9EE8FC")]
    [CoClass(typeof(DCSClientClass))]
    public interface DCSClient : IDCSClient, _IDCSClientEvents_Event
    {
    }

    /// <summary>
    /// Managed view of the component's outgoing _IDCSClientEvents interface; subscriptions go
    /// through _IDCSClientEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IDCSClientEvents), typeof(_IDCSClientEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IDCSClientEvents_Event
    {
        event _IDCSClientEvents_CallStatusEventHandler CallStatus;
    }

    internal sealed partial class _IDCSClientEvents_EventProvider
    {
        event _IDCSClientEvents_CallStatusEventHandler _IDCSClientEvents_Event.CallStatus
        {
            add { add_CallStatus(value); }
            remove { remove_CallStatus(value); }
        }

        ~_IDCSClientEvents_EventProvider()
        {
            Release();
        }

        /// <summary>
        /// Unadvises every sink still subscribed and releases the connection point.
        /// </summary>
        private void Release()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_IDCSClientEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    public partial class DCSClientClass
    {
        public virtual extern event _IDCSClientEvents_CallStatusEventHandler CallStatus;
    }
}
