using System;
using System.Collections.Generic;
using Convert = System.Convert;
using System.Linq;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using System.Xml;
using Ixdalin.MAP.Interface.Enums;
using log4net;
using Ixdalin.MAP.Interface.Test;
using Ixdalin.MAP.Interface.Config;

namespace Ixdalin.MAP.Interface
{
	[Serializable]
	public class Panel : MapItem
	{
		public List<Area> areas;
		public List<Point> points;
		public List<SystemDevice> systemDevices;
		public List<Output> outputs;
		public List<InternalProgram> internalPrograms;

		private Connection connectionTemp;
		string ipAddress;
		string userName;
		string password;
		int realtimePort;
		int userdatabasePort;
		string serialNo;
		bool connected;
		bool authenticated;
		string configDir;
		IQueueConnection queueConnection;
		string sessionKey;
		bool busy;
		bool refreshinProgress;
		string fingerPrint;
		bool activeRefresh;

		#region Constructors

		/// <summary>
		/// Constructor with params
		/// </summary>
		/// <param name="ipAddress"></param>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="realtimePort"></param>
		/// <param name="userdatabasePort"></param>
		/// <param name="serialNo"></param>
		/// <param name="configDir"></param>
		/// <param name="fingerPrint"></param>
		/// <param name="activeRefresh">Indicated wether to refresh without correct responses being received</param>
		public Panel(string ipAddress, string name, string siid, string userName, string password, int realtimePort, int userdatabasePort, string serialNo, string configDir, string fingerPrint, bool activeRefresh) : base(name, siid)
		{
			try
			{
				Initialize();
				this.IPAddress = ipAddress;
				this.UserName = userName;
				this.UserdatabasePort = userdatabasePort;
				this.RealtimePort = realtimePort;
				this.Password = password;
				this.SerialNo = serialNo;
				this.ConfigDir = configDir;
				this.FingerPrint = fingerPrint;
				this.ActiveRefresh = activeRefresh;
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public Panel()
		{
			try
			{
				Initialize();
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Constructor with XML
		/// </summary>
		/// <param name="panelNode"></param>
		/// <param name="withAttributes"></param>
		public Panel(XmlNode panelNode, bool withAttributes)
		{
			try
			{
				Initialize();
				if (withAttributes)
				{
					string fingerPrint = string.Empty;
					// The fingerprint attribute is optional and defaults to an empty string. Every
					// other attribute read below is required, and a missing one throws
					// NullReferenceException.
					if (panelNode.Attributes["fingerprint"] != null)
					{
						fingerPrint = panelNode.Attributes["fingerprint"].Value;
					}
					this.ipAddress = panelNode.Attributes["ipaddress"].Value;
					this.userName = panelNode.Attributes["username"].Value;
					// A non-numeric port value throws FormatException from the constructor.
					this.userdatabasePort = Convert.ToInt32(panelNode.Attributes["userdatabaseport"].Value);
					this.realtimePort = Convert.ToInt32(panelNode.Attributes["realtimeport"].Value);
					this.password = panelNode.Attributes["password"].Value;
					this.serialNo = panelNode.Attributes["serialno"].Value;
					this.configDir = panelNode.Attributes["configdir"].Value;
					this.fingerPrint = fingerPrint;
					base.Name = panelNode.Attributes["name"].Value;
					// The SIID is taken from the "name" attribute, so a panel built from attribute
					// XML always has identical name and SIID.
					base.Siid = panelNode.Attributes["name"].Value;
					var attribute = panelNode.Attributes["activerefresh"];
					// A missing "activerefresh" attribute means false; a present value that is not
					// "true" or "false" makes Convert.ToBoolean throw FormatException.
					this.activeRefresh = attribute != null && Convert.ToBoolean(panelNode.Attributes["activerefresh"].Value);
				}
				else
				{
					// Element-style configuration is read by position, not by name: 0 name, 1
					// serial number, 2 user name, 3 password, 4 IP address, 5 realtime port, 6
					// user database port, 7 config directory, and an optional 8 for active
					// refresh. Reordering the child elements silently swaps the values, and
					// comments or whitespace nodes in the XML shift the indexes.
					this.ipAddress = panelNode.ChildNodes[4].InnerText;
					this.userName = panelNode.ChildNodes[2].InnerText;
					this.userdatabasePort = Convert.ToInt32(panelNode.ChildNodes[6].InnerText);
					this.realtimePort = Convert.ToInt32(panelNode.ChildNodes[5].InnerText);
					this.password = panelNode.ChildNodes[3].InnerText;
					this.serialNo = panelNode.ChildNodes[1].InnerText;
					this.configDir = panelNode.ChildNodes[7].InnerText;
					this.fingerPrint = string.Empty;
					base.Name = panelNode.ChildNodes[0].InnerText;
					base.Siid = panelNode.ChildNodes[0].InnerText;
					// When a ninth child is absent, active refresh defaults to false.
					this.activeRefresh = panelNode.ChildNodes.Count > 8 && Convert.ToBoolean(panelNode.ChildNodes[8].InnerText);
				}

				// Areas are read from nested "areas/area" elements in both formats. Each area is
				// built with this panel as its owner, so the panel fields above must already be
				// set.
				foreach (XmlNode areaNode in panelNode.SelectNodes("areas/area"))
				{
					AddArea(areaNode);
				}
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// IP address
		/// </summary>
		public string IPAddress
		{
			get
			{
				try
				{
					return ipAddress;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					ipAddress = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Userna,e
		/// </summary>
		public string UserName
		{
			get
			{
				try
				{
					return userName;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					userName = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Password
		/// </summary>
		public string Password
		{
			get
			{
				try
				{
					return password;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					password = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Realtime port
		/// </summary>
		public int RealtimePort
		{
			get
			{
				try
				{
					return realtimePort;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					realtimePort = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Userdatabase port
		/// </summary>
		public int UserdatabasePort
		{
			get
			{
				try
				{
					return userdatabasePort;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					userdatabasePort = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// SErial numer
		/// </summary>
		public string SerialNo
		{
			get
			{
				try
				{
					return serialNo;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					serialNo = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Indicates wether panel is connected
		/// </summary>
		public bool Connected
		{
			get
			{
				try
				{
					return connected;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					connected = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Indicates wether panel is authenticated
		/// </summary>
		public bool Authenticated
		{
			get
			{
				try
				{
					return authenticated;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					authenticated = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Directory where the config files are stored
		/// </summary>
		public string ConfigDir
		{
			get
			{
				try
				{
					return configDir;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					configDir = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Queueconnection
		/// </summary>
		public IQueueConnection QueueConnection
		{
			get
			{
				try
				{
					return queueConnection;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					queueConnection = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Get or set the sessionkey
		/// </summary>
		public string SessionKey
		{
			get
			{
				try
				{
					return sessionKey;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			private set
			{
				try
				{
					sessionKey = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns or sets wether driver is busy
		/// </summary>
		public bool Busy
		{
			get
			{
				try
				{
					return busy;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					busy = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns or sets wether the panel is in the process of refreshing
		/// </summary>
		public bool RefreshInProgress
		{
			get
			{
				try
				{
					return refreshinProgress;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					refreshinProgress = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// Expected fingerprint of the panel. Should be set before connecting to the panel
		/// </summary>
		public string FingerPrint
		{
			get
			{
				try
				{
					return fingerPrint;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					fingerPrint = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		public bool ActiveRefresh
		{
			get
			{
				try
				{
					return activeRefresh;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
			set
			{
				try
				{
					activeRefresh = value;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		#endregion

		#region Connection

		/// <summary>
		/// Connect to the panel, EventListener is created to handle the events from the panel
		/// </summary>
		public void Connect()
		{
			try
			{
				EventListener listener = null;
				try
				{
					ConnectionInfo conInfo = new ConnectionInfo();
					conInfo.Hostname = this.IPAddress;					
					conInfo.UserID = this.UserName;
					conInfo.Passcode = this.Password;
					conInfo.FingerPrint = this.FingerPrint;
					conInfo.SetPort(SocketTypes.RealtimeSocket, RealtimePort);
					conInfo.SetPort(SocketTypes.UserdatabaseSocket, UserdatabasePort);
					

					// A newly constructed object is never null, so the else branch below cannot be
					// reached.
					connectionTemp = new Connection();
										
					if (connectionTemp != null)
					{
						QueueConnection = new QueueConnection(connectionTemp, this);
						listener = new EventListener(this);
					
						//Start the session for the connection to the panel						
						SessionKey = QueueConnection.StartSession(listener, conInfo);
						
						logger.InfoFormat("Connection successfully established for panel {0}", this.Siid);
						Connected = true;
						Busy = false;
						RefreshInProgress = false;
					}
					else
					{
						logger.Info("Connection object could not be created");
						Connected = false;
					}
				}
				//Error during set up connection
				catch (Exception ex)
				{
					logger.Error(ex.Message, ex);
					logger.Error("Error during creation of connection destroying queue connection and eventlistener");
					
					QueueConnection = null;
					if (listener != null)
					{
						listener.Stop();
					}
					Connected = false;
				}
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// TestConnection
		/// </summary>
		public void TestConnection()
		{
			try
			{
				//Dont start the test connection when not connected
				if (!Connected)
				{
					logger.Debug("Test connection not execued: not connected");
					return;
				}

				// A connected but unauthenticated panel is logged here and the test is skipped.
				if (!Authenticated)
				{
					logger.Debug("Test connection not executed: not authenticated");
					return;
				}
													
				//Start the test
				if (Ixdalin.MAP.Interface.Config.Settings.Instance.ExecuteTest)
				{
					Ixdalin.MAP.Interface.Test.TestConnection.GetInstance().StartTest(this);
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Disconnect from the panel
		/// </summary>
		public virtual void Disconnect()
		{
			try
			{
				// The flags are cleared first, so other code sees the panel as disconnected even
				// if ending the session throws below.
				Connected = false;
				Authenticated = false;

				if (QueueConnection != null)
				{
					// The queue thread is stopped before the session is ended. If EndSession
					// throws, the exception propagates and QueueConnection is not cleared.
					QueueConnection.StopQueueThread();
					QueueConnection.EndSession();
					QueueConnection = null;
					connectionTemp = null;
				}

				Busy = false;
				RefreshInProgress = false;

				logger.InfoFormat("Panel {0} disconnected", Siid);
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		#endregion

		#region Areas

		/// <summary>
		/// Adds an area 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="readyToArmState"></param>
		/// <param name="refreshTime"></param>
		/// <param name="deviceSiids"></param>
		/// <param name="childSiids"></param>
		public void AddArea(string name, string siid, Ixdalin.MAP.Interface.Enums.ReadyToArmStateType readyToArmState, int refreshTime, List<string> deviceSiids, List<string> childSiids)
		{
			try
			{
				Area area = CreateArea(name, siid, readyToArmState, refreshTime);
				
				area.DeviceSiids = deviceSiids;
				area.ChildAreaSiids = childSiids;
				
				// Every area receives all internal programs present at this moment; programs added
				// later are not attached, so internal programs must be added before areas.
				foreach (InternalProgram internalProgram in internalPrograms)
				{
					area.InternalPrograms.Add(internalProgram);
				}				
				areas.Add(area);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Add area with xmlnode
		/// </summary>
		/// <param name="areaNode"></param>
		private void AddArea(XmlNode areaNode)
		{
			try
			{
				Area area = new Area(areaNode, this);
				areas.Add(area);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Creates a new instance of an area, virtual so another driver can create his own specific area
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="readyToArmState"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		protected virtual Area CreateArea(string name, string siid, Ixdalin.MAP.Interface.Enums.ReadyToArmStateType readyToArmState, int refreshTime)
		{
			Area area = null;
			try
			{
				area = new Area(name, siid, readyToArmState, this, refreshTime);
			}
			catch (Exception ex)
			{
				throw;
			}
			return area;

		}

		/// <summary>
		/// Returns an area with a specific SIID
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public Area GetAreaBySiid(string siid)
		{
			Area area = null;
			try
			{
				string checkSiid = siid;
				// Lookups by SIID normalise leading zeros per device type, so a caller can pass a
				// padded SIID that still matches the stored one.
				checkSiid = RemoveLeadingZeros(checkSiid, "area");
			
				area = areas.FirstOrDefault(delegate(Area item)
				{
					return item.Siid == checkSiid;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return area;
		}

		/// <summary>
		/// Returns an area with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Area GetAreaByName(string name)
		{
			Area area = null;
			try
			{
				string checkName = name;

				// Name lookups match exactly, with case sensitivity and no zero-stripping, and
				// return the first match or null.
				area = areas.FirstOrDefault(delegate(Area item)
				{
					return item.Name == checkName;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return area;
		}

		/// <summary>
		/// Get all areas that contains a device
		/// </summary>
		/// <param name="deviceSiid"></param>
		/// <returns></returns>
		public List<Area> GetAreaByDeviceSiid(string deviceSiid)
		{
			List<Area> areasResult = null;

			try
			{
				string checkSiid = deviceSiid;

				// The device SIID is not normalised here, unlike in GetAreaSiidsForDeviceSiid, so
				// it must match the stored form exactly.
				areasResult = areas.Where(delegate(Area area)
				{
					return area.DeviceSiids.Contains(checkSiid);
				}).ToList();
			}
			catch (Exception ex)
			{
				throw;
			}
			return areasResult;
		}

		/// <summary>
		/// Get the siids of the area's that have the device
		/// </summary>
		/// <param name="deviceSiid"></param>
		/// <returns></returns>
		public List<string> GetAreaSiidsForDeviceSiid(string deviceSiid)
		{
			List<string> result = null;
			try
			{
				string checkSiid = deviceSiid;
				var devices = GetDeviceBySiid(checkSiid);
				// The device type is taken from the first match only, and the SIID is normalised
				// only when a device exists. An unknown SIID is therefore compared unnormalised
				// against the area device lists.
				if (devices.Count > 0)
				{
					MapDevice device = devices[0];
					string deviceType;
					// Order matters if these types derive from one another: an InternalProgram or
					// Output that is also a SystemDevice is classified by the earlier test.
					if (device is Area)
					{
						deviceType = "area";
					}
					else if (device is Output)
					{
						deviceType = "output";
					}
					else if (device is InternalProgram)
					{
						deviceType = "internalProgram";
					}
					else if (device is SystemDevice)
					{
						deviceType = "systemDevice";
					}
					else
					{
						// Any device that is not one of the listed types is treated as a point.
						deviceType = "point";
					}

					checkSiid = RemoveLeadingZeros(checkSiid, deviceType);
				}

				// The full list is returned even though the warning says the first one is taken;
				// choosing which area to use is left to the caller. Returns an empty list, never
				// null, when no area matches.
				var areaList = areas.Where(area => area.DeviceSiids.Any(siid => siid == checkSiid)).Select(area => area.Siid).ToList();
				if (areaList.Count == 0)
				{
					logger.ErrorFormat("No area found for device siid: {0}", checkSiid);
				}
				if (areaList.Count > 1)
				{
					logger.WarnFormat("More than one area found for siid: {0}, taking the first one!", checkSiid);
				}
				result = areaList;
			}

			catch (Exception ex)
			{
				throw;
			}
			return result;
		}
		
		/// <summary>
		/// Areas of the panel
		/// </summary>
		public List<Area> Areas
		{
			get
			{
				try
				{
					return areas;
				}
				catch (Exception ex)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the internalprograms for the given bitmask
		/// </summary>
		/// <param name="internalProgramsBitMask"></param>
		/// <returns></returns>
		private IEnumerable<InternalProgram> GetInternalProgramsOfDevice(int internalProgramsBitMask)
		{
			IEnumerable<InternalProgram> result = null;
			try
			{
				List<InternalProgram> results = new List<InternalProgram>();
				// Bit 0x01 is never tested, so mask bit n (n from 1 to 14) selects
				// internalPrograms[n - 1]. For example a mask of 0x0A (bits 1 and 3) yields
				// programs at indexes 0 and 2, and a mask of 0 yields an empty list.
				if ((internalProgramsBitMask & 0x02) == 0x02)
				{
					// Each set bit indexes the list directly, so a mask bit beyond the number of
					// programs already added throws ArgumentOutOfRangeException and the device is
					// not added.
					results.Add(internalPrograms[0]);
				}
				if ((internalProgramsBitMask & 0x04) == 0x04)
				{
					results.Add(internalPrograms[1]);
				}
				if ((internalProgramsBitMask & 0x08) == 0x08)
				{
					results.Add(internalPrograms[2]);
				}
				if ((internalProgramsBitMask & 0x10) == 0x10)
				{
					results.Add(internalPrograms[3]);
				}
				if ((internalProgramsBitMask & 0x20) == 0x20)
				{
					results.Add(internalPrograms[4]);
				}
				if ((internalProgramsBitMask & 0x40) == 0x40)
				{
					results.Add(internalPrograms[5]);
				}
				if ((internalProgramsBitMask & 0x80) == 0x80)
				{
					results.Add(internalPrograms[6]);
				}
				if ((internalProgramsBitMask & 0x100) == 0x100)
				{
					results.Add(internalPrograms[7]);
				}
				if ((internalProgramsBitMask & 0x200) == 0x200)
				{
					results.Add(internalPrograms[8]);
				}
				if ((internalProgramsBitMask & 0x400) == 0x400)
				{
					results.Add(internalPrograms[9]);
				}
				if ((internalProgramsBitMask & 0x800) == 0x800)
				{
					results.Add(internalPrograms[10]);
				}
				if ((internalProgramsBitMask & 0x1000) == 0x1000)
				{
					results.Add(internalPrograms[11]);
				}
				if ((internalProgramsBitMask & 0x2000) == 0x2000)
				{
					results.Add(internalPrograms[12]);
				}
				if ((internalProgramsBitMask & 0x4000) == 0x4000)
				{
					results.Add(internalPrograms[13]);
				}
				result = results;
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		#endregion

		#region Points

		/// <summary>
		/// Adds a point to the panel
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="pointType"></param>
		/// <param name="internalProgramsBitMask"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		public Point AddPoint(string name, string siid, Ixdalin.MAP.Interface.Enums.PointType pointType, int internalProgramsBitMask, int refreshTime)
		{
			Point point = null;
			try
			{
				point = CreatePoint(name, siid, pointType, refreshTime);
				
				// The device is created before its internal programs are resolved, but it is only
				// added to the points list after resolution succeeds, so a bad mask leaves no
				// half-registered point behind.
				point.InternalPrograms.AddRange(GetInternalProgramsOfDevice(internalProgramsBitMask));
				
				points.Add(point);
			}
			catch (Exception ex)
			{
				throw;
			}
			return point;
		}

		/// <summary>
		/// Creates a new instance of a point, virtual so another driver can create his own specific point
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="pointType"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		protected virtual Point CreatePoint(string name, string siid, Ixdalin.MAP.Interface.Enums.PointType pointType, int refreshTime)
		{
			Point point = null;
			try
			{
				point = new Point(name, siid, pointType, this, refreshTime);	
			}
			catch (Exception ex)
			{
				throw;
			}
			return point;
		}

		/// <summary>
		/// Returns a point with a specific SIID
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public Point GetPointBySiid(string siid)
		{
			Point point = null;
			try
			{
				string checkSiid = siid;
				checkSiid = RemoveLeadingZeros(checkSiid, "point");
			
				point = points.FirstOrDefault(delegate(Point item)
				{
					return item.Siid == checkSiid;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return point;
		}

		/// <summary>
		/// Returns a point with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Point GetPointByName(string name)
		{
			Point point = null;
			try
			{
				string checkName = name;

				point = points.FirstOrDefault(delegate(Point p)
				{
					return p.Name == checkName;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return point;
		}

		#endregion

		#region System Devices

		/// <summary>
		/// Adds a system device to the panel
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="systemDeviceType"></param>
		/// <param name="internalProgramsBitMask"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		public SystemDevice AddSystemDevice(string name, string siid, Ixdalin.MAP.Interface.Enums.SystemDeviceType systemDeviceType, int internalProgramsBitMask, int refreshTime)
		{
			SystemDevice systemDevice = null;
			try
			{
				systemDevice = CreateSystemDevice(name, siid, systemDeviceType, refreshTime);

				systemDevice.InternalPrograms.AddRange(GetInternalProgramsOfDevice(internalProgramsBitMask));				
				systemDevices.Add(systemDevice);
			}
			catch (Exception ex)
			{
				throw;
			}
			return systemDevice;
		}

		/// <summary>
		/// Creates a new instance of a systemdevice, virtual so another driver can create his own specific systemdevice
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="systemDeviceType"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		protected virtual SystemDevice CreateSystemDevice(string name, string siid, Ixdalin.MAP.Interface.Enums.SystemDeviceType systemDeviceType, int refreshTime)
		{
			SystemDevice systemDevice = null;
			try
			{
				systemDevice = new SystemDevice(name, siid, systemDeviceType, this, refreshTime);		
			}
			catch (Exception ex)
			{
				throw;
			}
			return systemDevice;
		}

		/// <summary>
		/// Returns a systemdevice with a specific SIID
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public virtual SystemDevice GetSystemDeviceBySiid(string siid)
		{
			SystemDevice systemDevice = null;
			try
			{
				string checkSiid = siid;
				checkSiid = RemoveLeadingZeros(checkSiid, "systemdevice");
				
				systemDevice = systemDevices.FirstOrDefault(delegate(SystemDevice item)
				{
					return item.Siid == checkSiid;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return systemDevice;
		}

		/// <summary>
		/// Returns a systemdevice with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public SystemDevice GetSystemDeviceByName(string name)
		{
			SystemDevice systemDevice = null;
			try
			{
				string checkName = name;

				systemDevice = systemDevices.FirstOrDefault(delegate(SystemDevice p)
				{
					return p.Name == checkName;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return systemDevice;
		}

		#endregion

		#region Outputs

		/// <summary>
		/// Adds an output to the panel
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="outputType"></param>
		/// <param name="internalProgramsBitMask"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		public Output AddOutput(string name, string siid, Ixdalin.MAP.Interface.Enums.OutputType outputType, int internalProgramsBitMask, int refreshTime)
		{
			Output output = null;
			try
			{
				output = CreateOutput(name, siid, outputType, refreshTime);

				output.InternalPrograms.AddRange(GetInternalProgramsOfDevice(internalProgramsBitMask));				
				outputs.Add(output);
			}
			catch (Exception ex)
			{
				throw;
			}
			return output;
		}

		/// <summary>
		/// Returns an output with a specific SIID
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public Output GetOutputBySiid(string siid)
		{
			Output output = null;
			try
			{
				string checkSiid = siid;
				checkSiid = RemoveLeadingZeros(checkSiid, "output");
			
				output = outputs.FirstOrDefault(delegate(Output item)
				{
					return item.Siid == checkSiid;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return output;
		}

		/// <summary>
		/// Returns an output with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Output GetOutputByName(string name)
		{
			Output output = null;
			try
			{
				string checkName = name;

				output = outputs.FirstOrDefault(delegate(Output p)
				{
					return p.Name == checkName;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return output;
		}

		/// <summary>
		/// Creates a new instance of an output, virtual so another driver can create his own specific output
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="outputType"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		protected virtual Output CreateOutput(string name, string siid, Ixdalin.MAP.Interface.Enums.OutputType outputType, int refreshTime)
		{
			Output output = null;
			try
			{
				output = new Output(name, siid, outputType, this, refreshTime);
			}
			catch (Exception ex)
			{
				throw;
			}
			return output;
		}

		#endregion

		#region InternalPrograms

		/// <summary>
		/// Adds an internalprogram to the panel
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="number"></param>
		/// <param name="readyToArmState"></param>
		/// <param name="refreshTime"></param>
		public void AddInternalProgram(string name, string siid, int number, Ixdalin.MAP.Interface.Enums.ReadyToArmStateType readyToArmState, int refreshTime)
		{
			try
			{
				InternalProgram internalProgram = CreateInternalProgram(name, siid, number, readyToArmState, refreshTime);
				
				internalPrograms.Add(internalProgram);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Creates a new instance of an internalprogram, virtual so another driver can create his own specific internalprogram
		/// </summary>
		/// <param name="name"></param>
		/// <param name="siid"></param>
		/// <param name="number"></param>
		/// <param name="readyToArmState"></param>
		/// <param name="refreshTime"></param>
		/// <returns></returns>
		protected virtual InternalProgram CreateInternalProgram(string name, string siid, int number, Ixdalin.MAP.Interface.Enums.ReadyToArmStateType readyToArmState, int refreshTime)
		{
			InternalProgram internalProgram = null;
			try
			{
				internalProgram = new InternalProgram(name, siid, number, readyToArmState, this, refreshTime);
			}
			catch (Exception ex)
			{
				throw;
			}
			return internalProgram;
		}

		/// <summary>
		/// Returns an internalprogram with a specific number
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public InternalProgram GetInternalProgramByNumber(int number)
		{
			InternalProgram internalProgram = null;
			try
			{
				int checkNumber = number;

				internalProgram = internalPrograms.FirstOrDefault(delegate(InternalProgram item)
				{
					return item.Number == checkNumber;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return internalProgram;
		}

		/// <summary>
		/// Returns an internalprogram with a specific SIID
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public InternalProgram GetInternalProgramBySiid(string siid)
		{
			InternalProgram internalProgram = null;
			try
			{
				string checkSiid = siid;
				checkSiid = RemoveLeadingZeros(checkSiid, "internalprogram");
			
				internalProgram = internalPrograms.FirstOrDefault(delegate(InternalProgram item)
				{
					return item.Siid == checkSiid;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return internalProgram;
		}

		/// <summary>
		/// Returns an internal program with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public InternalProgram GetInternalProgramByName(string name)
		{
			InternalProgram internalProgram = null;
			try
			{
				string checkName = name;

				internalProgram = internalPrograms.FirstOrDefault(delegate(InternalProgram item)
				{
					return item.Name == checkName;
				});
			}
			catch (Exception ex)
			{
				throw;
			}
			return internalProgram;
		}

		#endregion

		#region General Actions

		/// <summary>
		/// Arms the panel
		/// </summary>
		public void Arm()
		{
			try
			{
				foreach (Area area in areas)
				{
					area.Arm();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Disarms the panel
		/// </summary>
		public void Disarm()
		{
			try
			{
				foreach (Area area in areas)
				{
					area.Disarm();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Clears the events on the panel
		/// </summary>
		public void ClearEvents()
		{
			try
			{
				foreach (Area area in areas)
				{
					area.ClearEvents();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Updates all states on the panel
		/// </summary>
		public void Refresh(bool refreshPoints)
		{
			try
			{
				var useSingleRequest = Ixdalin.MAP.Interface.Config.Settings.Instance.UseSingleRequestForPanelState;

				logger.DebugFormat("Executing refresh on panel {0} with refresh points {1} and single request for panel state {2}", Siid, refreshPoints, useSingleRequest);


				// With the single-request setting on, one panel-status request replaces all
				// per-device refreshes, and refreshPoints is ignored.
				if (!useSingleRequest)
				{
					foreach (Area area in areas)
					{
						// Areas are always refreshed; the other device lists are refreshed only
						// when refreshPoints is true.
						area.RefreshState(false);
					}

					if (refreshPoints)
					{
						foreach (SystemDevice systemDevice in systemDevices)
						{
							systemDevice.RefreshState();
						}

						foreach (Point point in points)
						{
							point.RefreshState();
						}

						foreach (Output output in outputs)
						{
							output.RefreshState();
						}

						foreach (InternalProgram internalProgram in internalPrograms)
						{
							internalProgram.RefreshState();
						}
					}
				}
				else
				{
					if (QueueConnection != null)
					{
						QueueConnection.RequestPanelStatus();
					}
					else
					{
						logger.ErrorFormat("Connection for panel {0} is null", Siid);
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Fetches the pending alarm state of the panel
		/// </summary>
		public void RequestPendingAlarmStatus()
		{
			try
			{
				logger.DebugFormat("Executing request pending alarm status on panel {0}", Siid);

				//Fetch the pending alarm status of all the areas
				foreach (Area area in Areas)
				{
					area.RequestPendingAlarmStatus();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// fetches the blocked and bypassed status of the panel
		/// </summary>
		public void RequestBypassAndBlockedStatus()
		{
			try
			{
				logger.DebugFormat("Executing RequestBypassAndBlcokStatus for panel {0} because use single request for panel status is true", Siid);

				//Fetch the bypassstatus of all the areas
				foreach (Area area in areas)
				{
					area.RequestBlockStatus();
					area.RequestBypassStatus();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Resets the panel
		/// </summary>
		public void Reset()
		{
			try
			{
				// Areas inside panel
				var resetedDevices = new List<string>();
				foreach (Area area in areas)
				{
					resetedDevices.AddRange(area.Reset());
				}

				// Loose systemdevices
				foreach (SystemDevice systemDevice in systemDevices.Where(sys => !resetedDevices.Contains(sys.Siid)))
				{
					systemDevice.Reset();
				}

				// Loose outputs
				foreach (Output output in outputs.Where(output => !resetedDevices.Contains(output.Siid)))
				{
					output.Reset();
				}

				// Loose points
				foreach (Point point in points.Where(point => !resetedDevices.Contains(point.Siid)))
				{
					point.Reset();
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the panel time to the given time
		/// </summary>
		/// <param name="time"></param>
		public void SetSystemTime(DateTime time)
		{
			try
			{
				// Throws NullReferenceException if the panel is not connected, because
				// QueueConnection is null until Connect succeeds and again after Disconnect.
				this.QueueConnection.SetSystemTime(time);
				logger.DebugFormat("System time set to {0}", time);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the heartbeat times on the panel to the given values
		/// </summary>
		/// <param name="heartbeatInterval"></param>
		/// <param name="heartbeatTimeout"></param>
		/// <param name="heartbeatPeriod"></param>
		public void SetHeartbeatTimes(int heartbeatInterval, int heartbeatTimeout, uint heartbeatPeriod)
		{
			try
			{
				this.QueueConnection.SetHeartbeatTimes(heartbeatInterval, heartbeatTimeout, heartbeatPeriod);
				logger.DebugFormat("Heart beat times set to: interval {0}, time out {1} and period {2}", heartbeatInterval, heartbeatTimeout, heartbeatPeriod);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Requests the firmware version
		/// </summary>
		public void GetFirmwareVersion()
		{
			try
			{
				logger.DebugFormat("Get Firmware Version not yet implemented in driver.");
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Switches the sound on or off on the panel
		/// </summary>
		/// <param name="onOff"></param>
		public void Silence(bool onOff)
		{
			try
			{
				// Only outputs of type Speaker are affected. Note the inversion: onOff == true
				// deactivates the speakers, that is, it silences them.
				foreach (Output output in outputs.Where(output => output.OutputType == Ixdalin.MAP.Interface.Enums.OutputType.Speaker))
				{
					if (onOff)
					{
						output.Deactivate();
					}
					else
					{
						output.Activate();
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Get a device by siid
		/// </summary>
		/// <param name="siid"></param>
		/// <returns></returns>
		public List<MapDevice> GetDeviceBySiid(string siid)
		{
			List<MapDevice> results = null;
			try
			{

				string checkSiid;
				// Each device type is normalised on its own because zero-stripping depends on the
				// type, so one SIID may match devices of several types. Order of the result:
				// areas, points, internal programs, outputs, system devices.
				checkSiid = RemoveLeadingZeros(siid, "area");
				results = areas.Where(area => area.Siid == checkSiid).Cast<MapDevice>().ToList();
				string pointSiid = RemoveLeadingZeros(siid, "point");
				results.AddRange(points.Where(point => point.Siid == pointSiid));

				string internalProgramSiid = RemoveLeadingZeros(siid, "internalPRogram");
				results.AddRange(internalPrograms.Where(internalProgram => internalProgram.Siid == internalProgramSiid));

				string outputSiid = RemoveLeadingZeros(siid, "output");
				results.AddRange(outputs.Where(output => output.Siid == outputSiid));

				string systemDeviceSiid = RemoveLeadingZeros(siid, "systemDevice");
				results.AddRange(systemDevices.Where(systemDevice => systemDevice.Siid == systemDeviceSiid));

				if (results.Count == 0)
				{				
					if (Ixdalin.MAP.Interface.Config.Settings.Instance.IgnoreSensibleDevices)
					{
						logger.WarnFormat("No device found for siid: {0}, because ignoresensible devices = true", siid);
					}
					else
					{
						logger.ErrorFormat("No devices found for siid: {0}", siid);
					}
				}
				// Duplicates are only logged; all matches are returned, and callers that use index
				// 0 get the area first.
				if (results.Count > 1)
				{
					logger.ErrorFormat("More than one device found for siid: {0}", siid);
				}
			}
			catch (Exception ex)
			{
				throw;
			}
			return results;
		}

		/// <summary>
		/// Get the device with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public MapDevice GetDeviceByName(string name)
		{
			MapDevice device = null;
			try
			{ 
				List<MapDevice> results = GetMatchingDevices(name);
				if (results.Count == 0)
				{
					logger.DebugFormat("No devices found for name: {0}", name);
				}
				else
				{
					// Unlike GetFirstDeviceByName, an ambiguous name is an error here and throws.
					// No match returns null.
					if (results.Count > 1)
					{
						logger.ErrorFormat("More than one device found for name: {0}", name);
						throw new Exception(string.Format("More than one device found for name: {0}", name));
					}
					device = results[0];
				}
			}
			catch (Exception ex)
			{
				throw;
			}
			return device;
		}

		/// <summary>
		/// Get matching devices by name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private List<MapDevice> GetMatchingDevices(string name)
		{
			List<MapDevice> result = null;
			try
			{
				string checkName = name;
				result = areas.Where(area => area.Name == checkName).Cast<MapDevice>().ToList();
				result.AddRange(points.Where(point => point.Name == checkName));
				result.AddRange(internalPrograms.Where(internalProgram => internalProgram.Name == checkName));
				result.AddRange(outputs.Where(output => output.Name == checkName));
				result.AddRange(systemDevices.Where(systemDevice => systemDevice.Name == checkName));
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		/// <summary>
		/// Get the first device with a specific name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public MapDevice GetFirstDeviceByName(string name)
		{
			MapDevice device = null;
			try
			{
				List<MapDevice> results = GetMatchingDevices(name);
				if (results.Count == 0)
				{
					logger.DebugFormat("No devices found for name: {0}", name);
				}
				else
				{					
					// Takes the first match in the order areas, points, internal programs,
					// outputs, system devices, with no ambiguity check.
					device = results[0];
				}
			}
			catch (Exception ex)
			{
				throw;
			}
			return device;
		}

		/// <summary>
		/// Returns a list of all devices
		/// </summary>
		public List<MapDevice> AllDevices
		{
			get
			{
				List<MapDevice> allDevices = null;
				try
				{
					// The order here (areas, system devices, outputs, points, internal programs)
					// differs from the lookup order in GetMatchingDevices. Each call builds a new
					// list, so changes to the returned list do not affect the panel.
					allDevices = areas.Cast<MapDevice>().ToList();
					allDevices.AddRange(systemDevices);
					allDevices.AddRange(outputs);
					allDevices.AddRange(points);
					allDevices.AddRange(internalPrograms);
				}
				catch (Exception ex)
				{
					throw;
				}
				return allDevices;
			}
		}

		/// <summary>
		/// Resets the inactivitywatchdog on the panel
		/// </summary>
		public void ResetInactivityWatchdog()
		{
			try
			{
				QueueConnection.ResetInactivityWatchdog();
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Get a device with the given 2 siids
		/// </summary>
		/// <param name="siid1"></param>
		/// <param name="siid2"></param>
		/// <param name="deviceType"></param>
		/// <returns></returns>
		public MapDevice GetDeviceBySiid(string siid1, string siid2, string deviceType)
		{
			MapDevice result = null;
			try
			{
				string checkSiid = RemoveLeadingZeros(siid1, "area");
				string deviceSiid = RemoveLeadingZeros(siid2, deviceType);

				// checkSiid is already normalised, and GetAreaBySiid normalises it again; this
				// relies on zero-stripping giving the same result when applied twice.
				Area area = GetAreaBySiid(checkSiid);
				if (area != null)
				{
					// Only children of the given area are searched, so a device that exists on the
					// panel but in another area yields null.
					MapDevice device = area.ChildDevices.FirstOrDefault(delegate(MapDevice d)
					{
						return d.Siid == deviceSiid;
					});
					if (device != null)
					{
						result = device;
					}
				}
				else
				{
					result = null;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Initialize the driver
		/// </summary>
		private void Initialize()
		{
			try
			{
				// The logger is set here rather than in a field initialiser so that every
				// constructor path has it before any logging happens.
				logger = LogManager.GetLogger(typeof(Panel));

				areas = new List<Area>();
				points = new List<Point>();
				systemDevices = new List<SystemDevice>();
				outputs = new List<Output>();
				// Internal programs are addressed by list position: GetInternalProgramsOfDevice
				// maps mask bits 0x02..0x4000 to indexes 0..13, so programs must be added in
				// number order and all fourteen must exist before any point, output or system
				// device is added with a mask that sets a high bit.
				internalPrograms = new List<InternalProgram>(14);

				// These are the states the panel itself may report; allowedStates is inherited and
				// is expected to exist before Initialize runs.
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Normal);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.TamperExternal);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.TamperInternal);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Holdup);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.InstallerMode);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.FireExternal);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Trouble);
				allowedStates.Add(Ixdalin.MAP.Interface.Enums.StateType.Busy);

				// Initialize runs first in every constructor, so lists exist before XML areas are
				// added and before properties are assigned.
				Busy = false;
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		#endregion
	}
}
