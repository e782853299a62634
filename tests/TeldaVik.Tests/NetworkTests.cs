using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Net;
using TeldaVik;
using TeldaVikClient.Utilities;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>The network category and the Hotspot tab, on the Network List Manager and wlanapi stand-ins.</summary>
    [Collection("App")]
    public class NetworkTests
    {
        private readonly App app;

        public NetworkTests(App app)
        {
            this.app = app;
        }

        private static void SetCategory(NetworkCategory category)
        {
            foreach (Network network in NetworkListManager.GetNetworks(NetworkConnectivityLevels.Connected))
            {
                network.Category = category;
            }
        }

        private static int DiscoverFlags()
        {
            using (Phone phone = new Phone())
            {
                // Field 1 of the Discover answer holds the flags as an integer.
                return int.Parse(phone.Ask("Discover").Split('|')[1]);
            }
        }

        [Fact]
        public void CategoryDecidesTheDiscoverFlagsAndAPublicNetworkTurnsPrivate()
        {
            Assert.NotEmpty(NetworkListManager.GetNetworks(NetworkConnectivityLevels.Connected));
            try
            {
                SetCategory(NetworkCategory.Private);
                Assert.Equal(0, DiscoverFlags());

                SetCategory(NetworkCategory.Authenticated);
                Assert.Equal((int)NetworkHandlerCommon.DiscoverResultFlag.IsDomainNetwork, DiscoverFlags());
                bool isDomain, isPublic;
                NetworkHandler.GetNetworkType(out isDomain, out isPublic, false);
                Assert.True(isDomain);

                SetCategory(NetworkCategory.Public);
                Assert.Equal((int)NetworkHandlerCommon.DiscoverResultFlag.IsPublicNetwork, DiscoverFlags());
                // GetIPAddress turns a public network private and logs the change.
                app.Call("GetIPAddress");
                foreach (Network network in NetworkListManager.GetNetworks(NetworkConnectivityLevels.Connected))
                {
                    Assert.Equal(NetworkCategory.Private, network.Category);
                }
                Assert.Contains("Changed network type to private", App.Log());
            }
            finally
            {
                // Undoes the category changes for later tests. Passing false means a missing key
                // is not an error.
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList", false);
            }
        }

        [Fact]
        public void HotspotStartsAndStopsThroughTheWiFiService()
        {
            // Later checks rely on the hotspot being stopped and keyed with these ten characters
            // at the start.
            Assert.Equal("Stopped", app.UI(() => app.Field<Label>("lbHotspotStatus").Text));
            Assert.Equal("1234567890", app.UI(() => app.Field<TextBox>("tbHotspotKey").Text));
            Assert.Equal("1234567890", App.Key().GetValue("HotspotKey"));

            app.UI(() => app.Field<TabControl>("tabControl1").SelectedTab = app.Field<TabPage>("tabHotspot"));
            long mark = App.Mark();
            app.Call("btHotspot_Click", null, EventArgs.Empty);
            string report = App.WaitForStandIns(mark, "WlanHostedNetworkStartUsing");
            Assert.Contains("WlanHostedNetworkSetSecondaryKey key=1234567890 passphrase=1 persistent=1", report);
            Assert.Contains("WlanHostedNetworkSetProperty ssid=PC REMOTE - " + App.Machine + " max_peers=10", report);
            App.WaitUntil(() => app.UI(() => app.Field<Label>("lbHotspotStatus").Text) == "Running");
            try
            {
                bool isSupported, isRunning;
                HotspotHandler.GetStatus(out isSupported, out isRunning);
                Assert.True(isSupported && isRunning);
                Assert.Equal("Stop Hotspot", app.UI(() => app.Field<Button>("btHotspot").Text));
                Assert.Equal("192.168.173.1 (Hotspot IP)", app.UI(() => app.Field<Label>("lbIPValue").Text));
                Assert.True(app.UI(() => app.Field<Label>("lbHotspotWarning").Visible));
                using (Phone phone = new Phone())
                {
                    // Field 8 holds the connect flags, and only the hotspot flag is set.
                    Assert.Equal((int)NetworkHandlerCommon.ConnectResultFlag.IsHotspotRunning, int.Parse(phone.Connect("").Split('|')[8]));
                }
            }
            finally
            {
                // Stopped again here so that other tests start from the "Stopped" state.
                app.Call("btHotspot_Click", null, EventArgs.Empty);
                App.WaitUntil(() => app.UI(() => app.Field<Label>("lbHotspotStatus").Text) == "Stopped");
            }
            Assert.Equal("Start Hotspot", app.UI(() => app.Field<Button>("btHotspot").Text));
            Assert.False(app.UI(() => app.Field<Label>("lbHotspotWarning").Visible));
            Assert.False(HotspotHandler.IsRunning);
        }

        [Fact]
        public void HotspotKeyMustBeTenCharacters()
        {
            app.UI(() => app.Field<TextBox>("tbHotspotKey").Text = "123456789");
            try
            {
                // Nine characters are refused with a dialog, and the hotspot stays off.
                Assert.Equal("Key must be of 10 characters long.", app.Dialog(() => app.Call("btHotspot_Click", null, EventArgs.Empty)));
                Assert.False(HotspotHandler.IsRunning);
            }
            finally
            {
                app.UI(() => app.Field<TextBox>("tbHotspotKey").Text = "1234567890");
            }
        }

        [Fact]
        public void HotspotDisabledInTheRegistryHidesTheTab()
        {
            TabControl tabs = app.Field<TabControl>("tabControl1");
            TabPage hotspot = app.Field<TabPage>("tabHotspot");
            // The tab is put back at its old position afterwards.
            int index = app.UI(() => tabs.TabPages.IndexOf(hotspot));
            using (RegistryKey key = App.Key())
            {
                key.SetValue("Hotspot", "Disable");
                try
                {
                    app.Call("InitializeHotspotTab", key);
                    Assert.False(app.UI(() => tabs.TabPages.Contains(hotspot)));
                }
                finally
                {
                    key.DeleteValue("Hotspot");
                    app.UI(() => tabs.TabPages.Insert(index, hotspot));
                }
            }
        }

        /// <summary>
        /// Builds a hosted-network state change in unmanaged memory, in the form a wlanapi
        /// notification takes. The memory is freed only after OnNotification has returned.
        /// </summary>
        private static void Notify(HotspotHandler.WLAN_HOSTED_NETWORK_STATE oldState, HotspotHandler.WLAN_HOSTED_NETWORK_STATE newState)
        {
            HotspotHandler.WLAN_HOSTED_NETWORK_STATE_CHANGE change = new HotspotHandler.WLAN_HOSTED_NETWORK_STATE_CHANGE { OldState = oldState, NewState = newState };
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(change));
            try
            {
                Marshal.StructureToPtr(change, data, false);
                HotspotHandler.WLAN_NOTIFICATION_DATA notification = new HotspotHandler.WLAN_NOTIFICATION_DATA
                {
                    notificationSource = HotspotHandler.WLAN_NOTIFICATION_SOURCE.HNWK,
                    notificationCode = (int)HotspotHandler.WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_state_change,
                    dataSize = Marshal.SizeOf(change),
                    dataPtr = data,
                };
                typeof(HotspotHandler).GetMethod("OnNotification", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { notification, IntPtr.Zero });
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }

        [Fact]
        public void NotificationsThatAreNoStopFromRunningAreIgnored()
        {
            HotspotHandler.IsRunning = true;
            try
            {
                // Only a change from active to unavailable counts as a stop. The other transitions
                // must leave IsRunning set.
                Notify(HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active, HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active);
                Notify(HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable, HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_idle);
                Notify(HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_idle, HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable);
                Assert.True(HotspotHandler.IsRunning);

                Notify(HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active, HotspotHandler.WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable);
                Assert.False(HotspotHandler.IsRunning);
                Assert.Equal("Stopped", app.UI(() => app.Field<Label>("lbHotspotStatus").Text));
            }
            finally
            {
                HotspotHandler.IsRunning = false;
            }
        }
    }
}
