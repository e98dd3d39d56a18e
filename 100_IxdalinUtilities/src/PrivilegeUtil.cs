using System.Linq;
using System.Security.Principal;
using Ixdalin.Win32;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Привилегии
	/// </summary>
	public static class PrivilegeUtil
	{
		/// <summary>
		/// Определение параметра, относящегося к смене часового пояса
		/// </summary>
		public const string SeTimeZonePrivilegeName = "SeTimeZonePrivilege";

        /// <summary>
        /// Активация привилегий
        /// </summary>
        /// <param name="privilege"></param>
        /// <returns></returns>
        public static bool EnablePrivilege(string privilege)
		{
			return SetPrivilege(privilege, true);
		}

		/// <summary>
		/// Отключить привилегию
		/// </summary>
		/// <param name="privilege"></param>
		/// <returns></returns>
		public static bool DisablePrivilege(string privilege)
		{
			return SetPrivilege(privilege, false);
		}

		/// <summary>
		/// true only means no call threw; the Win32 return values are not examined.
		/// </summary>
		private static bool SetPrivilege(string privilege, bool isEnable)
		{
			try
			{
				// getting token
				int token = 0;
				var tokenPrivilege = new TOKEN_PRIVILEGE();
				var lpLuid = new LARGE_INTEGER();
				AdvApi.OpenProcessToken(Kernel.GetCurrentProcess(), 40, ref token);

				AdvApi.LookupPrivilegeValue(null, privilege, ref lpLuid);
				// Exactly one privilege is adjusted per call.
				tokenPrivilege.PrivilegeCount = 1;
				var attr = new LUID_AND_ATTRIBUTES();
				// When disabling, Attributes stays 0.
				if (isEnable)
				{
					attr.Attributes = 2;
				}
				attr.pLuid = new LUID {HighPart = lpLuid.highpart, LowPart = lpLuid.lowpart};
				tokenPrivilege.Privilege = attr;
				AdvApi.AdjustTokenPrivileges(token, 0, ref tokenPrivilege, 1024, 0, 0);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Запуск от имени администратора с определением типов пользователей (Well known user types)
		/// </summary>
		/// <returns></returns>
		public static bool IsRunAsAdministrator()
		{
			var userWindov = WindowsIdentity.GetCurrent();
			if (userWindov == null)
			{
				return false;
			}
			// Checks only the token's group SIDs; the user's own SID is not examined. Either
			// administrator SID is enough.
			foreach (SecurityIdentifier sid in userWindov.Groups.OfType<SecurityIdentifier>())
			{
				if (sid.IsWellKnown(WellKnownSidType.AccountAdministratorSid))
				{
					return true;
				}
				if (sid.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid))
				{
					return true;
				}
			}
			return false;
		}
	}
}
