// Stand-in for Microsoft.WindowsAPICodePack.Net, the wrapper of Windows' Network List Manager,
// which this machine does not have. Each adapter that is up and is not a loopback is one
// network; its category is kept where Windows keeps it, as a value under
// HKCU\SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Profiles\<adapter>
// (0 Public, 1 Private, 2 Authenticated; Private where none is set).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.Win32;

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
        internal const string ProfilesKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Profiles\";
        private readonly string name;

        internal Network(string name)
        {
            this.name = name;
        }

        public NetworkCategory Category
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProfilesKey + name))
                {
                    object category = key == null ? null : key.GetValue("Category");
                    return category == null ? NetworkCategory.Private : (NetworkCategory)Convert.ToInt32(category);
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProfilesKey + name))
                {
                    key.SetValue("Category", (int)value, RegistryValueKind.DWord);
                }
            }
        }
    }

    public class NetworkCollection : IEnumerable<Network>
    {
        private readonly List<Network> networks;

        internal NetworkCollection(IEnumerable<Network> networks)
        {
            this.networks = networks.ToList();
        }

        public IEnumerator<Network> GetEnumerator()
        {
            return networks.GetEnumerator();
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
            IEnumerable<NetworkInterface> adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Where(adapter => ((adapter.OperationalStatus == OperationalStatus.Up
                    ? NetworkConnectivityLevels.Connected : NetworkConnectivityLevels.Disconnected) & level) != 0);
            return new NetworkCollection(adapters.Select(adapter => new Network(adapter.Name)));
        }
    }
}
