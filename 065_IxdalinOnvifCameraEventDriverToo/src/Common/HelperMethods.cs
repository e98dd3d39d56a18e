/*
 * Static helpers for the WPF tool. They run actions on the dispatcher thread, read enum
 * Description attributes, list the editable LANLEZO event ids for a device type and all ONVIF data
 * types, and trim items from the front of a list. The two UI-thread runners share one rule: run
 * inline when already on the UI thread or under unit tests, and otherwise hand the action to the
 * application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;

using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    public static class HelperMethods
    {
        public static void RunOnUIThreadAsync(Action action, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            if (action == null)
            {
                return;
            }

            // Under unit tests the action runs synchronously on the caller's thread, and
            // Application.Current is never touched.
            if (!App.IsUnitTesting)
            {
                // On the UI thread the action runs at once, so even this Async variant can finish
                // before it returns.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action.Invoke();
                }
                else
                {
                    // BeginInvoke queues the action and returns at once. An exception raised by
                    // the action surfaces on the dispatcher, not to this caller.
                    Application.Current.Dispatcher.BeginInvoke(action, dispatcherPriority);
                }
            }
            else
            {
                action.Invoke();
            }
        }

        public static void RunOnUIThread(Action action, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            if (action == null)
            {
                return;
            }

            if (!App.IsUnitTesting)
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action.Invoke();
                }
                else
                {
                    // Invoke blocks the calling thread until the UI thread has run the action.
                    Application.Current.Dispatcher.Invoke(action, dispatcherPriority);
                }
            }
            else
            {
                action.Invoke();
            }
        }

        public static string GetEnumDescription(this Enum enumValue)
        {
            if (enumValue == null)
            {
                throw new ArgumentNullException("enumValue");
            }

            // The value's name is looked up as a field, so enumValue must be a single defined
            // member of its enum.
            DescriptionAttribute[] attributes = enumValue.GetType().
                GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

            if (attributes != null && attributes.Any())
            {
                // When more than one Description is present, the first returned wins. Without one,
                // the member name is the fallback.
                return attributes.First().Description;
            }

            return enumValue.ToString();
        }

        /// <summary>
        /// None means every device type. Only ids that LanlezoEventHelper allows editing are ever
        /// returned.
        /// </summary>
        public static IEnumerable<LanlezoEventId> GetLanlezoEventIds(this DeviceType deviceType)
        {
            List<LanlezoEventId> list = new List<LanlezoEventId>();
            var lanlezoEventIds = Enum.GetValues(typeof(LanlezoEventId)).Cast<LanlezoEventId>();
            foreach (LanlezoEventId lanlezoEventId in lanlezoEventIds)
            {
                // Some LanlezoEvents are not taken into account in RCP+ event driver. Do not show those in the drop downs.
                if (LanlezoEventHelper.IsEditAllowed(lanlezoEventId))
                {
                    // DeviceType.Unknown acts as a wildcard here. For example, passing Video
                    // returns only editable ids whose helper device type is Video.
                    if (deviceType == DeviceType.Unknown || LanlezoEventHelper.GetDeviceType(lanlezoEventId) == deviceType)
                    {
                        list.Add(lanlezoEventId);
                    }
                }
            }

            // A new list on every call, in the order Enum.GetValues yields, which is by underlying
            // value.
            return list;
        }

        public static IEnumerable<OnvifDataType> GetOnvifDataTypes()
        {
            List<OnvifDataType> list = new List<OnvifDataType>();

            // Every member is included, with no filtering.
            var dataTypes = Enum.GetValues(typeof(OnvifDataType)).Cast<OnvifDataType>();
            foreach (OnvifDataType dataType in dataTypes)
            {
                list.Add(dataType);
            }

            return list;
        }

        public static void RemoveFromFront<T>(this IList<T> collection, int count = 1)
        {
            // Removes at most count items and stops early if the list empties. For example, 3
            // items with count 5 leaves an empty list, and a count of 0 or less removes nothing.
            for (int i = 0; i < count && collection.Count() > 0; i++)
            {
                collection.RemoveAt(0);
            }
        }
    }
}
