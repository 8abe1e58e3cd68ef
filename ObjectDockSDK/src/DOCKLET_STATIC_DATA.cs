using System;

namespace ObjectDockSDK
{
    /// <summary>
    /// What the dock hands to OnCreate: the handle of the docklet's window, through which every dock
    /// function reaches this docklet.
    /// </summary>
    public struct DOCKLET_STATIC_DATA
    {
        public IntPtr hwndDocklet;
    }
}
