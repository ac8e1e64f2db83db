// Stand-in for the maker's GalteMex.ActiveDirectory.Library, which cannot be had: the data
// partitions of the domain come from the stand-in directory file named by GALTEMEX_DIRECTORY.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace GalteMex.ActiveDirectory.Library
{
    public class DomainWithoutSCP : Exception { }

    public class DomainNotMappedToPartition : Exception { }

    public class GalteMexInstance
    {
        internal DirectoryFile Directory;
    }

    public class DomainContext
    {
        /// <summary>Throws DomainWithoutSCP when the directory file is unset or missing.</summary>
        public GalteMexInstance AdminInstance
        {
            get
            {
                DirectoryFile directory = DirectoryFile.FromEnvironment();
                if (directory == null)
                    throw new DomainWithoutSCP();
                return new GalteMexInstance { Directory = directory };
            }
        }
    }

    public class GalteMexPartition
    {
        public string DisplayName { get; internal set; }
        public string DN { get; internal set; }
    }

    public sealed class GalteMexConfigurationSet : IDisposable
    {
        public GalteMexConfigurationSet(GalteMexInstance instance)
        {
            if (instance.Directory.Partitions.Count == 0)
                throw new DomainNotMappedToPartition();
            Partitions = instance.Directory.Partitions.Select(p => new GalteMexPartition { DisplayName = p.Key, DN = p.Value }).ToList();
        }

        public IEnumerable<GalteMexPartition> Partitions { get; private set; }

        public void Dispose() { }
    }
}
