/*
 * Declares a GUID-tagged interface for registering the assembly at a given path for COM.
 */
using System.Runtime.InteropServices;

namespace ObjectDockSDK.Registration
{
    [GuidAttribute("6F2F4A2A-0C98-4ceb-96A0-5C59FFB33FA2")]
    public interface IRegisterInterface
    {
        bool RegisterDll(string path);    
    }
}
