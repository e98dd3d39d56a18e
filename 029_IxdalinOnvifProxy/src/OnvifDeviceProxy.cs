using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.VideoSDK.Device;
using DeviceProxy = Ixdalin.VideoSDK.Device.DeviceProxy;
using System.Timers;

namespace Ixdalin.OnvifProxy
{
	/// <summary>
	/// Proxy class for accessing Onvif devices.
	/// </summary>
	public partial class OnvifDeviceProxy : IDisposable
	{
		#region Private constants

		/// <summary>
		/// local-name() matches elements whatever namespace prefix the device uses.
		/// </summary>
		private const string XPATH_NOTIFICATION = "/*[local-name()='Envelope']" +
												  "/*[local-name()='Body']" +
												  "/*[local-name()='PullMessagesResponse']" +
												  "/*[local-name()='NotificationMessage']";

		private const string XPATH_TOPICSET = "/*[local-name()='Envelope']" +
											  "/*[local-name()='Body']" +
											  "/*[local-name()='GetEventPropertiesResponse']" +
											  "/*[local-name()='TopicSet']";

		#endregion Private constants

		#region Private readonly fields

		private readonly string connectionString;
		private readonly OnvifDeviceProfile deviceProfile;

		#endregion Private readonly fields

		#region Public enums

		/// <summary>
		/// Enum of device profiles.
		/// </summary>
		public enum OnvifDeviceProfile : byte
		{
			/// <summary>
			/// Onvif Profile T.
			/// </summary>
			ProfileT = 0x01,
			/// <summary>
			/// Onvif Profile S.
			/// </summary>
			ProfileS = 0x02
		}

		#endregion Public enums

		#region Private fields/constants

		/// <summary>
		/// The DeviceConnectorProxy identifier.
		/// </summary>
		private const string ONVIF_PROG_ID = "GCA.ONVIF.DeviceProxy";

		/// <summary>
		/// DeviceConnector object used to connect with recorder devices.
		/// </summary>
		private readonly IDeviceConnectorProxy deviceConnector;

		/// <summary>
		/// DeviceProxy object used to communicate with recorder devices.
		/// </summary>
		private DeviceProxy deviceConnectionProxy;

		/// <summary>
		/// Current connection result.
		/// </summary>
		private ConnectResult connectResult;

		/// <summary>
		/// Variable to handle dispose calls.
		/// </summary>
		private bool isDisposed;

		private Ixdalin.VideoSDK.Device.OnvifDeviceProxy onvifDeviceProxy;

		private List<OnvifTopic> onvifTopics;

		private Timer onvifEventWorkerTimer;

		#endregion Private fields/constants

		#region Public events

		/// <summary>
		/// Connected event for device events.
		/// </summary>
		public event EventHandler<DeviceConnectedEventArgs> DeviceConnected;

		/// <summary>
		/// Triggers on change eof connection state
		/// </summary>
		public event EventHandler<DeviceStateChangedEventArgs> ConnectionStateChanged;

		/// <summary>
		/// Onvif event message received event
		/// </summary>
		private event EventHandler<OnvifEventMessageArgs> eventMessageReceived;

		/// <summary>
		/// Onvif event message received event.
		/// </summary>
		public event EventHandler<OnvifEventMessageArgs> EventMessageReceived
		{
			// The timer starts only when the first subscriber arrives. The queue is cleared first,
			// so a new subscriber never gets messages that were queued earlier.
			add
			{
				lock (eventSyncObject)
				{
					eventMessageReceived += value;
					if (eventMessageReceived != null
						&& !onvifEventWorkerTimer.Enabled)
					{
						onvifEventQueueList.Clear();
						onvifEventWorkerTimer.Start();
					}
				}
			}
			remove
			{
				lock (eventSyncObject)
				{
					eventMessageReceived -= value;
					if (eventMessageReceived == null
						&& onvifEventWorkerTimer.Enabled)
					{
						// When the last subscriber leaves, the timer stops and the queued messages
						// are dropped.
						onvifEventWorkerTimer.Stop();
						onvifEventQueueList.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Creates a new instance of the <see cref="OnvifDeviceProxy"/> class.
		/// </summary>
		/// <param name="connectionString">The target device's onvif connection string.</param>
		/// <param name="deviceProfile">The target device's onvif device profile.</param>
		/// <returns>A new instance of the <see cref="OnvifDeviceProxy"/> class.</returns>
		/// <exception cref="ArgumentException">When <paramref name="connectionString"/> is null or empty.</exception>
		/// <exception cref="VideoSDKException">
		/// When there is an error inside the underlying VCSDK (<see cref="DeviceProxy"/> class).
		/// </exception>
		public static OnvifDeviceProxy CreateOnvifDeviceProxy(string connectionString, OnvifDeviceProfile deviceProfile)
		{
			return new OnvifDeviceProxy(connectionString, deviceProfile, new DeviceConnectorProxy(new Ixdalin.VideoSDK.Device.DeviceConnectorClass()));
		}

		#endregion Public events

		#region Private dependency properties/methods

		/// <summary>
		/// Guards the queue, the subscriber list and the timer start/stop decisions.
		/// </summary>
		private object eventSyncObject = new object();
		private List<OnvifEventMessage> onvifEventQueueList = new List<OnvifEventMessage>();

		//Used for creating the log.
		private static readonly ILog logger = LogManager.GetLogger(typeof(OnvifDeviceProxy));

		#endregion Private dependency properties/methods

		#region Internal constructors

		/// <summary>
		/// Creates a new instance of the <see cref="OnvifDeviceProxy"/> class.
		/// Allows a custom implementation of the <see cref="IDeviceConnectorProxy"/> interface.
		/// </summary>
		/// <param name="connectionString">The target device's onvif connection string.</param>
		/// <param name="deviceProfile">The target device's onvif device profile.</param>
		/// <param name="deviceConnector">The connector used to connect to the device.</param>
		/// <exception cref="ArgumentException">When <paramref name="connectionString"/> is null or empty.</exception>
		/// <exception cref="VideoSDKException">
		/// When there is an error inside the underlying VCSDK (<see cref="DeviceProxy"/> class).
		/// </exception>
		internal OnvifDeviceProxy(string connectionString, OnvifDeviceProfile deviceProfile, IDeviceConnectorProxy deviceConnector)
		{
			// Throws before any field is set or handler attached.
			ArgumentGuard.VerifyNullOrEmpty(connectionString, "connectionString");

			onvifTopics = new List<OnvifTopic>();

			this.connectionString = connectionString;
			this.deviceProfile = deviceProfile;
			this.deviceConnector = deviceConnector;
			this.deviceConnector.DefaultTimeout = 3000;
			// Subscribed before any Connect call, so the connection result cannot be missed.
			this.deviceConnector.ConnectResult += OnConnectResult;

			// System.Timers.Timer raises Elapsed on a thread-pool thread. That is why the queue is
			// shared under eventSyncObject.
			onvifEventWorkerTimer = new Timer(1000);
			onvifEventWorkerTimer.Elapsed += OnOnvifEventWorkerTimerElapsed;
		}

		#endregion Internal constructors

		#region Properties

		#region Public properties

		/// <summary>
		/// Returns the list of topics that match the event filter.
		/// </summary>
		public IReadOnlyList<OnvifTopic> Topics
		{
			get
			{
				// Returns the same list that UpdateDeviceTopics grows, not a copy.
				return onvifTopics;
			}
		}

		#endregion Public properties

		#endregion Properties

		#region Public methods

		/// <summary>
		/// Starts the connection with the device, this method is asynchronous and will trigger the
		/// <see cref="DeviceConnected"/> event to indicate the connection has completed.
		/// </summary>
		/// <exception cref="VideoSDKException">
		/// If an error happens when trying to ask the VCSDK to execute the connection.
		/// </exception>
		public void Connect()
		{
			CheckIfDisposed();

			// Returns at once. The outcome arrives through OnConnectResult.
			deviceConnector.ConnectAsync(connectionString, ONVIF_PROG_ID);
		}

		/// <summary>
		/// Dispose method implementing the dispose pattern.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion Public methods

		#region Private methods

		private void OnConnectionStateChanged(object source, ConnectResultEnum state)
		{
			// The previous state is kept so subscribers get both old and new values.
			var prev = connectResult;
			connectResult = (ConnectResult)state;

			ConnectionStateChanged?.Invoke(this, new DeviceStateChangedEventArgs
			{
				Previous = prev,
				Current = connectResult
			});
		}

		/// <summary>
		/// Verifies if this class was disposed and throws.
		/// </summary>
		/// <param name="callerMemberName">The member calling this method (for exception error).</param>
		private void CheckIfDisposed([CallerMemberName] string callerMemberName = null)
		{
			if (isDisposed)
			{
				throw new ObjectDisposedException("Method '" + callerMemberName + "' called on disposed object.");
			}
		}
		#endregion Private methods

		#region Internal methods

		internal void OnOnvifEventReceived(Ixdalin.VideoSDK.Device.OnvifDeviceProxy pEventSource, string message)
		{
			// Notifications arriving after disposal are ignored.
			if (isDisposed)
			{
				return;
			}

			// With no subscribers, notifications are neither parsed nor queued, so they are lost.
			if (eventMessageReceived != null)
			{
				try
				{
					var doc = new XmlDocument();
					doc.LoadXml(message);
					if (doc.HasChildNodes)
					{
						XmlNodeList nodeList = doc.SelectNodes(XPATH_NOTIFICATION);
						lock (eventSyncObject)
						{
							for (int i = 0; i < nodeList.Count; i++)
							{
								onvifEventQueueList.Add(new OnvifEventMessage(nodeList[i]));
							}
						}
					}
				}
				catch (InvalidCastException ex)
				{
					// Only this message is given up on. Nodes already queued from it stay queued.
					logger.Error("Error parsing Onvif event message.", ex);
				}
				catch (XmlException ex)
				{
					logger.Error("Error parsing Onvif event message.", ex);
				}
			}
		}

		internal void UpdateDeviceTopics(string properties)
		{
			try
			{
				var doc = new XmlDocument();
				doc.LoadXml(properties);
				if (doc.HasChildNodes)
				{
					XmlNodeList topicSetList = doc.SelectNodes(XPATH_TOPICSET);
					if (topicSetList.Count > 0)
					{
						// Only the first TopicSet in the response is read.
						foreach (XmlNode node in topicSetList[0].ChildNodes.Cast<XmlNode>())
						{
							var parsedTopicsList = new List<OnvifTopic>();
							GetEventTopics(node, parsedTopicsList);

							foreach (OnvifTopic ot in parsedTopicsList)
							{
								//This topic was already added
								if (onvifTopics.Any(t => t.TopicName == ot.TopicName))
								{
									continue;
								}
								onvifTopics.Add(ot);
							}
						}
					}

				}
			}
			catch (InvalidCastException ex)
			{
				logger.Error("Error parsing Onvif topics.", ex);
			}
			catch (XmlException ex)
			{
				logger.Error("Error parsing Onvif topics.", ex);
			}
		}

		private void GetEventTopics(XmlNode rootNode, IList<OnvifTopic> topics, string topicName = "", string displayName = "")
		{
			// Names build up as "/parent/child" during the descent, and the leading slash is cut
			// off later. For nodes tns1:RuleEngine > CellMotionDetector > Motion, the topic name
			// is "tns1:RuleEngine/CellMotionDetector/Motion". The display name uses local names:
			// "RuleEngine/CellMotionDetector/Motion".
			string curTopicName = topicName + "/" + rootNode.Name;
			string curDisplayName = displayName + "/" + rootNode.LocalName;
			// The attribute name is matched case-insensitively, but the value must be exactly
			// "true".
			if (GetAttributeValue(rootNode, "topic") == "true")
			{
				var onvifTopic = new OnvifTopic(curTopicName.Substring(1, curTopicName.Length - 1))
				{
					TopicDisplayName = curDisplayName.Substring(1, curDisplayName.Length - 1)
				};
				topics.Add(onvifTopic);
				// The description is read only when MessageDescription is the first child. The
				// search then stops below this topic. Otherwise, even a topic node is searched
				// further for nested topics.
				if (rootNode.ChildNodes.Count > 0 && rootNode.ChildNodes[0].LocalName == "MessageDescription")
				{
					foreach (XmlNode childNode in rootNode.ChildNodes[0].ChildNodes.Cast<XmlNode>())
					{
						if (childNode.LocalName == "Data")
						{
							AddSimpleItemType(onvifTopic.Data, childNode);
						}
						else if (childNode.LocalName == "Source")
						{
							AddSimpleItemType(onvifTopic.Sources, childNode);
						}
						else if (childNode.LocalName == "Key")
						{
							AddSimpleItemType(onvifTopic.Keys, childNode);
						}
					}
					return;
				}
			}

			foreach (XmlNode childNode in rootNode.ChildNodes.Cast<XmlNode>())
			{
				GetEventTopics(childNode, topics, curTopicName, curDisplayName);
			}
		}

		private string GetAttributeValue(XmlNode xmlNode, string attributeName)
		{
			foreach (XmlAttribute attribute in (xmlNode.Attributes?.Cast<XmlAttribute>() ?? Enumerable.Empty<XmlAttribute>()))
			{
				// The namespace is ignored, so an attribute with this local name in any namespace
				// matches. Returns empty when no attribute matches.
				if (attribute.LocalName.ToLower() == attributeName.ToLower())
				{
					return attribute.Value;
				}
			}
			return string.Empty;
		}

		private void AddSimpleItemType(IList<OnvifSimpleItemType> simpleItemList, XmlNode simpleItem)
		{
			foreach (XmlNode node in simpleItem.ChildNodes.Cast<XmlNode>())
			{
				// Each child of a Data, Source or Key element becomes one item. Missing Name or
				// Type attributes give empty strings.
				simpleItemList.Add(new OnvifSimpleItemType
				{
					Name = GetAttributeValue(node, "Name"),
					DataType = GetAttributeValue(node, "Type")
				});
			}
		}

		#endregion Internal methods

		private void OnOnvifEventWorkerTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Stopping first keeps the next tick from firing while subscribers are still handling
			// this batch. The timer restarts only at the end, so batches are at least one second
			// apart plus handler time.
			onvifEventWorkerTimer.Stop();

			IEnumerable<OnvifEventMessage> copyList = null;
			lock (eventSyncObject)
			{
				if (onvifEventQueueList.Any())
				{
					// The queue is copied and cleared under the lock, and subscribers are called
					// outside it. Incoming notifications can keep queueing while handlers run.
					copyList = onvifEventQueueList.ToArray();
					onvifEventQueueList.Clear();
				}
			}
			if (copyList != null)
			{
				eventMessageReceived?.Invoke(this, new OnvifEventMessageArgs(copyList));
			}

			//Another check is needed because in the previous claused it passes control to client
			//and the control may return with the event substcrition being cancelled.
			if (!isDisposed && eventMessageReceived != null)
			{
				onvifEventWorkerTimer.Start();
			}
		}
	}
}
