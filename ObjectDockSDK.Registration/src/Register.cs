using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ObjectDockSDK.Registration
{
    [GuidAttribute("CA3ED339-5AA4-4cfd-BA5E-6E9FD52478F3")]
    public class Register : IRegisterInterface
    {
        public bool RegisterDll(string path)
        {
            try
            {
                AppDomain domain = AppDomain.CurrentDomain;
                // The handler must be attached before LoadFrom so a dependency on the helper
                // library can be resolved while the plugin loads and registers. It is attached once
                // however many times this is called.
                domain.AssemblyResolve -= new ResolveEventHandler(AssemblyResolve);
                domain.AssemblyResolve += new ResolveEventHandler(AssemblyResolve);

                Assembly assembly = Assembly.LoadFrom(path);
                RegistrationServices regAsm = new RegistrationServices();
                return regAsm.RegisterAssembly(assembly, AssemblyRegistrationFlags.SetCodeBase);
            }
            catch (Exception)
            {
                // Any load or registration failure becomes false, so the COM caller gets a result
                // instead of an exception.
                return false;
            }
        }

        private static Assembly AssemblyResolve(Object sender, ResolveEventArgs args)
        {

            if (args.Name == "NetDockletHelper, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c9fbd721cea0951b")
            {

                // If this key or its CodeBase value is absent, the resulting exception ends
                // registration with false.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\{8FD8EDF3-A8F4-45CD-97E6-28254FCA70AB}\\InprocServer32\\1.0.0.0");
                Assembly assembly = Assembly.LoadFrom((string)key.GetValue("CodeBase"));
                key.Close();
                return assembly;
            }

            // Null lets other names fall back to default resolution.
            return null;
        }
    }
}
