/*
 * Reads a 48-byte block from the read/write memory of a HASP key. Each GetData call logs in again
 * to feature 5 with the stored vendor code, refuses remote keys, and copies the file into _data
 * before returning it. Any failure is logged and leaves _data null, so callers must check for
 * null.
 */
using Aladdin.HASP;
using At.Application.Core.Manager;
using At.Application.Core.Properties;
using System;

namespace At.Application.Core
{
    internal static class HaspInfo
    {
        private static byte[] _data;

        private static void HaspLogin()
        {
            try
            {
                HaspFeature feature = HaspFeature.FromFeature(5);
                feature.SetOptions(FeatureOptions.NotRemote, FeatureOptions.Default);
                Hasp hasp = new Hasp(feature);
                // A failed login throws inside the same try, so it ends in the catch below, and
                // GetData returns null rather than throwing.
                HaspStatus status = hasp.Login(_vendor);
                if (status != HaspStatus.StatusOk)
                {
                    throw new VendorLoginException("VENDOR: Niewłasciwy klucz HASP");
                }                
                    HaspFile file = hasp.GetFile(HaspFileId.ReadWrite);                
                    byte[] data = new byte[48];
                    file.Read(data, 0, data.Length);
                    _data = new byte[data.Length];
                    Array.Copy(data, _data, data.Length);
            }
            catch (Exception e)
            {
                _data = null;
                LoggerManager.Current.ExeptionLogSend(e, e);
            }
        }

        public static byte[] GetData()
        {
            HaspLogin();
            return _data;
        }


        // Vendor Code
        private static string _vendor = "YOUR_HASP_VENDOR_CODE";
    }
}
