/*
 * Holds one row of the keys table as read by TryActivate: ID, serial and hardware ID. A null
 * HardwareId marks a key not yet bound to a machine.
 */
namespace Core.Tools.SecuritySystem
{
    public class SerialInfo
    {
        private int m_id;
        private string m_hardwareId;
        private string m_serialNr;

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string SerialNr
        {
            get { return m_serialNr; }
            set { m_serialNr = value; }
        }

        public string HardwareId
        {
            get { return m_hardwareId; }
            set { m_hardwareId = value; }
        }
    }
}
