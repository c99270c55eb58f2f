/*
 * Describes one file entry by name, server name, version text and size, and has constants that
 * repeat those property names. Two entries count as equal when Name and LastVer match, whatever
 * their ServerName or Size.
 */
namespace PubPosFileUpdate.lib.model
{
    public class UpdateFile
    {
        private string _name = string.Empty;
        private string _serverName = string.Empty;
        private string _lastver = string.Empty;
        private int _size = 0;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ServerName { get { return _serverName; } set { _serverName = value; } }


        public string LastVer
        {
            get { return _lastver; }
            set { _lastver = value; }
        }

        public int Size {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// These constants hold the property names as plain strings.
        /// </summary>
        public static readonly string ColName = "Name";
        public static readonly string ColServerName = "ServerName";
        public static readonly string ColLastVer = "LastVer";
        public static readonly string ColSize = "Size";

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or for any object that is not an UpdateFile, so
            // Equals returns false for both.
            UpdateFile p = obj as UpdateFile;
            return p != null && (this.Name == p.Name && this.LastVer == p.LastVer);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two fields that Equals compares, so equal entries hash alike. A
                // null field counts as 0, since the setters accept null, and unchecked lets the
                // multiply by 397 wrap instead of throwing.
                return ((Name == null ? 0 : Name.GetHashCode()) * 397) ^ (LastVer == null ? 0 : LastVer.GetHashCode());
            }
        }
    }
}
