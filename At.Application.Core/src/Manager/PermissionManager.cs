/*
 * Publishes a permission model according to whether a USB device whose DeviceID contains a fixed
 * fragment is present. The constructor scans the plug-and-play entities, starts WMI watchers for
 * entity creation and deletion, reads the device data and publishes once. After that, a matching
 * insertion re-reads the data and republishes, and a matching removal publishes null. The static
 * _dataInfo and _isDongleConnected fields carry the state between the constructor and the event
 * handlers.
 */
using System;
using System.Linq;
using System.Management;
using At.Application.Model;
using System.ComponentModel;

namespace At.Application.Core.Manager

{
    public class PermissionManager : PermissionSender

    {
        private static byte[] _dataInfo;
        private static bool _isDongleConnected;

        private static PermissionManager _current;

        public static PermissionManager Current
        {
            // Created on first access, which runs the whole constructor: two device scans and the
            // watcher start.
            get { return _current ?? (_current = new PermissionManager()); }
        }

        private PermissionManager()
        {
            // The order matters: OnCheckPermission branches on _isDongleConnected and builds the
            // model from _dataInfo, so both are set before it runs.
            _isDongleConnected = CheckDongle();
            StartWatching();
            Login();
            OnCheckPermission();
        }

        private static void Login()
        {
            _dataInfo = CheckDongle() ? HaspInfo.GetData() : null;
        }

        private static bool CheckDongle()
        {
            ManagementObjectCollection usbDevices;
            using (var managementObjectSearcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity"))
            {
                usbDevices = managementObjectSearcher.Get();
            }
            // Returns true at the first entity whose DeviceID contains the fragment. Contains is a
            // case-sensitive substring test, so any text after the fragment still matches.
            foreach (var usbDevice in usbDevices)
                if (usbDevice.Properties.Cast<PropertyData>()
                    .Any(item => item.Name == "DeviceID" && item.Value.ToString().Contains("USB\\VID_0529&PID_0003")))
                    return true;
            return false;
        }

        private BackgroundWorker _watcher;
        private void StartWatching()
        {
            _watcher = new BackgroundWorker();
            _watcher.DoWork += backgroundWorker1_DoWork;
            // DoWork only registers the two watchers and returns; their handlers then run on
            // threads other than the one that built the manager.
            _watcher.RunWorkerAsync();
        }

        private void OnCheckPermission()
        {
            if (_isDongleConnected)
            {
                Model = new PermissionModelHasp(_dataInfo);
                PermissionModelHandler?.Invoke(new PermissionModelHasp(_dataInfo));
            }
            else
            {
                Model = null;
                PermissionModelHandler?.Invoke(null);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // WITHIN 2 makes WMI poll every 2 seconds, so a plug or unplug can be reported up to
            // that long after it happens.
            ManagementEventWatcher deviceInsertedEvent = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'"));
            deviceInsertedEvent.EventArrived += new EventArrivedEventHandler(DeviceInsertedEvent);
            deviceInsertedEvent.Start();

            ManagementEventWatcher deviceRemovedEvent = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'"));
            deviceRemovedEvent.EventArrived += new EventArrivedEventHandler(DeviceRemovedEvent);
            deviceRemovedEvent.Start();
        }

        private void DeviceInsertedEvent(object sender, EventArrivedEventArgs e)
        {
            foreach (PropertyData item in ((ManagementBaseObject)e.NewEvent["TargetInstance"]).Properties)
            {
                if (item.Name == "DeviceID" && item.Value.ToString().Contains("USB\\VID_0529&PID_0003"))
                {
                    // Login runs before the flag is set so that OnCheckPermission finds refreshed
                    // _dataInfo when it builds the model.
                    Login();
                    _isDongleConnected = true;
                    OnCheckPermission();
                }
            }
        }

        private void DeviceRemovedEvent(object sender, EventArrivedEventArgs e)
        {
            foreach (PropertyData item in ((ManagementBaseObject)e.NewEvent["TargetInstance"]).Properties)
            {
                if (item.Name == "DeviceID" && item.Value.ToString().Contains("USB\\VID_0529&PID_0003"))
                {
                    // _dataInfo keeps its old value; OnCheckPermission reads it only while the
                    // flag is true, and the next insertion refreshes it through Login.
                    _isDongleConnected = false;
                    OnCheckPermission();
                }
            }
        }
    }
}
