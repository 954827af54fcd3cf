using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Models;

namespace Shared.Common.Utilities
{
  /// <summary>
  /// This helper provides some methods for get antivirus information of client machine.
  /// </summary>

  public class AntivirusHelper: IAntivirusHelper
  {
    /// <summary>
    /// Each helper instance owns its own handler. Exceptions during detection are reported here and
    /// never rethrown to the caller.
    /// </summary>
    private readonly IExceptionHandler _exceptionHandler = new ExceptionHandler();
    
    /// <summary>
    /// Retrive the collection of antivirus product(s).
    /// </summary>
    /// <returns></returns>
    public List<AntiVirusData> GetAntiViruses()
    {
      // Always returned, even on failure, so callers get an empty list rather than null.
      List<AntiVirusData> antiVirusList = new List<AntiVirusData>();

      // A major version of 6 or more (Vista on) selects SecurityCenter2; older versions use the
      // legacy SecurityCenter namespace.
      bool isVistaOrNewer = Environment.OSVersion.Platform == PlatformID.Win32NT &&
                            Environment.OSVersion.Version.Major >= 6;
      // Example: machine name PC1 with a major version of 6 gives \\PC1\root\SecurityCenter2.
      string wmiNamespace = "\\\\" + Environment.MachineName + (isVistaOrNewer ? "\\root\\SecurityCenter2" : "\\root\\SecurityCenter");
      
      try
      {
        // Any WMI failure, such as a missing namespace or access being denied, is caught below and
        // yields the empty list.
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiNamespace, "SELECT * FROM AntivirusProduct"))
        using (ManagementObjectCollection products = searcher.Get())
        {
          if (products.Count > 0)
          {
            foreach (ManagementBaseObject managementBaseObject in products)
            {
              using (managementBaseObject)
              {
                // A missing productState is treated as 0. A non-numeric value throws and abandons the
                // rest of the enumeration.
                int state = int.Parse(managementBaseObject["productState"]?.ToString() ?? "0");
                // State is filled only on the SecurityCenter2 path and CompanyName only on the legacy
                // path. The other field is always an empty string.
                antiVirusList.Add(new AntiVirusData
                                  {
                                    ProductName = managementBaseObject["displayName"].ToString(),
                                    State = isVistaOrNewer ? GetAvInfoFromState(state) : string.Empty,
                                    CompanyName = (!isVistaOrNewer) ? (managementBaseObject["companyName"].ToString()) : string.Empty
                                  });
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Products already added before the failure are kept and returned.
        _exceptionHandler.HandleException(ex);
      }
      
      return antiVirusList;
    }

    /// <summary>
    /// Retrive the antivirus status with it description.
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private string GetAvInfoFromState(int state)
    {
      // Builds a comma-terminated list of matching descriptions, for example "Antivirus,Scanner is
      // on,".
      StringBuilder stateInfo = new StringBuilder();
      // Values come back in ascending numeric order, which fixes the order of the output text.
      int[] avStates = (int[]) Enum.GetValues(typeof (_WSC_AV_INFO));

      foreach (int avState in avStates)
      {
        string stateName = ((_WSC_AV_INFO) avState).ToString();
        string stateDescription = ((_WSC_AV_INFO) avState).ToDescriptionString();

        // Members whose names end in _MASK are reported when none of their bits are set. All other
        // flags are reported when any of their bits is set.
        if (stateName.EndsWith("_MASK"))
        {
          // Example: state 0x00041000 has no bits in 0xFF, so "Definations are up to date" is
          // appended.
          if ((state & avState) == 0)
            stateInfo.Append(stateDescription + ",");
        }
        else
        {
          if ((state & avState) != 0)
            stateInfo.Append(stateDescription + ",");
        }
      }

      return stateInfo.ToString();
    }

    /// <summary>
    /// The flag values are combined against productState. Renaming a member changes whether it is
    /// treated as a mask.
    /// </summary>
    private enum _WSC_AV_INFO
    {
      /// <summary>
      /// FireWall
      /// </summary>
      [Description("Firewall")] WSC_SECURITY_PROVIDER_FIREWALL =0x00010000,
      
      /// <summary>
      /// Autoupdate
      /// </summary>
      [Description("Autoupdate")] WSC_SECURITY_PROVIDER_AUTOUPDATE_SETTINGS = 0x00020000,
      
      /// <summary>
      /// Antivirus
      /// </summary>
      [Description("Antivirus")] WSC_SECURITY_PROVIDER_ANTIVIRUS=0x00040000,
      
      /// <summary>
      /// Antispyware
      /// </summary>
      [Description("Antispyware")] WSC_SECURITY_PROVIDER_ANTISPYWARE=0x00080000,
      
      /// <summary>
      /// Internet
      /// </summary>
      [Description("Internet")] WSC_SECURITY_PROVIDER_INTERNET_SETTINGS=0x00100000,

      /// <summary>
      /// UAC
      /// </summary>
      [Description("UAC")] WSC_SECURITY_PROVIDER_USER_ACCOUNT_CONTROL=0x00200000,
      
      /// <summary>
      /// Security
      /// </summary>
      [Description("Security")] WSC_SECURITY_PROVIDER_SERVICE=0x00400000,

      /// <summary>
      /// No security
      /// </summary>
      [Description("No security")] WSC_SECURITY_PROVIDER_NONE_MASK=0x00FF0000,

      // Values for Anti Virus Scanner        
      
      /// <summary>
      /// Scanner is off
      /// </summary>
      [Description("Scanner is off")] WCS_SCANNER_UNKNOWN_MASK =0x0000FF00 ,

      /// <summary>
      /// Scanner is on
      /// </summary>
      [Description("Scanner is on")] WCS_SCANNER_RUNNING =0x00001000,
      
      /// <summary>
      /// Definations are too old
      /// </summary>
      [Description("Definations are too old")] WCS_TOO_OLD =0x00000010,

      /// <summary>
      /// Definations are up to date
      /// </summary>
      [Description("Definations are up to date")] WCS_UP_TO_DATE_MASK = 0x000000FF
    }
  }
}
