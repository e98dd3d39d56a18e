using System;
using System.Text;
using System.Text.RegularExpressions;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.OnvifProxy;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
	/// <summary>
	/// Display list item for Onvif Event in main views. (Monitor Events view)
	/// </summary>
	public class OnvifEventListItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OnvifEventListItem"/> class.
		/// </summary>
		/// <param name="onvifEvent">The Onvif event.</param>
		/// <exception cref="Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuardException"></exception>
		public OnvifEventListItem( OnvifEventMessage onvifEvent )
		{
			ArgumentGuard.VerifyNullObject( onvifEvent, "onvifEvent" );
			OnvifEvent = onvifEvent;
			// Strips every namespace prefix (a word followed by a colon), so
			// "tns1:RuleEngine/tnsx:Motion" shows as "RuleEngine/Motion". This is computed once
			// here, so a later change to the topic name is not reflected.
			TopicDisplayName = Regex.Replace( OnvifEvent.TopicName, @"\w+:", string.Empty );
		}

		/// <summary>
		/// Gets the date time.
		/// </summary>
		/// <value>
		/// The date time.
		/// </value>
		public DateTime DateTime
		{
			get { return OnvifEvent.DateTime; }
		}

		/// <summary>
		/// Gets the topic.
		/// </summary>
		/// <value>
		/// The topic.
		/// </value>
		public string Topic
		{
			get { return OnvifEvent.TopicName; }
		}

		/// <summary>
		/// Gets the topic display name.
		/// </summary>
		/// <value>
		/// The topic display name.
		/// </value>
		public string TopicDisplayName { get; }

		/// <summary>
		/// Gets the source in format: Name1 : Value 1 \n ...
		/// </summary>
		/// <value>
		/// The source.
		/// </value>
		public string Source
		{
			get
			{
				var sb = new StringBuilder();
				foreach ( var sourceItem in OnvifEvent.Sources )
				{
					sb.AppendLine( sourceItem.Name + " : " + sourceItem.Value );
				}

				// When the event has no sources, this returns null rather than an empty string.
				if ( sb.Length == 0 )
				{
					return null;
				}

				// AppendLine leaves a trailing line break, so it is trimmed here and the last
				// entry does not show an empty line under it.
				return sb.ToString().TrimEnd( new[] {'\n', '\r'} );
			}
		}

		/// <summary>
		/// Gets the data in format: Name1 : Value 1 \n ...
		/// </summary>
		/// <value>
		/// The data.
		/// </value>
		public string Data
		{
			get
			{
				var sb = new StringBuilder();
				// This is rebuilt on every read, so data items added after construction still
				// appear.
				foreach ( var sourceItem in OnvifEvent.Data )
				{
					sb.AppendLine( sourceItem.Name + " : " + sourceItem.Value );
				}

				// When the event has no data items, this returns null rather than an empty string.
				if ( sb.Length == 0 )
				{
					return null;
				}

				return sb.ToString().TrimEnd( new[] {'\n', '\r'} );
			}
		}

		/// <summary>
		/// Gets the onvif event.
		/// </summary>
		/// <value>
		/// The onvif event.
		/// </value>
		public OnvifEventMessage OnvifEvent { get; private set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return string.Format( "Onvif Event: {{Topic: {0}, DateTime:{1}}}", Topic, DateTime );
		}
	}
}
