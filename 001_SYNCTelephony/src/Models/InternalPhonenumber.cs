/*
 * Defines the record shape for one phone number as fourteen string properties, which the API
 * controller returns and the export page fills from grid JSON. The outer class holds nothing of
 * its own and only nests the record type.
 */
using System.Web;

namespace SYNC_Telephony.Models
{
    public class InternalPhonenumber
    {
        public InternalPhonenumber()
        {

        }
        public class INDB_PNR_MASTER
        {
            /// <summary>
            /// Leaves every property null, so a serializer can create an instance first and then
            /// set the properties one by one.
            /// </summary>
            public INDB_PNR_MASTER()
            {
            }

            /// <summary>
            /// Takes the fourteen values in the same order as the properties below and stores each
            /// one unchecked, so null or empty strings pass through. Because every argument is a
            /// string, swapping two arguments still compiles.
            /// </summary>
            public INDB_PNR_MASTER(string phonenumber, string pnr_typ, string pnr_state, string pnr_group, string pnr_group_range,
                string pnr_group_range_title, string coupled_phonenumber,
                 string manual_reserved_state, string manual_reserved_end, string manual_reserved_title, string user_title,
                  string user_description, string user_go_ma_id, string user_source_sys_title)
            {
                this.PHONENUMBER = phonenumber;
                this.PNR_TYP = pnr_typ;
                this.PNR_STATE = pnr_state;
                this.PNR_GROUP = pnr_group;
                this.PNR_GROUP_RANGE = pnr_group_range;
                this.PNR_GROUP_RANGE_TITLE = pnr_group_range_title;
                this.COUPLED_PHONENUMBER = coupled_phonenumber;
                this.MANUAL_RESERVED_STATE = manual_reserved_state;
                this.MANUAL_RESERVED_END = manual_reserved_end;
                this.MANUAL_RESERVED_TITLE = manual_reserved_title;
                this.USER_TITLE = user_title;
                this.USER_DESCRIPTION = user_description;
                this.USER_GO_MA_ID = user_go_ma_id;
                this.USER_SOURCE_SYS_TITLE = user_source_sys_title;
            }

            /// <summary>
            /// Kept as text, so leading zeros such as in 076120000 survive.
            /// </summary>
            public string PHONENUMBER { get; set; }
            public string PNR_TYP { get; set; }
            public string PNR_STATE { get; set; }
            public string PNR_GROUP { get; set; }
            public string PNR_GROUP_RANGE { get; set; }
            public string PNR_GROUP_RANGE_TITLE { get; set; }
            public string COUPLED_PHONENUMBER { get; set; }
            public string MANUAL_RESERVED_STATE { get; set; }
            public string MANUAL_RESERVED_END { get; set; }
            public string MANUAL_RESERVED_TITLE { get; set; }
            public string USER_TITLE { get; set; }
            public string USER_DESCRIPTION { get; set; }
            public string USER_GO_MA_ID { get; set; }
            public string USER_SOURCE_SYS_TITLE { get; set; }
        }
    }
}
