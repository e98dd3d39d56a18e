/*
 * Forwards .NET event subscriptions for three object-tracker events to a COM connection point. The
 * constructor keeps the source object as a connection-point container, and the first add call
 * looks up the connection point through Init. Each add advises a new sink helper, stores its
 * cookie and one delegate, and keeps it in a list. Each remove finds the first helper holding an
 * equal delegate, unadvises it, and releases the connection point once the list empties, so a
 * later add runs Init again. All add and remove calls lock on this instance.
 */
namespace Ixdalin.VideoSDK.CameoLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using ComTypes = System.Runtime.InteropServices.ComTypes;

	internal sealed partial class _IObjectTrackerEvents_EventProvider : _IObjectTrackerEvents_Event , IDisposable
	{
		private	System.Runtime.InteropServices.ComTypes.IConnectionPointContainer	m_ConnectionPointContainer ;
		private	ArrayList											m_aEventSinkHelpers ;
		private	System.Runtime.InteropServices.ComTypes.IConnectionPoint			m_ConnectionPoint ;

		private	void Init ( )
		{
			ComTypes.IConnectionPoint	aConnectionPoint		=	null ;
			// The 16 bytes form the interface ID of the outgoing event interface that the
			// container is asked for.
			Guid							IID_Ix	=	new Guid ( new byte [ ] { 217 , 193 , 205 , 130 , 89 , 202 , 155 , 65 , 190 , 126 , 165 , 132 , 161 , 237 , 124 , 239 } ) ; 
			// Depends on m_ConnectionPointContainer having been set by the constructor.
			m_ConnectionPointContainer.FindConnectionPoint ( ref IID_Ix , out aConnectionPoint ) ;
			m_ConnectionPoint		=	(ComTypes.IConnectionPoint) aConnectionPoint ;
			// A fresh list is made on each Init, because the last removal sets the list to null.
			m_aEventSinkHelpers		=	new ArrayList ( ) ;
		}

		public	void add_ObjectTracked ( _IObjectTrackerEvents_ObjectTrackedEventHandler handler )
		{
			lock ( this )
			{
				if ( m_ConnectionPoint == null )
					Init ( ) ;
				
				_IObjectTrackerEvents_SinkHelper	aSinkHelper	= new _IObjectTrackerEvents_SinkHelper ( ) ;
				Int32							dwCookie	= 0 ;
				// Advise returns a cookie that identifies this sink. It is kept on the helper so
				// that Unadvise can detach exactly this sink later.
				m_ConnectionPoint.Advise ( aSinkHelper , out dwCookie ) ;
				aSinkHelper.m_dwCookie					= dwCookie ;
				// Only this event's delegate is set. The other delegate fields on the helper stay
				// null, so the remove methods for other events skip this helper.
				aSinkHelper.m_ObjectTrackedDelegate	= handler ;
				m_aEventSinkHelpers.Add ( aSinkHelper ) ;
			}
		}

		public	void remove_ObjectTracked ( _IObjectTrackerEvents_ObjectTrackedEventHandler handler )
		{
			lock ( this )
			{
				if ( m_aEventSinkHelpers != null )
				{
					Int32	dwEventSinkHelperCount	= m_aEventSinkHelpers.Count ;
					// The count is read once before the loop, which is sound only because each
					// removal is followed by a break.
					for ( Int32 dwEventSinkHelper = 0 ; dwEventSinkHelper < dwEventSinkHelperCount ; dwEventSinkHelper ++ )
					{
						_IObjectTrackerEvents_SinkHelper helper	= (_IObjectTrackerEvents_SinkHelper) m_aEventSinkHelpers[dwEventSinkHelper] ;
						// Only the first equal handler is removed, so a handler added twice needs
						// two remove calls.
						if ( helper.m_ObjectTrackedDelegate != null &&
							 helper.m_ObjectTrackedDelegate.Equals ( handler ) )
						{
							m_aEventSinkHelpers.RemoveAt ( dwEventSinkHelper ) ;
							m_ConnectionPoint.Unadvise ( helper.m_dwCookie ) ;
							// The count was taken before RemoveAt, so a value of 1 means the list
							// is now empty. For example, with one helper the count is 1, and after
							// removal the connection point is released and both fields are
							// cleared.
							if ( dwEventSinkHelperCount <= 1 )
							{
								Marshal.ReleaseComObject ( m_ConnectionPoint ) ;
								m_ConnectionPoint			= null ;
								m_aEventSinkHelpers		= null ;
							}
							break ;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same advise pattern as add_ObjectTracked, but the helper carries only the untracked
		/// delegate.
		/// </summary>
		public	void add_ObjectUntracked ( _IObjectTrackerEvents_ObjectUntrackedEventHandler handler )
		{
			lock ( this )
			{
				if ( m_ConnectionPoint == null )
					Init ( ) ;
				
				_IObjectTrackerEvents_SinkHelper	aSinkHelper	= new _IObjectTrackerEvents_SinkHelper ( ) ;
				Int32							dwCookie	= 0 ;
				m_ConnectionPoint.Advise ( aSinkHelper , out dwCookie ) ;
				aSinkHelper.m_dwCookie					= dwCookie ;
				aSinkHelper.m_ObjectUntrackedDelegate	= handler ;
				m_aEventSinkHelpers.Add ( aSinkHelper ) ;
			}
		}

		public	void remove_ObjectUntracked ( _IObjectTrackerEvents_ObjectUntrackedEventHandler handler )
		{
			lock ( this )
			{
				if ( m_aEventSinkHelpers != null )
				{
					Int32	dwEventSinkHelperCount	= m_aEventSinkHelpers.Count ;
					for ( Int32 dwEventSinkHelper = 0 ; dwEventSinkHelper < dwEventSinkHelperCount ; dwEventSinkHelper ++ )
					{
						_IObjectTrackerEvents_SinkHelper helper	= (_IObjectTrackerEvents_SinkHelper) m_aEventSinkHelpers[dwEventSinkHelper] ;
						if ( helper.m_ObjectUntrackedDelegate != null &&
							 helper.m_ObjectUntrackedDelegate.Equals ( handler ) )
						{
							m_aEventSinkHelpers.RemoveAt ( dwEventSinkHelper ) ;
							m_ConnectionPoint.Unadvise ( helper.m_dwCookie ) ;
							if ( dwEventSinkHelperCount <= 1 )
							{
								Marshal.ReleaseComObject ( m_ConnectionPoint ) ;
								m_ConnectionPoint			= null ;
								m_aEventSinkHelpers		= null ;
							}
							break ;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same advise pattern, but the helper carries only the lost delegate.
		/// </summary>
		public	void add_ObjectLost ( _IObjectTrackerEvents_ObjectLostEventHandler handler )
		{
			lock ( this )
			{
				if ( m_ConnectionPoint == null )
					Init ( ) ;
				
				_IObjectTrackerEvents_SinkHelper	aSinkHelper	= new _IObjectTrackerEvents_SinkHelper ( ) ;
				Int32							dwCookie	= 0 ;
				m_ConnectionPoint.Advise ( aSinkHelper , out dwCookie ) ;
				aSinkHelper.m_dwCookie					= dwCookie ;
				aSinkHelper.m_ObjectLostDelegate	= handler ;
				m_aEventSinkHelpers.Add ( aSinkHelper ) ;
			}
		}

		public	void remove_ObjectLost ( _IObjectTrackerEvents_ObjectLostEventHandler handler )
		{
			lock ( this )
			{
				if ( m_aEventSinkHelpers != null )
				{
					Int32	dwEventSinkHelperCount	= m_aEventSinkHelpers.Count ;
					for ( Int32 dwEventSinkHelper = 0 ; dwEventSinkHelper < dwEventSinkHelperCount ; dwEventSinkHelper ++ )
					{
						_IObjectTrackerEvents_SinkHelper helper	= (_IObjectTrackerEvents_SinkHelper) m_aEventSinkHelpers[dwEventSinkHelper] ;
						if ( helper.m_ObjectLostDelegate != null &&
							 helper.m_ObjectLostDelegate.Equals ( handler ) )
						{
							m_aEventSinkHelpers.RemoveAt ( dwEventSinkHelper ) ;
							m_ConnectionPoint.Unadvise ( helper.m_dwCookie ) ;
							if ( dwEventSinkHelperCount <= 1 )
							{
								Marshal.ReleaseComObject ( m_ConnectionPoint ) ;
								m_ConnectionPoint			= null ;
								m_aEventSinkHelpers		= null ;
							}
							break ;
						}
					}
				}
			}
		}

		public	_IObjectTrackerEvents_EventProvider ( Object objInstance )
		{
			// The cast throws InvalidCastException if objInstance does not implement
			// IConnectionPointContainer. No connection point is looked up until the first add
			// call.
			m_ConnectionPointContainer	= (ComTypes.IConnectionPointContainer) objInstance ;
		}
		#region IDisposable メンバ

		public void Dispose()
		{
			// Only suppresses finalization. Sinks are detached through the remove methods alone.
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
