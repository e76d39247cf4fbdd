/*
 * Holds one file or folder entry from a repository listing as plain settable properties, with
 * enums for the entry kind and the listing style.
 */
using System;

namespace raldelio.data.repository
{
    public class RepositoryElement
    {
        public RepositoryElement()
        {
        }

        public enum RepositoryElementKind
        {
            File,
            Folder,
            Any
        }

        public enum RepositoryElementListingStyle
        {
            Unix,
            Windows,
            Unknown
        }

        public string Name { get; set; }
        public DateTime CreationTime { get; set; }
        public string Flag { get; set; }
        public ulong Size { get; set; }
        public RepositoryElementKind Kind { get; set; }
        public string FullPath { get; set; }
        public string ParentPath { get; set; }
        public bool IsSymbolicLink { get; set; }
        /// <summary>
        /// Nothing here ties this value to IsSymbolicLink, so callers keep the two consistent.
        /// </summary>
        public string SymbolicLinkPath { get; set; }
    }
}
