using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Texts of a resource set (e.g. "Languages.Communication") embedded in the assembly that
    /// creates the manager, in the current UI culture (neutral texts where no translation is).
    /// </summary>
    public class GlobalizedResourceManager
    {
        private readonly ResourceManager m_ResourceManager;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GlobalizedResourceManager(string baseName)
        {
            m_ResourceManager = new ResourceManager(baseName, Assembly.GetCallingAssembly());
        }

        public string GetString(string name)
        {
            return m_ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
