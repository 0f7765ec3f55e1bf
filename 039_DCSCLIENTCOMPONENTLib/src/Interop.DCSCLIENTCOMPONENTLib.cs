/*
 * Declares the .NET side of a COM client component: DCSClientClass opens a channel to a remote
 * address, sends and receives files, and calls named services, and each of these returns a
 * DCSClientRET code. The event side turns the server's CallStatus callbacks into .NET delegate
 * calls. Constructing _IDCSClientEvents_EventProvider over the COM object stores its
 * connection-point container. The first add_CallStatus then finds the connection point, creates
 * one _IDCSClientEvents_SinkHelper per handler, and registers it with Advise. The server calls
 * CallStatus on each sink through IDispatch, and the sink forwards to its delegate. The sink list
 * and the connection point are shared state, changed only while holding a monitor lock on the
 * provider.
 */
#pragma warning disable CS1591

namespace DCSCLIENTCOMPONENTLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// One instance exists per registered handler. With ClassInterface None, COM sees the object
    /// only through _IDCSClientEvents, which is the interface the connection point calls. FHidden
    /// keeps the type out of type-library browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDCSClientEvents_SinkHelper : _IDCSClientEvents
    {
        
        /// <summary>
        /// Stays null between Advise and the assignment in add_CallStatus. CallStatus checks for
        /// null so that a callback arriving in that gap is dropped rather than throwing
        /// NullReferenceException.
        /// </summary>
        public _IDCSClientEvents_CallStatusEventHandler m_CallStatusDelegate;
        
        /// <summary>
        /// Holds the cookie that IConnectionPoint.Advise returned for this sink. remove_CallStatus
        /// passes it to Unadvise, so it has to stay unchanged while the sink is registered.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The server calls this through IDispatch with DISPID 1. The four arguments are passed to
        /// the stored delegate unchanged, so percentageComplete and errorMessage reach the handler
        /// exactly as the server sent them.
        /// </summary>
        public void CallStatus(int callId, DCSClientRET result, string errorMessage, int percentageComplete)
        {
            // Guards the window before the delegate is assigned. Without it, an early event would
            // raise NullReferenceException inside a COM callback.
            if ((this.m_CallStatusDelegate != null))
            {
                this.m_CallStatusDelegate(callId, result, errorMessage, percentageComplete);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly creates sinks, and add_CallStatus is the place
        /// that does. Both fields are set explicitly, even though they would start at these
        /// defaults anyway.
        /// </summary>
        internal _IDCSClientEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_CallStatusDelegate = null;
        }
    }
    
    internal sealed partial class _IDCSClientEvents_EventProvider : _IDCSClientEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// The COM object cast to IConnectionPointContainer. It is set once by the constructor and
        /// is read only by Init to locate the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Lists the sinks in the order they were added. Removal scans from index 0, so the
        /// earliest sink holding an equal delegate is the one unadvised. It is null until the first
        /// add and again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Serves as the "initialized" flag. When it is null, the next add_CallStatus runs Init
        /// before advising.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the interface identified by the 16-byte table, then
        /// starts an empty sink list. It runs only when m_ConnectionPoint is null, so a new list
        /// never discards live sinks.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            // Guid(byte[]) needs exactly 16 bytes and throws ArgumentException otherwise, so the
            // table's length is fixed.
            System.Guid g = new System.Guid(new System.Byte[] {
                        152,
                        31,
                        185,
                        176,
                        183,
                        55,
                        166,
                        66,
                        181,
                        157,
                        66,
                        146,
                        243,
                        220,
                        155,
                        172});
            // The ComTypes signature turns a failing HRESULT into an exception. In that case the
            // next two lines don't run, m_ConnectionPoint stays null, and the next add_CallStatus
            // calls Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pConnectionPoint));
            // Replaces any earlier list. After the last handler is removed the list is null, so
            // this runs again when a handler is next added.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Registers h by advising a new sink on the connection point. Adding the same delegate
        /// twice creates two sinks with two cookies, so h then runs twice per event and needs two
        /// removes.
        /// </summary>
        public void add_CallStatus(_IDCSClientEvents_CallStatusEventHandler h)
        {
            // Locks on the provider itself, so add and remove on the same instance run one at a
            // time. Any other code locking this object would contend with them.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy setup: the connection point is found on the first add, not in the
                // constructor. It is found again after the last remove has released it.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IDCSClientEvents_SinkHelper sinkHelper = new _IDCSClientEvents_SinkHelper();
                int _cookie = 0;
                // If Advise throws, the sink is never stored, the delegate isn't attached, and the
                // finally block still releases the lock.
                this.m_ConnectionPoint.Advise(sinkHelper, out _cookie);
                sinkHelper.m_dwCookie = _cookie;
                // Set after Advise, which is why CallStatus has to tolerate a null delegate.
                sinkHelper.m_CallStatusDelegate = h;
                // The sink is kept in the list so its cookie can be found again at removal.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds the first sink whose delegate equals h and unadvises it. Trace with handlers A
        /// then B: removing B scans index 0 (A, no match), then index 1 (match), unadvises B's
        /// cookie, and breaks. Removing A next finds len 1, unadvises A, releases the connection
        /// point, and nulls both fields. Removing a handler that was never added changes nothing.
        /// </summary>
        public void remove_CallStatus(_IDCSClientEvents_CallStatusEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null means no add has happened since the provider was created, or the last
                // handler was already removed. Either way there is nothing to unadvise.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // len is captured once. This is correct only because the loop either breaks
                    // right after RemoveAt or, when len is 1, ends because i becomes 1.
                    int len = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < len))
                    {
                        for (
                        ; (i < len); 
                        i = (i + 1))
                        {
                            _IDCSClientEvents_SinkHelper sinkHelper = ((_IDCSClientEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Delegate equality compares target and method, so a new delegate
                            // built from the same instance method matches the one that was added.
                            if (((sinkHelper.m_CallStatusDelegate != null) 
                                        && (sinkHelper.m_CallStatusDelegate.Equals(h) == true)))
                            {
                                // The sink leaves the list before Unadvise. If Unadvise throws,
                                // the sink is no longer tracked, but the lock is still released by
                                // the finally block.
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // len is the count before removal, so len > 1 means other sinks
                                // remain and the connection point has to stay alive. With len 1
                                // the last sink is gone.
                                if ((len > 1))
                                {
                                    break;
                                }
                                else
                                {
                                    // Drops the runtime's reference to the connection point. The
                                    // next add_CallStatus then calls Init and finds it again
                                    // through the container.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Setting the list to null as well means a later remove exits
                                    // at the null check, and a later add creates a fresh list
                                    // inside Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The cast runs a COM QueryInterface for IConnectionPointContainer and throws
        /// InvalidCastException if the object doesn't support it. No connection point is looked up
        /// here; that waits for the first add.
        /// </summary>
        public _IDCSClientEvents_EventProvider(object container)
        {
            {
                this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
            }
        }
        
        /// <summary>
        /// Calls Release and then suppresses finalization, so a finalizer does not run the cleanup
        /// a second time.
        /// </summary>
        public void Dispose()
        {
            this.Release();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Selects between asynchronous (0) and synchronous (1) calls. SendFile and ReceiveFile take it
    /// as their first argument.
    /// </summary>
    public enum DCSCallMode
    {
        
        DCSCallAsync = 0,
        
        DCSCallSync = 1,
    }
    
    /// <summary>
    /// Every DCSClientClass method except GetNextCallId returns one of these values. Only DCS_OK,
    /// which is 0, means success, so a check such as result != DCSClientRET.DCS_OK catches all 13
    /// failure codes.
    /// </summary>
    public enum DCSClientRET
    {
        
        DCS_OK = 0,
        
        INTERNAL_ERROR = 1,
        
        CALL_IN_PROGRESS = 2,
        
        CHANNEL_NOT_FOUND = 3,
        
        CHANNEL_INITIALIZATION_ERROR = 4,
        
        CHANNEL_ERROR = 5,
        
        SERVER_NOT_FOUND = 6,
        
        FILE_NOT_FOUND = 7,
        
        FILEBOX_NOT_FOUND = 8,
        
        DISK_FULL = 9,
        
        FILE_EXIST = 10,
        
        SERVICE_NOT_FOUND = 11,
        
        PARAMETER_NOT_FOUND = 12,
        
        INVALID_PARAMETER = 13,
    }
    
    /// <summary>
    /// The values are 0, 1 and 2. The enum has no [Flags] attribute, so a combined value of 3
    /// prints as "3" from ToString rather than as the two names.
    /// </summary>
    public enum DCSFileFlags
    {
        
        FLAG_NONE = 0,
        
        FLAG_REPLACE_EXISTING = 1,
        
        FLAG_DELETE_AFTER_TRANSFER = 2,
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("DCSCLIENTCOMPONENTLib._IDCSClientEvents\0\0")]
    [Guid("EDBA35DA-371D-45B0-837A-8793245EBC53")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class DCSClientClass : IDCSClient, DCSClient, _IDCSClientEvents_Event
    {
        
        /// <summary>
        /// Declared extern with InternalCall, so the runtime forwards the call to the COM object.
        /// The Channel and parameters arguments default to the empty string when a C# caller omits
        /// them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern DCSClientRET Channel([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Channel = "", [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string parameters = "");
        
        /// <summary>
        /// callId is passed by reference, and errorMessage is an in/out BSTR. remoteFileName,
        /// fileFlags and compression have declared defaults ("", FLAG_NONE, ""), so a call needs
        /// only mode, callId, localFilePath and fileBox.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern DCSClientRET SendFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSCallMode")] DCSCallMode mode, [System.Runtime.InteropServices.InAttribute()] ref int callId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localFilePath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileBox, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string remoteFileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSFileFlags")] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(DCSFileFlags.FLAG_NONE)] DCSFileFlags fileFlags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string compression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage);
        
        /// <summary>
        /// Returns an int straight from the COM object, with no DCSClientRET status. A failing
        /// HRESULT therefore surfaces as an exception instead of a return code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetNextCallId();
        
        /// <summary>
        /// Takes the service name plus thirteen in/out VARIANT slots: functionReturn and p1 through
        /// p12. Each slot is marshalled as a VARIANT (UnmanagedType.Struct), so any value the
        /// server writes comes back through the same ref argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern DCSClientRET CallService([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string service, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object functionReturn, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p3, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p4, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p5, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p6, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p7, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p8, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p9, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p10, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p11, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p12);
        
        /// <summary>
        /// Unlike SendFile, remoteFileName has no default here, so it must always be supplied.
        /// fileFlags and compression still default to FLAG_NONE and "".
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern DCSClientRET ReceiveFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSCallMode")] DCSCallMode mode, [System.Runtime.InteropServices.InAttribute()] ref int callId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localFilePath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileBox, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteFileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSFileFlags")] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(DCSFileFlags.FLAG_NONE)] DCSFileFlags fileFlags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string compression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage);
    }
    
    /// <summary>
    /// Has no InterfaceType attribute, so it is treated as dual. Calls through it use the vtable,
    /// while FDispatchable records that it can also be reached through IDispatch. Its DISPIDs match
    /// those on DCSClientClass one for one.
    /// </summary>
    [ComImport()]
    [Guid("A2990B88-2974-4D0F-9D8B-9F09CC9EE8FC")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDCSClient
    {
        
        /// <summary>
        /// Mirrors DCSClientClass.Channel with the same DISPID (1) and the same empty-string
        /// defaults. MethodCodeType.Runtime marks the body as supplied by the runtime.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        DCSClientRET Channel([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Channel = "", [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string parameters = "");
        
        /// <summary>
        /// The same contract as DCSClientClass.SendFile. Keeping the parameter order and attributes
        /// identical matters, because the dual interface binds by vtable slot order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        DCSClientRET SendFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSCallMode")] DCSCallMode mode, [System.Runtime.InteropServices.InAttribute()] ref int callId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localFilePath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileBox, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string remoteFileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSFileFlags")] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(DCSFileFlags.FLAG_NONE)] DCSFileFlags fileFlags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string compression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage);
        
        /// <summary>
        /// The only member whose return value is not a DCSClientRET.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int GetNextCallId();
        
        /// <summary>
        /// Thirteen VARIANT in/out slots, the same as on the class. Changing their count or order
        /// would break the vtable layout that the COM object expects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        DCSClientRET CallService([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string service, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object functionReturn, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p3, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p4, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p5, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p6, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p7, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p8, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p9, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p10, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p11, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] ref object p12);
        
        /// <summary>
        /// remoteFileName is required here as on the class, and errorMessage is in/out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        DCSClientRET ReceiveFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSCallMode")] DCSCallMode mode, [System.Runtime.InteropServices.InAttribute()] ref int callId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localFilePath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileBox, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteFileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSFileFlags")] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(DCSFileFlags.FLAG_NONE)] DCSFileFlags fileFlags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue("")] string compression, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.Optional()] ref string errorMessage);
    }
    
    /// <summary>
    /// InterfaceIsIDispatch means the server raises events through IDispatch::Invoke rather than
    /// through a vtable. _IDCSClientEvents_SinkHelper implements it so that the runtime can expose
    /// the sink as an IDispatch to Advise.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("B0B91F98-37B7-42A6-B59D-4292F3DC9BAC")]
    public interface _IDCSClientEvents
    {
        
        /// <summary>
        /// DISPID 1 is the value the server's Invoke uses to select this method. The sink's
        /// CallStatus is the implementation that receives it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CallStatus([System.Runtime.InteropServices.InAttribute()] int callId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")] DCSClientRET result, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string errorMessage, [System.Runtime.InteropServices.InAttribute()] int percentageComplete);
    }
    
    /// <summary>
    /// Has the same four parameters as _IDCSClientEvents.CallStatus, so the sink can pass its
    /// arguments straight through. ComVisible(false) keeps the delegate type out of COM
    /// registration.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDCSClientEvents_CallStatusEventHandler([System.Runtime.InteropServices.In()] int callId, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("DCSCLIENTCOMPONENTLib.DCSClientRET")] DCSClientRET result, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string errorMessage, [System.Runtime.InteropServices.In()] int percentageComplete);
    
    /// <summary>
    /// Has the same member names and values as DCSFileFlags (0, 1, 2), so a cast through int keeps
    /// the meaning. For example, (DCSFileFlags)(int)FLAG_REPLACE_EXISTING gives
    /// DCSFileFlags.FLAG_REPLACE_EXISTING.
    /// </summary>
    public enum __MIDL___MIDL_itf_DCSClientComponent_0000_0001
    {
        
        FLAG_NONE = 0,
        
        FLAG_REPLACE_EXISTING = 1,
        
        FLAG_DELETE_AFTER_TRANSFER = 2,
    }
    
    /// <summary>
    /// Matches DCSCallMode member for member, with DCSCallAsync as 0 and DCSCallSync as 1.
    /// </summary>
    public enum __MIDL___MIDL_itf_DCSClientComponent_0000_0002
    {
        
        DCSCallAsync = 0,
        
        DCSCallSync = 1,
    }
    
    /// <summary>
    /// Matches DCSClientRET value for value. For example, DISK_FULL is 9 in both, so casting
    /// between them through int keeps the meaning of each code.
    /// </summary>
    public enum __MIDL___MIDL_itf_DCSClientComponent_0000_0003
    {
        
        DCS_OK = 0,
        
        INTERNAL_ERROR = 1,
        
        CALL_IN_PROGRESS = 2,
        
        CHANNEL_NOT_FOUND = 3,
        
        CHANNEL_INITIALIZATION_ERROR = 4,
        
        CHANNEL_ERROR = 5,
        
        SERVER_NOT_FOUND = 6,
        
        FILE_NOT_FOUND = 7,
        
        FILEBOX_NOT_FOUND = 8,
        
        DISK_FULL = 9,
        
        FILE_EXIST = 10,
        
        SERVICE_NOT_FOUND = 11,
        
        PARAMETER_NOT_FOUND = 12,
        
        INVALID_PARAMETER = 13,
    }
}
#pragma warning restore CS1591
