/*
 * Sets up the client licence from product constants and a licence file under the common
 * application data folder. It exposes the licence's install key, customer name and install count,
 * along with the assembly version and a few localized strings. The constructor builds the file
 * path, creating the folder if needed, attaches file storage to the licence and then records the
 * version.
 */
using System;
using System.Windows;
using System.Reflection;
using System.IO;

using LomaCons.InstallKey.Common;
using LomaCons.InstallKey.ClientSide;


public sealed class LicenseInfo
{
    private ClientLicense _licence;
    private string _version;

    public LicenseInfo()
    {
        string productName = ApplicationConstants.ConfigText7;
        string password = ApplicationConstants.ConfigText8;

        // The folder exists before the file storage object is built on this path.
        string filename = GetLicenceLocation();
        ISuretyStorage store = new SuretyStorageFile(filename);
        _licence = new ClientLicense(productName, password);
        _licence.SuretyStorage = store;

        // ToString(4) gives all four version parts, major.minor.build.revision, for example
        // 1.2.0.5.
        Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
    }

    private string GetLicenceLocation()
    {
        string filename = ApplicationConstants.ConfigText9;
        // The path parts are joined by plain concatenation, so any separator has to be part of the
        // constants already.
        string folder = String.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationConstants.ConfigText5);
        if (!Directory.Exists(folder))
            Directory.CreateDirectory(folder);

        string filepath = String.Format("{0}{1}", folder, filename);
        return filepath;
    }

    /// <summary>
    /// The licence itself, so that the registration asks the same one.
    /// </summary>
    internal ClientLicense License
    {
        get { return _licence; }
    }

    public string Version
    {
        get { return _version; }
        private set
        {
            _version = value;
        }
    }

    public string GetResourceText43()
    {
        return Strings.LocalizedText43();
    }

    public string GetResourceText02()
    {
        return Strings.LocalizedText02();
    }

    public string GetResourceText10()
    {
        return Strings.LocalizedText10();
    }

    public string GetResourceText09()
    {
        return Strings.LocalizedText09();
    }

    public string GetResourceText06()
    {
        return Strings.LocalizedText06();
    }

    public string GetResourceText34()
    {
        return Strings.LocalizedText34();
    }

    public string GetResourceText84()
    {
        return Strings.LocalizedText84();
    }

    /// <summary>
    /// Returns window title text.
    /// </summary>
    public string Title
    {
        // Formatting with a single placeholder returns the resource text unchanged.
        get { return string.Format("{0}", GetResourceText06()); }
    }

    /// <summary>
    /// Returns installation key.
    /// </summary>
    public string Key
    {
        // The key, the customer name and the install count are all read from the licence on each
        // call and are not cached here.
        get { return _licence.InstallKey; }
    }

    /// <summary>
    /// Returns customer name.
    /// </summary>
    /// <returns></returns>
    public string GetCustomerName()
    {
        return _licence.CustomerName;  
    }

    /// <summary>
    /// Returns installation count.
    /// </summary>
    /// <returns></returns>
    public int GetInstallCount()
    {
        return _licence.InstallCount;
    }
}
