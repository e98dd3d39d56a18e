using System;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Pictures shown for fire panels and for the fire system that holds them.
    /// </summary>
    internal static class PanelInfoProvider
    {
        private const string ModularImageName = "ModularPanel.png";

        /// <summary>
        /// Picture of a modular panel (file name and PNG bytes), read once from the assembly.
        /// </summary>
        public static readonly Tuple<string, byte[]> ModularImage = Tuple.Create(ModularImageName, ReadImage(ModularImageName));

        private static byte[] ReadImage(string name)
        {
            var assembly = typeof(PanelInfoProvider).Assembly;
            using var stream = assembly.GetManifestResourceStream(typeof(PanelInfoProvider).Namespace + ".Images." + name);
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
