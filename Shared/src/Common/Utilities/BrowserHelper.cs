/*
 * Collects the machine's default browser and the browsers that currently have open windows, each
 * with a version taken from registry values or from the file version of the browser executable.
 * Each constructor call rebuilds the static process-name table through GetBrowserList. It then
 * fills the static _browserData through GetBrowserData only if that field is still null, so later
 * instances reuse the first snapshot. The default browser comes from the per-user UserChoice
 * ProgId or else the HTTP open command, matched against BrowsersLookup; open browsers come from
 * WindowsListFactory process names matched against BrowserDictionaryList. Exceptions go to
 * ExceptionHandler, and the methods return "Unknown" or an empty version instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.ActiveWindowHelper;
using Microsoft.Win32;
using Shared.DataContracts.OfferServiceBLL.Models;
using System;
using System.Diagnostics;

namespace Shared.Common.Utilities
{

  /// <summary>
  /// This helper provides some methods for get browser information of client machine.
  /// </summary>
  public class BrowserHelper : IBrowserHelper
  {
    /// <summary>
    /// Process names as they appear on windows; GetBrowserList lowercases them as keys because
    /// GetHostBrowser lowercases each window's process name before the lookup.
    /// </summary>
    private const string _chromeProcessName = "chrome";
    private const string _firefoxProcessName = "firefox";
    private const string _ieProcessName = "iexplore";
    private const string _edgeProcessName = "MicrosoftEdgeCP";
    private const string _operaProcessName = "opera";
    private const string _safariProcessName = "safari";
    private const string _braveProcessName = "brave";
    private const string _avastProcessName = "AvastBrowser";
    private const string _secureBrowser360ProcessName = "360se";
    private const string _ucBrowserProcessName = "UCBrowser";
    
    /// <summary>
    /// GetBrowserVersion opens these under HKLM first and then HKCU; for App Paths keys the default
    /// value is taken as the executable path, while the IE and Avast keys are read for svcVersion
    /// or Version instead.
    /// </summary>
    private const string _chromeRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe";
    private const string _firefoxRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\firefox.exe";
    private const string _braveRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\brave.exe";
    private const string _operaRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\opera.exe";
    private const string _avastRegistryKey = @"SOFTWARE\AVAST Software\Browser\Update";
    private const string _secureBrowser360RegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\360se6.exe";
    private const string _ucBrowserRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\UCBrowser.exe";
    /// <summary>
    /// Fixed path checked directly with File.Exists; Edge gets no registry lookup.
    /// </summary>
    private const string _edgeFilePath = @"C:\Windows\SystemApps\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\MicrosoftEdge.exe";
    private const string _ieRegistryKey = @"Software\Microsoft\Internet Explorer";
    
    /// <summary>
    /// Fallback paths, used only when the matching registry key exists in neither hive, because a
    /// found App Paths key replaces the path.
    /// </summary>
    private readonly string _chromeFilePath;
    private readonly string _firefoxFilePath;
    private readonly string _braveFilePath;
    /// <summary>
    /// Static, so the first constructed instance computes it and every later instance shares it;
    /// its HostBrowsers list reflects the windows open at that moment and is never refreshed.
    /// </summary>
    private static BrowserData _browserData;

    public BrowserData BrowserData
    {
      get
      {
        return _browserData;
      }
    }

    /// <summary>
    /// Lowercased process name to family and version; reassigned on each construction, so every new
    /// instance re-reads all versions even when _browserData is already set.
    /// </summary>
    private static Dictionary<string, BrowserDataInfo> BrowserDictionaryList { get; set; }

    //The keys are known to the windows browsers registry, names can be found here: http://www.nirsoft.net/utils/defbro.html
    private static readonly Dictionary<string, string> BrowsersLookup = new Dictionary<string, string>
    {
      {"IE.HTTP", "Internet Explorer" },
      {"FirefoxURL", "Firefox" },
      {"ChromeHTML", "Google Chrome" },
      {"AppXq0fevzme2pys62n3e0fbqa7peapykr8v", "Edge" },
      {"SecureBrowserURL", "adawarebrowser"},
      {"AdAwareBrowserURL", "adawarebrowser" },
      {"DragonHTML", "Comodo Dragon" },
      {"OperaStable", "Opera" },
      {"Yandex", "Yandex" },
      {"XBrowserHTML", "XBrowser" },
      {"Vosteran", "XBrowser" },
      {"Torch", "Torch Browser" },
      {"Wyzo", "Wyzo" },
      {"SeaMonkey", "SeaMonkey" },
      {"Safari", "Safari" },
      {"Rocket", "Rocket" },
      {"Opera", "Opera" },
      {"QQBrowser", "QQBrowser" },
      {"PaleMoon", "PaleMoon" },
      {"MxNitro", "MxNitro" },
      {"Max3", "Max3" },
      {"Lunascape", "Lunascape" },
      {"iexplore.exe", "Internet Explorer" },
      {"Chromium", "Chromium" },
      {"firefox.exe", "Firefox" },
      {"chrome.exe", "Google Chrome" },
      {"launcher.exe", "Opera" },
      {"BoBrowser", "BoBrowser" },
      {"Amigo", "Amigo" },
      {"BraveHTML", "BraveHTML"},
      {"AvastBrowser", "AvastHTML"},
      {"360se", "360seURL"},
      {"UCBrowser", "UCHTML"}
    };

    private readonly ExceptionHandler _exceptionHandler = new ExceptionHandler();

    public BrowserHelper()
    {
      _chromeFilePath = Environment.ExpandEnvironmentVariables(@"%PROGRAMFILES%\Google\Chrome\Application\chrome.exe");
      _firefoxFilePath = Environment.ExpandEnvironmentVariables(@"%PROGRAMFILES%\Mozilla Firefox\firefox.exe");
      _braveFilePath = Environment.ExpandEnvironmentVariables(@"%LOCALAPPDATA%\BraveSoftware\Brave-Browser\Application\brave.exe");

      // Must come before GetBrowserData, since GetHostBrowser reads this table.
      BrowserDictionaryList = GetBrowserList();

      if (_browserData == null)
      {
        _browserData = GetBrowserData();
      }
    }

    private Dictionary<string, BrowserDataInfo> GetBrowserList()
    {
      return new Dictionary<string, BrowserDataInfo>
              {
                {_chromeProcessName.ToLower(), new BrowserDataInfo{ Family = "Google Chrome", Version = GetBrowserVersion(_chromeFilePath, _chromeRegistryKey) }},
                {_firefoxProcessName.ToLower(), new BrowserDataInfo{ Family = "Firefox", Version = GetBrowserVersion(_firefoxFilePath, _firefoxRegistryKey) }},
                {_ieProcessName.ToLower(), new BrowserDataInfo{ Family = "Internet Explorer", Version = GetBrowserVersion(string.Empty, _ieRegistryKey, true) }},
                {_edgeProcessName.ToLower(), new BrowserDataInfo{ Family = "Edge", Version = GetBrowserVersion(_edgeFilePath, string.Empty)}},
                {_operaProcessName.ToLower(), new BrowserDataInfo{ Family = "Opera", Version = GetBrowserVersion(string.Empty, _operaRegistryKey)}},
                {_safariProcessName.ToLower(), new BrowserDataInfo{ Family = "Safari", Version = ""}},
                {_braveProcessName.ToLower(), new BrowserDataInfo{ Family = "BraveHTML", Version = GetBrowserVersion(_braveFilePath, _braveRegistryKey)}},
                {_avastProcessName.ToLower(), new BrowserDataInfo{ Family = "AvastHTML", Version = GetBrowserVersion(string.Empty, _avastRegistryKey, true)}},
                {_secureBrowser360ProcessName.ToLower(), new BrowserDataInfo{ Family = "360seURL", Version = GetBrowserVersion(string.Empty, _secureBrowser360RegistryKey)}},
                {_ucBrowserProcessName.ToLower(), new BrowserDataInfo{ Family = "UCHTML", Version = GetBrowserVersion(string.Empty, _ucBrowserRegistryKey)}}
              };
    }

    /// <summary>
    /// CurrentHostBrowser is the first browser found among open windows, in window-list order, or
    /// the default browser when none is found; calling this directly gives a fresh snapshot without
    /// updating _browserData.
    /// </summary>
    public BrowserData GetBrowserData()
    {
      BrowserData browserData = new BrowserData();

      browserData.DefaultBrowser = GetDefaultBrowser();
      browserData.HostBrowsers = GetHostBrowser();

      if (browserData.HostBrowsers == null || browserData.HostBrowsers.Count == 0)
      {
        browserData.CurrentHostBrowser = browserData.DefaultBrowser;
      }
      else
      {
        browserData.CurrentHostBrowser = browserData.HostBrowsers[0];
      }

      return browserData;
    }

    private BrowserDataInfo GetDefaultBrowser()
    {
      BrowserDataInfo browserDataInfo = new BrowserDataInfo();
      browserDataInfo.Family = GetDefaultBrowserName();
      browserDataInfo.Version = GetBrowserVersionByFamily(browserDataInfo.Family);

      return browserDataInfo;
    }

    /// <summary>
    /// Uses the same path and key pairs as GetBrowserList, keyed by the family names that
    /// BrowsersLookup produces. Safari and any other unlisted name, such as "Yandex" or a raw
    /// ProgId, get an empty string.
    /// </summary>
    private string GetBrowserVersionByFamily(string browserFamilyName)
    {
      string browserVersion = "";
      if (browserFamilyName != null)
      {
        switch (browserFamilyName)
      {
        case "Google Chrome":
          browserVersion = GetBrowserVersion(_chromeFilePath, _chromeRegistryKey);
          break;
        case "Firefox":
          browserVersion = GetBrowserVersion(_firefoxFilePath, _firefoxRegistryKey);
          break;
        case "Internet Explorer":
          browserVersion = GetBrowserVersion(string.Empty, _ieRegistryKey, true);
          break;
        case "Edge":
          browserVersion = GetBrowserVersion(_edgeFilePath, string.Empty);
          break;
        case "Opera":
          browserVersion = GetBrowserVersion(string.Empty, _operaRegistryKey);
          break;
        case "BraveHTML":
          browserVersion = GetBrowserVersion(_braveFilePath, _braveRegistryKey);
          break;
        case "AvastHTML":
          browserVersion = GetBrowserVersion(string.Empty, _avastRegistryKey, true);
          break;
        case "360seURL":
          browserVersion = GetBrowserVersion(string.Empty, _secureBrowser360RegistryKey);
          break;
        case "UCHTML":
          browserVersion = GetBrowserVersion(string.Empty, _ucBrowserRegistryKey);
          break;
        // "Unknown" is what GetDefaultBrowserName returns after a handled exception or when no
        // source key exists, so the version becomes "Other" rather than empty.
        case "Unknown":
          browserVersion = "Other";
          break;
      }
      }
      return browserVersion;
    }

    /// <summary>
    /// Result is a family name from BrowsersLookup, the raw ProgId or command path when nothing
    /// matches, or "Unknown".
    /// </summary>
    public string GetDefaultBrowserName()
    {
      try
      {
        // A product name containing "Windows XP" skips the UserChoice key and goes straight to the
        // HTTP command key.
        if (OSData.Current.ProductName.IndexOf("Windows XP", StringComparison.OrdinalIgnoreCase) < 0)
        {
          using (RegistryKey userChoice = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false))
          {
            if (userChoice != null)
            {
              // If UserChoice exists but has no Progid value, ToString on null throws; the catch
              // then returns "Unknown" without trying the HTTP key.
              string browserName = userChoice.GetValue("Progid").ToString();
              if (BrowsersLookup.ContainsKey(browserName))
              {
                return BrowsersLookup[browserName];
              }
              else
              {
                // On an exact miss, takes the first lookup entry, in dictionary enumeration order,
                // whose key occurs in the ProgId, case-sensitively; for example "ChromeHTML.ABC"
                // contains "ChromeHTML" and yields "Google Chrome".
                var matchingBrowsers = BrowsersLookup.Where(browser => browserName.Contains(browser.Key));
                if (matchingBrowsers.Any())
                {
                  return matchingBrowsers.ElementAt(0).Value;
                }
                else
                {
                  return browserName;
                }
              }
            }
            else
            {
              return GetDefaultBrowserFromHttpKey();
            }
          }
        }
        else
        {
          return GetDefaultBrowserFromHttpKey();
        }
      }
      catch (Exception ex)
      {
        _exceptionHandler.HandleException(ex);
      }
      return "Unknown";
    }

    /// <summary>
    /// Each family is added once, so two Chrome windows give a single entry; the entries are the
    /// same objects held in BrowserDictionaryList, not copies.
    /// </summary>
    private List<BrowserDataInfo> GetHostBrowser()
    {
      BrowserDataInfo browserDataInfo;
      List<BrowserDataInfo> hostedBrowserList = new List<BrowserDataInfo>();

      foreach (IWindowEntry window in WindowsListFactory.Load().Windows)
      {
        if (BrowserDictionaryList.TryGetValue(window.ProcessName.ToLower(), out browserDataInfo))
        {
          if (hostedBrowserList.All(s => s.Family != browserDataInfo.Family))
          {
            hostedBrowserList.Add(browserDataInfo);
          }
        }
      }

      return hostedBrowserList;
    }
    
    /// <summary>
    /// With a registry key, the default value (quotes trimmed) replaces filePath; with isIE,
    /// svcVersion is read and then Version if svcVersion is empty, and filePath is left as passed.
    /// An empty registryKey skips the registry, as for Edge.
    /// </summary>
    private string GetBrowserVersion(string filePath, string registryKey, bool isIE = false)
    {
      string browserVersion = string.Empty;

      try
      {
        if (!string.IsNullOrEmpty(registryKey))
        {
          RegistryKey key = Registry.LocalMachine.OpenSubKey(registryKey);

          if (key == null)
          {
            key = Registry.CurrentUser.OpenSubKey(registryKey);
          }

          if (key != null)
          {
            if (!isIE)
            {
              filePath = key.GetValue("")?.ToString().Trim('"');
            }
            else
            {
              // A registry value of a non-string type makes this cast throw; the catch then
              // returns whatever browserVersion already holds.
              browserVersion = (string)key.GetValue("svcVersion");
              if (string.IsNullOrEmpty(browserVersion))
              {
                browserVersion = (string)key.GetValue("Version");
              }
            }
          }

          key?.Close();
        }

        // Runs after the registry step, so an existing file's FileVersion overrides any registry
        // version; IE and Avast pass an empty path, so they keep the registry value.
        if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        {
          browserVersion = FileVersionInfo.GetVersionInfo(filePath).FileVersion;
        }
      }
      catch (Exception ex)
      {
        _exceptionHandler.HandleException(ex);
      }
      

      return browserVersion;
    }

    /// <summary>
    /// Example: the command "\"c:\\program files\\mozilla firefox\\firefox.exe\" -osint -url
    /// \"%1\"" loses its quotes, is cut after the last ".exe" to "c:\\program files\\mozilla
    /// firefox\\firefox.exe", and matches the key "firefox.exe", giving "Firefox".
    /// </summary>
    private string GetDefaultBrowserFromHttpKey()
    {
      try
      {
        using (RegistryKey httpCommand = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false))
        {
          if (httpCommand != null)
          {
            string defaultBrowser = httpCommand.GetValue(null).ToString().ToLower().Replace("\"", "");
            if (!defaultBrowser.EndsWith("exe"))
            {
              // With no ".exe" in the string, LastIndexOf gives -1, so only the first three
              // characters are kept.
              defaultBrowser = defaultBrowser.Substring(0, defaultBrowser.LastIndexOf(".exe") + 4);
            }

            // Both sides are lowercased here, unlike the UserChoice match, so key casing does not
            // matter on this path.
            var matchingBrowsers = BrowsersLookup.Where(br => defaultBrowser.ToLower().Contains(br.Key.ToLower()));
            if (matchingBrowsers.Any())
            {
              var browser = matchingBrowsers.ElementAt(0);
              return browser.Value;
            }
            else
            {
              return defaultBrowser;
            }
          }
        }
      }
      catch (Exception ex)
      {
        _exceptionHandler.HandleException(ex);
      }
      return "Unknown";
    }
  }
}
