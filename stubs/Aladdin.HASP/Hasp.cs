// Stand-in for the HASP licence dongle library (a device and licence check that cannot be had here).
// It always answers that no key is present: Login never succeeds and no file can be read.
using System;

namespace Aladdin.HASP
{
  public enum HaspStatus
  {
    StatusOk = 0,
    HaspNotFound = 7
  }

  public enum FeatureOptions
  {
    Default,
    NotRemote
  }

  public enum HaspFileId
  {
    ReadWrite
  }

  public class HaspFeature
  {
    public static HaspFeature FromFeature(int feature) => new HaspFeature();

    public void SetOptions(FeatureOptions add, FeatureOptions remove)
    {
    }
  }

  public class Hasp
  {
    public Hasp(HaspFeature feature)
    {
    }

    /// <summary>No dongle is ever attached here.</summary>
    public HaspStatus Login(string vendorCode) => HaspStatus.HaspNotFound;

    public HaspFile GetFile(HaspFileId fileId) => new HaspFile();
  }

  public class HaspFile
  {
    public HaspStatus Read(byte[] data, int offset, int count) => HaspStatus.HaspNotFound;
  }
}
