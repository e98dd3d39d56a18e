/*
 * Carries the link between a user and a smartkey tag number as a comma-separated line for RPC
 * exchange. Ids are stored as Base64 text and exposed as Guid properties that convert on each
 * access, while FromString and ToString map the fields by position.
 */
using System;
using System.ComponentModel;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
	[Serializable]
	public class UserSmartkeyTag : RPCBase
	{
		private string m_DRUID;

		private string m_UserDRUID;

		private string m_SmartkeyTagNumber;

		private bool m_TagOnlyUser;

		private bool m_WasDeleted;

		public Guid Guid
		{
			get
			{
				return Base64Encoder.ConvertBase64ToGuid(m_DRUID);
			}
			set
			{
				m_DRUID = Base64Encoder.ConvertGuidToBase64(value);
			}
		}

		public Guid UserGuid
		{
			get
			{
				return Base64Encoder.ConvertBase64ToGuid(m_UserDRUID);
			}
			set
			{
				m_UserDRUID = Base64Encoder.ConvertGuidToBase64(value);
			}
		}

		public string SmartkeyTagNumber
		{
			get
			{
				return m_SmartkeyTagNumber;
			}
			set
			{
				m_SmartkeyTagNumber = value;
			}
		}

		public bool TagOnlyUser
		{
			get
			{
				return m_TagOnlyUser;
			}
			set
			{
				m_TagOnlyUser = value;
			}
		}

		[ReadOnly(true)]
		public bool WasDeleted
		{
			get
			{
				return m_WasDeleted;
			}
			set
			{
				m_WasDeleted = value;
			}
		}

		/// <summary>
		/// Positions 0 to 4 map to the id, user id, tag number, tag-only flag and deletion flag;
		/// missing trailing positions leave those fields unchanged.
		/// </summary>
		public void FromString(string value)
		{
			string[] parameters = GetParameters(value);
			if (parameters.Length > 0)
			{
				m_DRUID = RemoveQuotes(parameters[0]);
			}
			if (parameters.Length > 1)
			{
				m_UserDRUID = RemoveQuotes(parameters[1]);
			}
			if (parameters.Length > 2)
			{
				m_SmartkeyTagNumber = RemoveQuotes(parameters[2]);
			}
			if (parameters.Length > 3)
			{
				// bool.TryParse ignores case, so it reads back the upper-case TRUE or FALSE that
				// ToString writes; any other text sets the flag to false.
				bool.TryParse(RemoveQuotes(parameters[3]), out m_TagOnlyUser);
			}
			if (parameters.Length > 4)
			{
				bool.TryParse(RemoveQuotes(parameters[4]), out m_WasDeleted);
			}
		}

		public override string ToString()
		{
			return ToString(useDRUID: false);
		}

		public string ToString(bool useDRUID)
		{
			// Either branch writes four values, so WasDeleted is never included in the output.
			if (useDRUID)
			{
				return $"\"{m_DRUID}\",\"{m_UserDRUID}\",\"{m_SmartkeyTagNumber}\",{m_TagOnlyUser.ToString().ToUpper()}";
			}
			return $"\"{Guid}\",\"{UserGuid}\",\"{m_SmartkeyTagNumber}\",{m_TagOnlyUser.ToString().ToUpper()}";
		}
	}
}
