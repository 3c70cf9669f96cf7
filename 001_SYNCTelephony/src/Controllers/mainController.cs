/*
 * Answers GET requests on api/main1/ with phone-number records built in memory on each call, all
 * sharing the same filler text fields.
 */
using System.Collections.Generic;
using System.Web.Http;
using SYNC_Telephony.Models;

namespace SYNC_Telephony.Controllers
{
    public class mainController : ApiController
    {
        [Route("api/main1/")]
        public List<InternalPhonenumber.INDB_PNR_MASTER> GET_INDB_PNR_MASTER1()
        {
            List<InternalPhonenumber.INDB_PNR_MASTER> DATAList = new List<InternalPhonenumber.INDB_PNR_MASTER>();
            int totPRN = 120000;
            // Runs 49 times, giving numbers 076120000, 076120002 up to 076120096, because the
            // counter steps by two.
            for (int i = 1; i < 50; i++)
            {
                DATAList.Add(
                                    new InternalPhonenumber.INDB_PNR_MASTER("076" + totPRN.ToString(), "Berlin", "ALFKI", "Berlin", "ALFKI", "Berlin", "ALFKI", "Berlin", "ALFKI", "Berlin", "ALFKI", "Berlin", "ALFKI", "Berlin")
                                );
                totPRN+=2;
            }
            return DATAList;
        }

    }
}
