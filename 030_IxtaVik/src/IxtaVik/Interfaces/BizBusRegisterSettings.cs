/*
 * Carries five string settings as plain auto-properties for IBizBusRegisterSettings; nothing is
 * checked or defaulted, so an unset value stays null.
 */
namespace IxtaVik.Interfaces
{
    using IxtaVik;

    public class BizBusRegisterSettings : IBizBusRegisterSettings
    {
        // Properties
        public string url
        {
            get;
            set;
        }
        public string platformId
        {
            get;
            set;
        }
        public string integrationKey
        {
            get;
            set;
        }
        public string activatingUser
        {
            get;
            set;
        }
        public string bearer
        {
            get;
            set;
        }
    }
}
