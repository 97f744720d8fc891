/*
 * Fetches the signal-master option list for one smType from StaticDataProvider, logging any
 * exception and returning an empty list in its place.
 */
using RENRELIO.Business.Entities;
using System.Collections.Generic;
namespace RENRELIO.Business.Tasks
{
    public class CNSignalMasterTask : LazyInstance<CNSignalMasterTask>
    {
        public List<CNSignalMaster> GetSMOptionList(int smType)
        {
            try
            {
                return StaticDataProvider.GetSMOptionList(smType);
            }
            catch (System.Exception e)
            {
                Logger.Log(e);
                return new List<CNSignalMaster>();
            }
        }
    }
}
