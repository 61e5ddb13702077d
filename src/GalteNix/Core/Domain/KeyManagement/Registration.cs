using LomaCons.InstallKey.ClientSide;

namespace GalteNix.Core.Domain.KeyManagement
{
    /// <summary>
    /// The registration of this installation, as the licence reports it.
    /// </summary>
    public interface IRegistration
    {
        string InstallKey { get; set; }

        string Message { get; set; }

        bool IsRegistered();

        /// <summary>
        /// Activates online; false when the licence refuses.
        /// </summary>
        bool Activate();

        /// <summary>
        /// Activates offline with a licence file's text; false when the licence refuses it.
        /// </summary>
        bool Unlock(string licence);
    }

    /// <summary>
    /// Asks the same licence that LicenseInfo reads, and keeps its last answer in Message.
    /// </summary>
    public sealed class Registration : IRegistration
    {
        private readonly ClientLicense _license;
        private string _installKey;

        public Registration()
        {
            _license = new LicenseInfo().License;
        }

        /// <summary>
        /// The licence's install key until another is set.
        /// </summary>
        public string InstallKey
        {
            get { return _installKey ?? (_installKey = _license.InstallKey); }
            set { _installKey = value; }
        }

        public string Message { get; set; }

        public bool IsRegistered()
        {
            return _license.IsLicensed;
        }

        public bool Activate()
        {
            string message;
            bool activated = _license.Activate(out message);
            Message = message;
            return activated;
        }

        public bool Unlock(string licence)
        {
            string message;
            bool activated = _license.Unlock(licence, out message);
            Message = message;
            return activated;
        }
    }
}
