using System.Reflection;
using System.Runtime.CompilerServices;

namespace ObjectDockSDK.Utils
{
    /// <summary>
    /// Reads a docklet's description from its own assembly.
    /// </summary>
    public static class AssemblyData
    {
        /// <summary>
        /// Fills in the calling assembly's title, company, version (major × 100 + minor) and description.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetInformation(ref string name, ref string author, ref int version, ref string notes)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            name = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
            author = assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            notes = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
            System.Version v = assembly.GetName().Version;
            version = v.Major * 100 + v.Minor;
        }
    }
}
