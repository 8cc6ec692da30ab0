// Stand-in for the host's job, index fields and licence data (Kofax Express), as the stand-in host hands them to the connector.
using Kofax.Eclipse.Base;

namespace KofaxExpress
{
    /// <summary>
    /// The job that the batch belongs to: its name (read by the connector through reflection) and
    /// its index fields.
    /// </summary>
    public class Job : IJob
    {
        private readonly string m_Name;
        private readonly IIndexField[] m_IndexFields;

        public Job(string name, IIndexField[] indexFields)
        {
            m_Name = name;
            m_IndexFields = indexFields;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public IIndexField[] IndexFields
        {
            get { return m_IndexFields; }
        }
    }

    /// <summary>
    /// An index field of the job.
    /// </summary>
    public class IndexField : IIndexField
    {
        private readonly string m_Label;

        public IndexField(string label)
        {
            m_Label = label;
        }

        public string Label
        {
            get { return m_Label; }
        }
    }

    /// <summary>
    /// The host's licence data: serial number and licence level, both possibly empty.
    /// </summary>
    public class LicenseData : IApplication
    {
        private readonly string m_SerialNumber;
        private readonly string m_LicenseLevel;

        public LicenseData(string serialNumber, string licenseLevel)
        {
            m_SerialNumber = serialNumber ?? string.Empty;
            m_LicenseLevel = licenseLevel ?? string.Empty;
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
        }

        public string LicenseLevel
        {
            get { return m_LicenseLevel; }
        }
    }
}
