using System;

namespace GALRANIA.Common
{
    /// <summary>
    /// An installed export connector as the setup dialog lists it: its Id, shown by its name.
    /// </summary>
    internal class ConnectorInfo
    {
        internal ConnectorInfo(Guid guid, string name)
        {
            Guid = guid;
            Name = name;
        }

        /// <summary>
        /// The connector's Id, the key of its settings.
        /// </summary>
        public Guid Guid { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
