// Stand-in for the client side of the LomaCons InstallKey licensing client and its licence server,
// which can't be had here. It makes and keeps an install key, and refuses every activation and
// unlock: no installation is ever licensed through it.
using System;
using LomaCons.InstallKey.Common;

namespace LomaCons.InstallKey.ClientSide
{
    public class ClientLicense
    {
        /// <summary>
        /// The length of the install keys this licence makes.
        /// </summary>
        public const int InstallKeyLength = 36;

        private readonly string _productName;

        public ClientLicense(string productName, string password)
        {
            _productName = productName;
        }

        public ISuretyStorage SuretyStorage { get; set; }

        /// <summary>
        /// Made once from a new Guid and kept in the storage.
        /// </summary>
        public string InstallKey
        {
            get
            {
                string key = SuretyStorage.Read();
                if (string.IsNullOrEmpty(key))
                {
                    key = Guid.NewGuid().ToString("D").ToUpperInvariant();
                    SuretyStorage.Write(key);
                }

                return key;
            }
        }

        public string CustomerName
        {
            get { return string.Empty; }
        }

        public int InstallCount
        {
            get { return 0; }
        }

        public bool IsLicensed
        {
            get { return false; }
        }

        public bool Activate(out string message)
        {
            message = string.Format("The licence server refused to activate {0}.", _productName);
            return false;
        }

        public bool Unlock(string licence, out string message)
        {
            message = "The licence was refused.";
            return false;
        }
    }
}
