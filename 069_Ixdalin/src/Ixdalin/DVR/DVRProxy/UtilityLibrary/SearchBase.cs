/*
 * Abstract base for archive searches. It copies the filters from a SearchSession at construction,
 * leaves Start to subclasses, and offers helpers that pick matching video input tracks and read
 * the DVR host. Progress is capped at 100 and reported to the session on each change, and reaching
 * 100 detaches the session so no further events fire. Stop disposes (subclass cleanup, worker
 * thread shutdown, proxy dropped) and then forces Progress to 100.
 */
using System;
using Ixdalin.VideoSDK.MediaDatabase;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using System.Collections.Generic;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using System.Runtime.InteropServices; 

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    abstract class SearchBase : IDisposable
    {
        #region Data Members
        protected List<EventTypeEnum> eventFilter;
        protected List<int> trackFilter;
        protected string stringFilter;
        protected DateTime startTimestamp;
        protected DateTime endTimestamp;
        protected SearchTypeEnum searchType;
        /// <summary>
        /// Created by subclasses; Dispose shuts it down and hands it to DisposableMgr when it is
        /// non-null.
        /// </summary>
        protected WorkerThreadEx thread; 
        protected SearchSession searchSession;
        protected IDVRProxy dvrProxy;
        /// <summary>
        /// Example: setting 150 stores 100, fires one progress event and clears searchSession;
        /// setting 100 again fires nothing because the value is unchanged.
        /// </summary>
        private int progress;

        #endregion Data Members

        #region Constructor

        internal SearchBase(SearchSession searchSession)
        {
            this.searchSession = searchSession;
            eventFilter = searchSession.EventFilter;
            trackFilter = searchSession.TrackFilter;
            stringFilter = searchSession.StringFilter;
            startTimestamp = searchSession.StartTimeFilter;
            endTimestamp = searchSession.EndTimeFilter;
            dvrProxy = searchSession.DVRProxy;

            searchType = (SearchTypeEnum)searchSession.Type;
        }

        #endregion Constructor

        public int Progress 
        {
            get
            {
                return progress;
            }
            protected set
            {
                int val = Math.Min(100, value);
                if (progress != val)
                {
                    progress = val;
                    SearchSession sSession = searchSession;
                    if (sSession != null)
                    {
                        sSession.FireProgressEvent(progress);
                    }
                    if (progress == 100)
                    {
                        searchSession = null;
                    }
                }
            }
        }

        #region ISearchBase Members

        public abstract void Start();

        /// <summary>
        /// Returns an empty list after Dispose, because dvrProxy is then null. Track numbers follow
        /// SubDevices order and count every qualifying video input before the track and name
        /// filters. For example, with three qualifying inputs and trackFilter {2}, only the second
        /// is returned, with trackId 2.
        /// </summary>
        protected List<VideoInput> GetVideoInputs()
        {
            List<VideoInput> result = new List<VideoInput>();
            IDVRProxy proxy = dvrProxy;
            if (proxy != null)
            {
                int trackId =0;
                foreach (ISubDevice subDevice in proxy.SubDevices)
                {
                    if (CheckSubDevice(subDevice, ref trackId))
                    {
                        result.Add(new VideoInput(subDevice, trackId));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The order matters: trackId is incremented only after the type, description and
        /// archive-service checks pass, but before the filters, so a camera keeps its number
        /// whatever the filters are.
        /// </summary>
        private bool CheckSubDevice(ISubDevice subDevice, ref int trackId)
        {
            if (subDevice.DeviceType != SubDeviceType.SubDeviceType_VideoInput)
            {
                return false;
            }
            if (subDevice.Description != "CameraType_Vicam" && subDevice.Description != "CameraType_VCS" && subDevice.Description != "CameraType_VSDKPLUGIN")
            {
                return false;
            }
            // The service id to test is the Guid declared on the IArchive interface; a sub-device
            // with no factory or without that service is rejected.
            GuidAttribute guidAttribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(IArchive), typeof(GuidAttribute));
            Guid serviceId = new Guid(guidAttribute.Value);
            IServiceFactory factory = subDevice.Factory;
            if (factory == null || !factory.IsServiceSupported(serviceId))
            {
                return false;
            }
            ++trackId;
            if (trackFilter.Count > 0 && !trackFilter.Contains(trackId))
            {
                return false;
            }
            // The name match is a case-insensitive substring test done through ToUpper; a null or
            // empty filter accepts every name.
            if (!string.IsNullOrEmpty(stringFilter) && !subDevice.Name.ToUpper().Contains(stringFilter.ToUpper()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the host part of the connection Uri, or an empty string once the proxy has been
        /// dropped by Dispose.
        /// </summary>
        protected string GetIpAdress()
        {
            string ipAdress = "";
            IDVRProxy proxy = dvrProxy;
            if (proxy != null)
            {
                Uri uri = new Uri(proxy.Connection.Uri);
                ipAdress = uri.Host;
            }
            return ipAdress;
        }

        public virtual void Stop()
        {
            Dispose();
            Progress = 100;
        }

        #endregion ISearchBase Members

        #region IDisposable Members

        protected object syncObject = new object();

        /// <summary>
        /// Runs under syncObject; OnDispose lets subclasses release their resources before the
        /// worker thread is shut down and dvrProxy is cleared.
        /// </summary>
        public void Dispose()
        {
            lock (syncObject)
            {
                OnDispose();
                if (thread != null)
                {
                    thread.Shutdown();
                    DisposableMgr.Instance.Add(thread);
                }
                dvrProxy = null;
            }
        }

        protected virtual void OnDispose()
        {
        }

        #endregion

    }
}
