/*
 * Installs an AppDomain.AssemblyResolve handler that supplies three libraries from resources
 * embedded in the executing assembly instead of from disk. SetHandler has to run before any code
 * needs a type from those libraries, because the runtime raises the event only when its normal
 * probing fails. The handler then returns a copy already loaded, loads the matching embedded DLL
 * from its bytes, or gives up.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CSharpAPI
{
    static class ModuleInitializer
    {
        internal static void SetHandler()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // A copy loaded here before is handed back, so each assembly loads once and its
                // types stay the same for every assembly that asks for it.
                foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                    if (loaded.FullName == args.Name)
                        return loaded;
                // Matching is by substring of the requested display name, so any version or
                // culture of a name containing GalteMex maps to the same embedded DLL.
                if (args.Name.IndexOf("GalteMex") != -1)
                {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CSharpAPI.Misc.GalteMex.ActiveDirectory.Library.dll"))
                    {
                        byte[] data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);

                        return Assembly.Load(data);
                    }
                }
                else if (args.Name.IndexOf("Web.Helpers") != -1)
                {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CSharpAPI.Misc.System.Web.Helpers.dll"))
                    {
                        byte[] data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);

                        return Assembly.Load(data);
                    }
                }
                else if (args.Name.IndexOf("log4net") != -1)
                {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CSharpAPI.Misc.log4net.dll"))
                    {
                        byte[] data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);

                        return Assembly.Load(data);
                    }
                }
                // Returning null lets resolution fail as it would without the handler, so the
                // loader reports the assembly as missing.
                return null;
            };
        }
    }
}
