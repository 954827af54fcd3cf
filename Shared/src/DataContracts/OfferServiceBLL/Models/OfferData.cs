/*
 * Builds an offer's in-memory model from one of three sources: a bundle response item, a suite
 * response item, or another IOfferData, which is what Clone uses. The bundle and suite
 * constructors copy scalar settings, then parse the offer's grouped rules into typed rule objects
 * (positions, registries, extensions, files, processes, virtualization, minimum disk and memory)
 * and append its client-filter delays. Rule parsing reads the enum helper and exception handler
 * from static fields that every constructor overwrites, so all instances use the helpers passed to
 * the most recent constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using HtmlAgilityPack;
using Shared.Common.Enums;
using Shared.Common.Utilities;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;
using Shared.DataContracts.OfferServiceSDK.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
	public class OfferData : ICloneable, IOfferData
	{
		#region Members

		/// <summary>
		/// Static, so shared by every instance; each constructor reassigns it and rule parsing and
		/// Clone read it.
		/// </summary>
		private static IEnumHelper _enumHelper;
		private static IExceptionHandler _exceptionHandler;
		private OfferInstallTypeEnum _offerInstallType;
		private OfferTypeEnum _offerType;
		/// <summary>
		/// Starts empty and is only replaced through the FilesToCheck setter, which parses whatever
		/// is assigned.
		/// </summary>
		private List<string> _filesToCheck = new List<string>();
		/// <summary>
		/// Null until a minreq_disk rule with at least one value is parsed; an unparseable value
		/// stores 0.
		/// </summary>
		private long? _minimumDiskRequired;
		private long? _minimumMemoryRequired;

		#endregion Members

		#region Ctor

		/// <summary>
		/// Empty; the bundle and IOfferData constructors chain to it and the suite constructor does
		/// not, which has no effect while it stays empty.
		/// </summary>
		private OfferData()
		{
		}

		/// <summary>
		/// Copy constructor behind Clone. Only the members assigned here carry over; reference
		/// members such as Postbacks, Actions, Delay and Virtualization end up pointing at the
		/// source's objects rather than copies, and FilesToCheck is run through its parsing setter
		/// again.
		/// </summary>
		public OfferData(IOfferData offerData, IExceptionHandler exceptionHandler, IEnumHelper enumHelper)
			: this()
		{
			// Overwrites the static helpers for every instance, not just this one.
			_exceptionHandler = exceptionHandler;
			_enumHelper = enumHelper;

			OfferId = offerData.OfferId;
			IsAccepted = offerData.IsAccepted;
			CanInRegistry = offerData.CanInRegistry;
			OfferDownloadUrl = offerData.OfferDownloadUrl;
			IsUACRequired = offerData.IsUACRequired;
			OfferCommandLine = offerData.OfferCommandLine;
			RegistryName = offerData.RegistryName;
			Id = offerData.Id;
			AntiVirusInRegistry = offerData.AntiVirusInRegistry;
			AllowToShow = offerData.AllowToShow;
			OfferType = offerData.OfferType;
			InternalOfferCommandLine = offerData.InternalOfferCommandLine;
			InstallLast = offerData.InstallLast;
			ReShowDelay = offerData.ReShowDelay;
			ReShowDelayType = offerData.ReShowDelayType;
			KeepOfferExeName = offerData.KeepOfferExeName;
			DoExtraFileCheck = offerData.DoExtraFileCheck;
			FilesToCheck = offerData.FilesToCheck;
			FileCheckDelay = offerData.FileCheckDelay;
			Postbacks = offerData.Postbacks;
			Actions = offerData.Actions;
			Delay = offerData.Delay;
			Virtualization = offerData.Virtualization;
		}

		/// <summary>
		/// Turns a string rule into a typed one: Key and Should are copied and each BeIn entry goes
		/// through Convert.ChangeType. For T = int, BeIn "3","1" becomes 3,1; a non-numeric entry
		/// throws FormatException, which propagates out of the caller and its constructor.
		/// </summary>
		private OfferRuleOr<T> GetOfferShouldItem<T>(OfferRuleOr item)
		{
			var offerShouldItem = new OfferRuleOr<T>();
			offerShouldItem.Key = item.Key;
			offerShouldItem.Should = item.Should;
			// A fresh list, so the typed rule never shares storage with the source rule.
			offerShouldItem.BeIn = new List<T>();
			foreach (var value in item.BeIn)
			{
				offerShouldItem.BeIn.Add((T)Convert.ChangeType(value, typeof(T)));
			}

			return offerShouldItem;
		}

		/// <summary>
		/// Walks every rule of every group in order and files it by key. A key that fails enum
		/// conversion is passed to the exception handler and skipped; a key that converts to a
		/// value with no case here, such as NotSet, is ignored. Each continue inside the switch
		/// moves to the next rule.
		/// </summary>
		public void LoadOfferShouldItems(BundleOfferItem offer)
		{
			var alreadySetPosition = false;
			var keyEnumValue = OfferShouldItemKeyEnum.NotSet;
			Exception exceptionDetails = null;

			foreach (var shouldItems in offer.OfferRuleOr)
			{
				foreach (var singleRuleOr in shouldItems)
				{
					if (!_enumHelper.ConvertToEnum(singleRuleOr.Key, OfferShouldItemKeyEnum.NotSet, out keyEnumValue, out exceptionDetails))
					{
						_exceptionHandler.GetExceptionDetails(exceptionDetails);
						continue;
					}
					
					switch (keyEnumValue)
					{
						case OfferShouldItemKeyEnum.Position:
							// Only the first Position rule across all groups counts; later ones
							// are dropped.
							if (alreadySetPosition)
							{
								continue;
							}

							Positions = GetOfferShouldItem<int>(singleRuleOr);
							// Sorted ascending, e.g. BeIn 5,2,9 is stored as 2,5,9.
							Positions.BeIn.Sort();
							alreadySetPosition = true;
							continue;

						case OfferShouldItemKeyEnum.Registry:
							// Each rule list is created on first use, so it stays null when the
							// offer has no rule of that kind; rules are appended in the order
							// read.
							if (Registries == null)
							{
								Registries = new List<OfferRuleOr<string>>();
							}

							Registries.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Extension:
							if (Extensions == null)
							{
								Extensions = new List<OfferRuleOr<string>>();
							}

							Extensions.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.File:
							if (Files == null)
							{
								Files = new List<OfferRuleOr<string>>();
							}

							Files.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Process:
							if (Process == null)
							{
								Process = new List<OfferRuleOr<string>>();
							}

							Process.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Virtualization:
							if (Virtualization == null)
							{
								Virtualization = new List<OfferRuleOr<string>>();
							}

							Virtualization.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.minreq_disk:
							// An empty BeIn leaves the current value untouched; otherwise only the
							// first entry counts, and a later minreq_disk rule overwrites an
							// earlier one.
							if (singleRuleOr.BeIn.Count > 0)
							{
								long tempLongValue = 0;
								// TryParse sets the out value to 0 on failure, so "abc" stores 0
								// instead of leaving the minimum null.
								long.TryParse(singleRuleOr.BeIn[0], out tempLongValue);
								_minimumDiskRequired = tempLongValue;
							}

							continue;

						// Same handling as minreq_disk, applied to the memory minimum.
						case OfferShouldItemKeyEnum.minreq_mem:
							if (singleRuleOr.BeIn.Count > 0)
							{
								long tempLongValue = 0;
								long.TryParse(singleRuleOr.BeIn[0], out tempLongValue);
								_minimumMemoryRequired = tempLongValue;
							}

							continue;
					}
				}
			}
		}

		public long? MinimumDiskRequired
		{
			get
			{
				return _minimumDiskRequired;
			}
			set
			{
				_minimumDiskRequired = value;
			}
		}

		public long? MinimumMemoryRequired
		{
			get
			{
				return _minimumMemoryRequired;
			}
			set
			{
				_minimumMemoryRequired = value;
			}
		}

		/// <summary>
		/// Builds a Regular offer from a bundle response item. The helpers must be stored before
		/// LoadOfferShouldItems runs, because parsing reads them from the static fields.
		/// </summary>
		public OfferData(IBundleResponseDataOfferItems offer, IExceptionHandler exceptionHandler, IEnumHelper enumHelper)
			: this()
		{
			_exceptionHandler = exceptionHandler;
			_enumHelper = enumHelper;
			OfferId = offer.OfferItem.OfferId;
			RegistryName = offer.OfferItem.RegistryName;
			OfferTags = offer.OfferItem.OfferTags;
			OfferCommandLine = offer.OfferItem.CommandLine;
			ReShowDelay = offer.OfferItem.ReShowDelay;
			ReShowDelayType = offer.OfferItem.ReShowDelayType;
			AdminOnly = offer.OfferItem.AdminOnly;
			RatePredictId = offer.RatePredictId;
			InstallLast = offer.OfferItem.InstallLast;
			KeepOfferExeName = offer.OfferItem.KeepOfferExeName;
			DoExtraFileCheck = offer.OfferItem.DoExtraFileCheck;
			// Goes through the setter, so the stored paths are the parsed result rather than the
			// list given.
			FilesToCheck = offer.OfferItem.FilesToCheck;
			FileCheckDelay = offer.OfferItem.FileCheckDelay;

			LoadOfferShouldItems(offer.OfferItem);
			LoadClientFiltersItems(offer.OfferItem);

			Actions = offer.OfferItem.Actions;
			// SendLogFile is assigned only by this constructor; the other two leave it false.
			SendLogFile = offer.OfferItem.SendLogFile;
			OfferType = OfferTypeEnum.Regular;
		}

		/// <summary>
		/// Builds a Suite offer from a suite response item. It assigns neither DoExtraFileCheck,
		/// FilesToCheck, FileCheckDelay nor SendLogFile, so those keep their defaults, including
		/// the empty FilesToCheck list.
		/// </summary>
		public OfferData(ISuiteResponseDataOfferItems offer, IExceptionHandler exceptionHandler, IEnumHelper enumHelper)
		{
			_exceptionHandler = exceptionHandler;
			_enumHelper = enumHelper;

			OfferId = offer.OfferItem.OfferId;
			RegistryName = offer.OfferItem.RegistryName;
			OfferTags = offer.OfferItem.OfferTags;
			OfferCommandLine = offer.OfferItem.CommandLine;
			ReShowDelay = offer.OfferItem.ReShowDelay;
			ReShowDelayType = offer.OfferItem.ReShowDelayType;
			AdminOnly = offer.OfferItem.AdminOnly;
			RatePredictId = offer.RatePredictId;
			InstallLast = offer.OfferItem.InstallLast;
			KeepOfferExeName = offer.OfferItem.KeepOfferExeName;

			LoadOfferShouldItems(offer.OfferItem);
			LoadClientFiltersItems(offer.OfferItem);

			Actions = offer.OfferItem.Actions;
			OfferType = OfferTypeEnum.Suite;
		}

		/// <summary>
		/// Files rules exactly as the public bundle overload does, but for a SuiteOfferItem; the
		/// two are separate copies, so a change to one does not reach the other.
		/// </summary>
		private void LoadOfferShouldItems(SuiteOfferItem offer)
		{
			var alreadySetPosition = false;
			var keyEnumValue = OfferShouldItemKeyEnum.NotSet;
			Exception exceptionDetails = null;

			foreach (var shouldItems in offer.OfferRuleOr)
			{
				foreach (var singleRuleOr in shouldItems)
				{
					if (!_enumHelper.ConvertToEnum(singleRuleOr.Key, OfferShouldItemKeyEnum.NotSet, out keyEnumValue, out exceptionDetails))
					{
						_exceptionHandler.GetExceptionDetails(exceptionDetails);
						continue;
					}
					
					switch (keyEnumValue)
					{
						case OfferShouldItemKeyEnum.Position:
							if (alreadySetPosition)
							{
								continue;
							}

							Positions = GetOfferShouldItem<int>(singleRuleOr);
							Positions.BeIn.Sort();
							alreadySetPosition = true;
							continue;

						case OfferShouldItemKeyEnum.Registry:
							if (Registries == null)
							{
								Registries = new List<OfferRuleOr<string>>();
							}

							Registries.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Extension:
							if (Extensions == null)
							{
								Extensions = new List<OfferRuleOr<string>>();
							}

							Extensions.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.File:
							if (Files == null)
							{
								Files = new List<OfferRuleOr<string>>();
							}

							Files.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Process:
							if (Process == null)
							{
								Process = new List<OfferRuleOr<string>>();
							}

							Process.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.Virtualization:
							if (Virtualization == null)
							{
								Virtualization = new List<OfferRuleOr<string>>();
							}

							Virtualization.Add(GetOfferShouldItem<string>(singleRuleOr));
							continue;

						case OfferShouldItemKeyEnum.minreq_disk:
							if (singleRuleOr.BeIn.Count > 0)
							{
								long tempLongValue = 0;
								long.TryParse(singleRuleOr.BeIn[0], out tempLongValue);
								_minimumDiskRequired = tempLongValue;
							}

							continue;

						case OfferShouldItemKeyEnum.minreq_mem:
							if (singleRuleOr.BeIn.Count > 0)
							{
								long tempLongValue = 0;
								long.TryParse(singleRuleOr.BeIn[0], out tempLongValue);
								_minimumMemoryRequired = tempLongValue;
							}

							continue;
					}
				}
			}
		}

		/// <summary>
		/// Appends each client-filter delay. If ClientFilters or its Delay is null, or Delay is
		/// empty, nothing happens and Delay keeps its current value, possibly null.
		/// </summary>
		private void LoadClientFiltersItems(SuiteOfferItem offer)
		{
			if (offer.ClientFilters?.Delay != null)
			{
				foreach (var d in offer.ClientFilters.Delay)
				{
					if (Delay == null)
					{
						Delay = new List<ClientFiltersDelay>();
					}

					Delay.Add(d);
				}
			}
		}

		/// <summary>
		/// Bundle counterpart of the suite loader; calling it again on the same instance appends
		/// the same delays a second time.
		/// </summary>
		public void LoadClientFiltersItems(BundleOfferItem offer)
		{
			if (offer.ClientFilters?.Delay != null)
			{
				foreach (var d in offer.ClientFilters.Delay)
				{
					if (Delay == null)
					{
						Delay = new List<ClientFiltersDelay>();
					}

					Delay.Add(d);
				}
			}
		}


		#endregion Ctor

		#region Public Methods

		public List<Postback> Postbacks { get; set; }

		/// <summary>
		/// Returns an OfferData built by the copy constructor with the current static helpers, so
		/// the clone holds only what that constructor copies.
		/// </summary>
		public object Clone()
		{
			return new OfferData(this, _exceptionHandler, _enumHelper);
		}

		#endregion Public Methods

		#region Properties

		public string OfferId { get; set; }

		public bool? IsAccepted { get; set; }

		public bool SkipAllClicked { get; set; }

		/// <summary>
		/// Excluded from XML serialization only; data-contract serialization is not told to skip
		/// it.
		/// </summary>
		[XmlIgnore]
		public OfferRejectionReason OfferRejectionReason { get; set; }

		public string CanInRegistry { get; set; }

		public string OfferDownloadUrl { get; set; }

		public string OfferCommandLine { get; set; }

		public bool IsUACRequired { get; set; }

		public string RegistryName { get; set; }

		public int ShowOnceEachDays { get; set; }

		public int ReShowDelay { get; set; }

		public string ReShowDelayType { get; set; }

		public bool ShowToAdminOnly { get; set; }

		public bool AdminOnly { get; set; }

		public bool DoExtraFileCheck { get; set; }

		/// <summary>
		/// Every assignment runs through PathHelper.ParseFilePaths, so the getter returns that
		/// method's result, not the list that was passed in.
		/// </summary>
		public List<string> FilesToCheck
		{
			get
			{
				return _filesToCheck;
			}
			set
			{
				_filesToCheck = PathHelper.ParseFilePaths(value);
			}
		}

		public int FileCheckDelay { get; set; }

		public bool CategoryHasBeenAccepted { get; set; }

		/// <summary>
		/// Excluded from both XML and data-contract serialization.
		/// </summary>
		[XmlIgnore]
		[IgnoreDataMember]
		public HtmlNode SuiteTemplate { get; set; }

		public HtmlNode OfferTemplate { get; set; }

		public string Id { get; set; }

		public string AntiVirusInRegistry { get; set; }

		public List<string> OfferTags { get; set; }

		/// <summary>
		/// Null until a Position rule is parsed; then holds that rule's values sorted ascending.
		/// </summary>
		public OfferRuleOr<int> Positions { get; set; }

		public List<OfferRuleOr<string>> Registries { get; set; }

		public List<OfferRuleOr<string>> Extensions { get; set; }

		public List<OfferRuleOr<string>> Files { get; set; }

		public List<OfferRuleOr<string>> Process { get; set; }

		public List<OfferRuleOr<string>> Virtualization { get; set; }

		public List<ClientFiltersDelay> Delay { get; set; }

		public OfferAction Actions { get; set; }

		[XmlIgnore]
		[IgnoreDataMember]
		public IAsyncResult OfferDetailsRequest { get; set; }

		public string OfferURLForFireFox { get; set; }

		[XmlIgnore]
		[IgnoreDataMember]
		public bool AllowToShow { get; set; }

		[XmlIgnore]
		[IgnoreDataMember]
		public OfferInstallTypeEnum OfferInstallType
		{
			get { return _offerInstallType; }
			set { _offerInstallType = value; }
		}

		[XmlIgnore]
		[IgnoreDataMember]
		public OfferTypeEnum OfferType 
		{
			get { return _offerType; }
			set { _offerType = value; }
		}

		[XmlIgnore]
		[IgnoreDataMember]
		public string InternalOfferCommandLine { get; set; }

		public int? OfferPageIndex { get; set; }

		[XmlIgnore]
		public string RatePredictId { get; set; }

		[XmlIgnore]
		public OfferMetadata OfferMetadata { get; set; }

		/// <summary>
		/// Nullable; OfferInstallData turns a null here into false.
		/// </summary>
		public bool? InstallLast { get; set; }

		public bool KeepOfferExeName { get; set; }
		
		public bool SendLogFile { get; set; }
		#endregion Properties
	}
}
