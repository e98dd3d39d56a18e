/*
 * Carries one smartkey user permission as a comma-separated line for RPC exchange. Ids are held as
 * Base64 text and exposed as Guid properties that convert on every get and set. FromString fills
 * the fields in order from the parsed parameters, and ToString writes them back, either as the raw
 * Base64 ids or as Guid text.
 */
using System;
using System.ComponentModel;
using Ixdalin.MAP.Core;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
	[Serializable]
	public class SmartkeyUserPermission : RPCBase
	{
		private string m_DRUID;

		private string m_Name;

		private string m_SmartkeyTimeGroupDRUID;

		private SmartkeyArmAuthorityTypes m_ArmAuthority;

		private SmartkeyDisarmAuthorityTypes m_DisarmAuthority;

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

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public Guid SmartkeyTimeGroupGuid
		{
			get
			{
				return Base64Encoder.ConvertBase64ToGuid(m_SmartkeyTimeGroupDRUID);
			}
			set
			{
				m_SmartkeyTimeGroupDRUID = Base64Encoder.ConvertGuidToBase64(value);
			}
		}

		public SmartkeyArmAuthorityTypes ArmAuthority
		{
			get
			{
				return m_ArmAuthority;
			}
			set
			{
				m_ArmAuthority = value;
			}
		}

		public SmartkeyDisarmAuthorityTypes DisarmAuthority
		{
			get
			{
				return m_DisarmAuthority;
			}
			set
			{
				m_DisarmAuthority = value;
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
		/// Each field is set only if its position exists, so a short input leaves the later fields
		/// at their previous values; quotes are stripped before any parsing.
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
				m_Name = RemoveQuotes(parameters[1]);
			}
			if (parameters.Length > 2)
			{
				m_SmartkeyTimeGroupDRUID = RemoveQuotes(parameters[2]);
			}
			if (parameters.Length > 3)
			{
				// If the text is not a number, armAuthority stays 0 and the authority becomes the enum's
				// zero value.
				int armAuthority = 0;
				int.TryParse(RemoveQuotes(parameters[3]), out armAuthority);
				m_ArmAuthority = (SmartkeyArmAuthorityTypes)armAuthority;
			}
			if (parameters.Length > 4)
			{
				int disarmAuthority = 0;
				int.TryParse(RemoveQuotes(parameters[4]), out disarmAuthority);
				m_DisarmAuthority = (SmartkeyDisarmAuthorityTypes)disarmAuthority;
			}
			if (parameters.Length > 5)
			{
				// bool.TryParse ignores case and writes false on failure, so any text other than
				// true or false clears the flag.
				bool.TryParse(RemoveQuotes(parameters[5]), out m_WasDeleted);
			}
		}

		public override string ToString()
		{
			return ToString(useDRUID: false);
		}

		/// <summary>
		/// For example, arm authority 1 and disarm authority 2 give "…","Name","…",1,2. The
		/// authorities are written as integers, and WasDeleted is not written.
		/// </summary>
		public string ToString(bool useDRUID)
		{
			return $"\"{(useDRUID ? m_DRUID : Guid.ToString())}\",\"{m_Name}\",\"{(useDRUID ? m_SmartkeyTimeGroupDRUID : SmartkeyTimeGroupGuid.ToString())}\",{(int)m_ArmAuthority},{(int)m_DisarmAuthority}";
		}
	}
}
