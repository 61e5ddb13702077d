using System.Xml.Serialization;

namespace GalteNix.Core.Domain.Media
{
    /// <summary>
    /// A song of the library. Target is what the player opens; FilePath is the song's file.
    /// </summary>
    public class Music
    {
        public string Title { get; set; }

        public string Album { get; set; }

        public string Artist { get; set; }

        public string Genre { get; set; }

        public string Duration { get; set; }

        public string FilePath { get; set; }

        public string Target { get; set; }

        /// <summary>
        /// Set when the library is loaded and the song's file is not there; it is not stored.
        /// </summary>
        [XmlIgnore]
        public bool IsMissing { get; set; }
    }
}
