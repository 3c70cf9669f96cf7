/*
 * Holds phone-number records as plain string data. The nested record type is filled in one of two
 * ways: through its parameterless constructor followed by property setters, or through one
 * positional constructor that copies fourteen strings straight into same-named properties. No
 * value is parsed, validated or defaulted here, so nulls and empty strings pass through unchanged.
 */
using System.Web;

namespace SYNC_Telephony.Models
{
    /// <summary>
    /// Has no members of its own besides an empty constructor; it only groups the nested type,
    /// which callers reach as MainData.INDB_PNR_MASTER.
    /// </summary>
    public class MainData
    {
        public MainData() { }

        public class INDB_PNR_MASTER
        {
            /// <summary>
            /// Leaves every property null, so a caller must set each property it needs afterwards.
            /// </summary>
            public INDB_PNR_MASTER() { }
            /// <summary>
            /// All parameters are strings in the same order as the property declarations below, so
            /// two swapped arguments still compile and silently land in the wrong properties.
            /// </summary>
            public INDB_PNR_MASTER(string phonenumber, string pnr_typ, string pnr_state, string pnr_group, string pnr_group_range, string pnr_group_range_title, string coupled_phonenumber,
                                   string manual_reserved_state, string manual_reserved_end, string manual_reserved_title, string user_title, string user_description, string user_go_ma_id, string user_source_sys_title)
            {
                PHONENUMBER = phonenumber;
                PNR_TYP = pnr_typ;
                PNR_STATE = pnr_state;
                PNR_GROUP = pnr_group;
                PNR_GROUP_RANGE = pnr_group_range;
                PNR_GROUP_RANGE_TITLE = pnr_group_range_title;
                COUPLED_PHONENUMBER = coupled_phonenumber;
                MANUAL_RESERVED_STATE = manual_reserved_state;
                MANUAL_RESERVED_END = manual_reserved_end;
                MANUAL_RESERVED_TITLE = manual_reserved_title;
                USER_TITLE = user_title;
                USER_DESCRIPTION = user_description;
                USER_GO_MA_ID = user_go_ma_id;
                USER_SOURCE_SYS_TITLE = user_source_sys_title;
            }

            public string PHONENUMBER { get; set; }
            public string PNR_TYP { get; set; }
            public string PNR_STATE { get; set; }
            public string PNR_GROUP { get; set; }
            public string PNR_GROUP_RANGE { get; set; }
            public string PNR_GROUP_RANGE_TITLE { get; set; }
            public string COUPLED_PHONENUMBER { get; set; }
            public string MANUAL_RESERVED_STATE { get; set; }
            /// <summary>
            /// Stored as raw text rather than a date, so any parsing or comparison of this value
            /// falls to the caller.
            /// </summary>
            public string MANUAL_RESERVED_END { get; set; }
            public string MANUAL_RESERVED_TITLE { get; set; }
            public string USER_TITLE { get; set; }
            public string USER_DESCRIPTION { get; set; }
            public string USER_GO_MA_ID { get; set; }
            public string USER_SOURCE_SYS_TITLE { get; set; }
        }
    }
}
