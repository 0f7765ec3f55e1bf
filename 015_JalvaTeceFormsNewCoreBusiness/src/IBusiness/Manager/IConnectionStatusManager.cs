/*
 * Tracks online status per output connection, keyed by certificate name plus connection ID, and
 * can reload offline connections.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager
{
    /// <summary>
    /// Connection Status Manager, as SettingsOutputConnectionStatusManager (015) implements it.
    /// </summary>
    public interface IConnectionStatusManager
    {
        void SetCurrentConnectionStatus(String certName, long connectionID, int status);
        bool IsOnline(String certName, long connectionID);
        void ReLoadOfflineConnections();
    }
}
