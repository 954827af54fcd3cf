using System.Runtime.Serialization;
using Shared.Common.Utilities.JsonComponent;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Context
{
  /// <summary>
  /// Wire names are camelCase. EmitDefaultValue=false drops false booleans and null strings, so a
  /// reader must treat a missing key as the default. CarrierFileType, however, is still emitted as
  /// "exe" unless it is cleared.
  /// </summary>
  [DataContract]
  public class BundleInfo : IBundleInfo
  {
    /// <summary>
    /// Get or set company name.
    /// </summary>
    [DataMember(Name = "companyName", EmitDefaultValue = false)]
    public string CompanyName { get; set; }

    /// <summary>
    /// Get or set product name.
    /// </summary>
    [DataMember(Name = "productName", EmitDefaultValue = false)]
    public string ProductName { get; set; }

    /// <summary>
    /// Get or set install mark.
    /// </summary>
    [DataMember(Name = "installMark", EmitDefaultValue = false)]
    public string InstallMark { get; set; }

    /// <summary>
    /// Get or set carrier cpu configuration.
    /// </summary>
    [DataMember(Name = "carrierCPUConfig", EmitDefaultValue = false)]
    public string CarrierCPUConfig { get; set; }

    /// <summary>
    /// Get or set software version.
    /// </summary>
    [DataMember(Name = "softwareVersion", EmitDefaultValue = false)]
    public string SoftwareVersion { get; set; }

    /// <summary>
    /// Get or set software category.
    /// </summary>
    [DataMember(Name = "softwareCategory", EmitDefaultValue = false)]
    public string SoftwareCategory { get; set; }

    /// <summary>
    /// Get or set bundle logotype links combined with Base64 encoded to be loaded into paramater
    /// </summary>
    [DataMember(Name = "logo", EmitDefaultValue = false)]
    public string Logo { get; set; }

    /// <summary>
    /// Get or set bundle logotype visibility
    /// </summary>
    [DataMember(Name = "logoVisible", EmitDefaultValue = false)]
    public bool LogoVisible { get; set; }

    /// <summary>
    /// Get or set bundle whether uses default logotype :"1" - uses default logo , "0"-uses carrier defined logo. Default is "1"
    /// </summary>
    [DataMember(Name = "useDefaultLogo", EmitDefaultValue = false)]
    public bool UseDefaultLogo { get; set; }

    /// <summary>
    /// Get or set bundle icon links combined with Base64 encoded to be loaded into paramater
    /// forexample "USDI=1,FI=C:\Program Files (x86)\Common Files\SampleApp14\SampleApp14.ico"
    /// </summary>
    [DataMember(Name = "icon", EmitDefaultValue = false)]
    public string Icon { get; set; }

    /// <summary>
    /// Get or set bundle icon visiblity
    /// </summary>
    [DataMember(Name = "iconVisible", EmitDefaultValue = false)]
    public bool IconVisible { get; set; }

    /// <summary>
    /// Get or set bundle whether uses default icon :"1" - uses default icon , "0"-uses carrier defined icon. Default is "1"
    /// </summary>
    [DataMember(Name = "useDefaultIcon", EmitDefaultValue = false)]
    public bool UseDefaultIcon { get; set; }

    /// <summary>
    /// Get or set predefined extra data
    /// </summary>
    [DataMember(Name = "extras", EmitDefaultValue = false)]
    public CaseInsensitiveDictionary<object> Extras { get; set; }

    /// <summary>
    /// Get or set predefined install url
    /// </summary>
    [DataMember(Name = "url", EmitDefaultValue = false)]
    public string URL { get; set; }
    
    /// <summary>
    /// Get or set carrier's file type 
    /// </summary>
    [DataMember(Name = "carrierFileType", EmitDefaultValue = false)]
    public string CarrierFileType { get; set; } = "exe";
  }
}
