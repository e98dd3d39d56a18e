/*
 * A COM-visible factory. It builds DVRProxy instances from a URI string and one or two users, and
 * returns new instances of the search session, the device finder and the three range-modification
 * helpers. When a second user is given, a UserCredentials4Eyes object holding that user's name and
 * password replaces the plain credentials. The first user's name and password are then set on that
 * same object.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    [ClassInterface(ClassInterfaceType.None)] 
    [ComVisible(true)]
    public class DVRProxyFactory : IDVRProxyFactory
    {
        /// <summary>
        /// user1 must be non-null and user2 may be null. ClientInfo and ClientHost are always set
        /// here, so the fallbacks in the DVRProxy constructor never apply. A malformed uri string
        /// makes the Uri constructor throw before any proxy is built.
        /// </summary>
        public IDVRProxy CreateDVRProxy(string uri, IUserCredentials user1, IUserCredentials user2)
        {
            // set user credentials
            UserCredentials userCredentials = new UserCredentials();
            // set 4-eyes user credentail and use it
            if (user2 != null)
            {
                UserCredentials4Eyes userCredentials4Eyes = new UserCredentials4Eyes();
                userCredentials4Eyes.Name2 = user2.UserName;
                userCredentials4Eyes.Password2 = user2.Password;
                userCredentials = userCredentials4Eyes;
            }

            // set user credentail 
            userCredentials.Name = user1.UserName;
            userCredentials.Password = user1.Password;
            userCredentials.ClientInfo = Process.GetCurrentProcess().ProcessName;
            userCredentials.ClientHost = Environment.MachineName;

            // create dvr proxy for specified uri
            return new DVRProxy(userCredentials, new Uri(uri));
        }

        public void Startup()
        {
            // Builds a proxy for the loopback net.tcp address with empty credentials and drops the
            // reference without disposing it.
            new DVRProxy(new UserCredentials(), new Uri("net.tcp://127.0.0.1"));
        }

        public void Shutdown()
        {
            // Forces a blocking collection of all generations, then waits until the finalizers
            // queued by that collection have run.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
        }

        public Interop.DVRProxyInterfaces.IDVRSearchSession CreateSearchSession()
        {
            return new UtilityLibrary.SearchSession();
        }

        public Interop.DVRProxyInterfaces.IUPnPDeviceFinder CreateDeviceFinder()
        {
            return new UPnPDeviceFinder();
        }

        public IDeleteRangeAsync CreateDeleteRangeAsync()
        {
            return new DeleteRangeAsync();
        }

        public IProtectRangeAsync CreateProtectRangeAsync()
        {
            return new ProtectRangeAsync();
        }

        public IAuthentifyRangeAsync CreateAuthentifyRangeAsync()
        {
            return new AuthentifyRangeAsync();
        }
    }
}
