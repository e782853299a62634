// Stand-in for Microsoft.WindowsAPICodePack.Net, the wrapper of Windows' Network List Manager,
// which this machine does not have.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.WindowsAPICodePack.Net
{
    public enum NetworkCategory
    {
        Public,
        Private,
        Authenticated
    }

    [Flags]
    public enum NetworkConnectivityLevels
    {
        Connected = 1,
        Disconnected = 2,
        All = 3
    }

    public class Network
    {
        public NetworkCategory Category
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }

    public class NetworkCollection : IEnumerable<Network>
    {
        public IEnumerator<Network> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class NetworkListManager
    {
        public static NetworkCollection GetNetworks(NetworkConnectivityLevels level)
        {
            throw new NotImplementedException();
        }
    }
}
