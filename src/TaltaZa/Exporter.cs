using Kofax.Eclipse.Base;

namespace TaltaZa
{
    /// <summary>
    /// Pairs a numbered exporter with its connector settings and the batch it is currently
    /// handling.
    /// </summary>
    internal class Exporter
    {
        private readonly int m_Number;
        private Batch m_Batch;
        private readonly KonnectorSettings m_Connector;

        /// <summary>
        /// Gets the number identifying this object.
        /// </summary>
        /// <value>ID number.</value>
        internal int Number { get { return m_Number; } }

        /// <summary>
        /// Gets batch object of the exporter.
        /// </summary>
        /// <value>Batch object.</value>
        internal Batch Batch { get { return m_Batch; } }

        /// <summary>
        /// Gets valid connector settings object associated with the exporter.
        /// </summary>
        /// <value>Reference to connector-settings object.</value>
        internal KonnectorSettings Connector { get { return m_Connector; } }

        /// <summary>
        /// List of documents to import at once. Separated by comma without spaces.
        /// </summary>
        internal string DocumentsList;

        internal Exporter(int number, KonnectorSettings connector)
        {
            m_Number = number;
            // No batch exists until NewBatch is called, so Batch is null before then.
            m_Batch = null;
            m_Connector = connector;
            // Null means no document list has been set.
            DocumentsList = null;
        }

        /// <summary>
        /// Each call replaces the previous batch wrapper.
        /// </summary>
        internal void NewBatch(IBatch batch)
        {
            m_Batch = new Batch(batch);
        }
    }
}
