using Shared.Common.Enums;
using Shared.Common.Utilities.JsonComponent;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceBLL.Context
{
  /// <summary>
  /// This contrat provides some definition for configuring a bundle before building it.
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class BundleConfig : IBundleConfig
  {
    /// <summary>
    /// Get or set how the bundle will be deployed on the target machine.
    /// </summary>    
    [JsonIgnore]
    public BundleRunningModeEnum BundleRunningMode { get; set; }

    /// <summary>
    /// It must be unique and identical with the bundle product id in the bundle manager page.
    /// </summary>
    [JsonProperty]
    public string BundleId { get; set; }

    /// <summary>
    /// Get or set application name, the extension will be added to the output file name if it is no missing.
    /// The name extension depends on the platform which the bundle will be built for.
    /// If it is not specified then the name of project will be used.
    /// </summary>
    [JsonProperty]
    public string AppName { get; set; }

    /// <summary>
    /// Get or set property to provide a title #DisplayName.cs can be overwritten at run-time.
    /// </summary>
    [JsonProperty]
    public string AppTitle { get; set; }

    /// <summary>
    /// Get or set the default argument to persist at the end of every offer download URLs.
    /// If bundle support old commandline style (i.e. SupportOldCommandLineStyle is true) then 
    /// all arguments included with CommandLineMapper should start with N_ or O_.
    /// </summary>
    [JsonProperty]
    public string DefaultCommandLine { get; set; }

    /// <summary>
    /// When is true, means bundle type is banner and bundle doesn't need shared business logic layer.
    /// </summary>
    [JsonProperty]
    public bool BannerOffer { get; set; }
    
    /// <summary>
    /// Get or set campaing id which bundle will be distributed by
    /// </summary>
    [JsonProperty]
    public string CampaignId { get; set; }

    /// <summary>
    /// Get or set custom cancel message which will be used asking user confirming cancelation of installation by this
    /// message.
    /// </summary>    
    [JsonProperty]
    public string CustomCancelMessage { get; set; }

    /// <summary>
    /// Set to true if bundle need to support old commandline pattern (i.e. all commandline argument starts with N_ or O_)
    /// </summary>      
    [JsonProperty]
    public bool SupportOldCommandLineStyle { get; set; }
    
    /// <summary>
    /// Get or set true if bundle is multioffer bundle
    /// </summary>
    [JsonProperty]
    public bool IsMultiOffer { get; set; }

    /// <summary>
    /// Get or set bundle default language in [language_iso]_[country_iso] format according to ISO 639-1 (eg: fr_fr, it_it).
    /// </summary>    
    [JsonProperty]
    public string DefaultLanguage { get; set; }
    
    /// <summary>
    /// Get or set whether carrier bundle using offer or not
    /// </summary>
    [JsonProperty]
    public bool UseOfferInstaller { get; set; }

    /// <summary>
    /// Get or set the type of bundle. For more information please look at BundleType Enum.
    /// </summary>
    [JsonProperty]
    public BundleType BundleType { get; set; }

    /// <summary>
    /// Get or set the delivery method of bundle. For more information please look at DeliveryMethod Enum.
    /// </summary>
    [JsonProperty]
    public DeliveryMethod DeliveryMethod { get; set; }

    /// <summary>
    /// Get or set whether the bundle can provide/fire any installation event or not.
    /// </summary>
    [JsonProperty]
    public bool LockSendingEvent { get; set; }

    /// <summary>
    /// Get or set if the bundle needs OD/CD/CI to be executed in User or Admin account.
    /// All Super Admin and Admin group users are given "Admin" access rights.
    /// All Guest and normal user group users are given "User" access rights.
    /// </summary>
    [JsonProperty]
    public UACSettingEnum UACSetting { get; set; }

    /// <summary>
    /// Get or set the givent name of bundle is OD/CD.
    /// </summary>
    [JsonProperty]
    public string AssemblyName { get; set; }

    /// <summary>
    /// When is true, bundle log will be written into a file on the client machine.
    /// </summary>
    [JsonProperty]
    public bool WriteLogFile { get; set; }

    /// <summary>
    /// Get or set whether the bundle can log profile_debug(s) or not.
    /// </summary>
    [JsonProperty]
    public bool SendProfileDebugEvent { get; set; }

    /// <summary>
    /// Get or set predefined extra data
    /// </summary>
    [JsonProperty]
    public CaseInsensitiveDictionary<object> Extras { get; set; }
    
    /// <summary>
    /// Get or set whether the bundle is Suite Bundle or not
    /// </summary>
    [JsonProperty]
    public bool IsSuite { get; set; }
    
    /// <summary>
    /// Get or set custom 1st set of postback definitions
    /// </summary>
    [JsonProperty]
    public List<Postback> Postbacks { get; set; }
    
    /// <summary>
    /// Get or set bundle data contained in a loaded offer response if any.
    /// </summary>
    public BundleInfo BundleInfo { get; set; }

    /// <summary>
    /// Get or set name of the bundle that will created after the build of the project.
    /// </summary>
    [JsonProperty]
    public string BundleName { get; set; }

    /// <summary>
    /// Get or set whether the bundle will be signed or not.
    /// </summary>
    [JsonProperty]
    public bool SignBundle { get; internal set; }

    /// <summary>
    /// Get or set the password of certificate to sign bundles.
    /// </summary>
    [JsonProperty]
    public string CertificatePassword { get; internal set; }

    /// <summary>
    /// Get or set whether the bundle will be added the informations into resource.
    /// </summary>
    [JsonProperty]
    public bool AddMetaDataToBundle { get; set; }

    /// <summary>
    /// Get or set the name of the certificate to sign bundles.
    /// </summary>
    [JsonProperty]
    public string CertificateName { get; set; }

    /// <summary>
    /// Serialized under its own name. Nothing in this class reads or derives it.
    /// </summary>
    [JsonProperty]
    public string ExeName { get; set; }

    /// <summary>
    /// True: Bundle will be have full access for the target machine whether it will be restricted. (For notification)
    /// </summary>
    [JsonProperty]
    public bool BypassSecurityLayer { get; set; }

    /// <summary>
    /// Serialized as given. This class attaches no behaviour to it.
    /// </summary>
    [JsonProperty]
    public bool NoFilter { get; set; }

    /// <summary>
    /// Not serialized, so it defaults to Unknown after every JSON round trip and must be set at run
    /// time.
    /// </summary>
    [JsonIgnore]
    public UserTypeEnum UserType { get; set; } = UserTypeEnum.Unknown;

    /// <summary>
    /// Get or set whether the bundle needs internet connection or not on the client machine.
    /// </summary>
    [JsonProperty]
    public bool RequireInternetConnection { get; set; } = true;
    
    /// <summary>
    /// Get or set whether the bundle needs CD/OD (running with Admin access rights) or not on the client machine.
    /// <para>TRUE: Bundle must run as administrator</para>.
    /// <para>FALSE: Bundle can run as normal user</para>.
    /// </summary>
    [JsonProperty]
    public bool RequireAdminAccessRights { get; set; } = true;

    /// <summary>
    /// Get or set whether the bundle will be displayed a cancel message when bundle was canceled depending on the bundle running mode.
    /// When it is false, the bundle will not display any message to confirm the cancelation.
    /// </summary>
    [JsonProperty]
    public bool ShowCancelMessage { get; set; } = true;

    /// <summary>
    /// Get or set whether the bundle will be use AppEsteem flow or not.
    /// When it is false, the bundle will not send OD/CD/CI. And OD/CD will send Launcher else will send (in the same machine and user account) AppEsteem flow.
    /// </summary>
    [JsonProperty]
    public bool SupportAppEsteemFlow { get; set; } = true;

    /// <summary>
    /// Default form height in pixels. It applies only when the JSON omits the value, because OptIn
    /// serialization writes every marked property.
    /// </summary>
    [JsonProperty]
    public int FormHeight { get; set; } = 497;

    /// <summary>
    /// Default form width in pixels. It pairs with FormHeight for the default 700 by 497 window.
    /// </summary>
    [JsonProperty]
    public int FormWidth { get; set; } = 700;
  }
}
