/*
 * Serves ILS lists from StaticDataProvider with their display order applied, logging any exception
 * and returning an empty list in its place.
 */
using RENRELIO.Business.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class ILSSystemTask : LazyInstance<ILSSystemTask>
    {
        public ILSSystemTask()
        { }
        public List<CommonNorvinorILS> GetCommonNorvinorILSList()
        {
            List<CommonNorvinorILS> dataList = new List<CommonNorvinorILS>();
            try
            {
                dataList = StaticDataProvider.GetCommonNorvinorILS().OrderBy(x => x.Name).ToList();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        /// <summary>
        /// Sorts enabled entries ahead of disabled ones, because false orders before true and the
        /// order is descending, then by Name within each group. For example, enabled B, disabled A
        /// and enabled A come out as enabled A, enabled B, disabled A.
        /// </summary>
        public List<CommonNorvinorILS> GetCommonNorvinorILSList(Enums.NorvinorFrontType type)
        {
            List<CommonNorvinorILS> dataList = new List<CommonNorvinorILS>();
            try
            {
                dataList = StaticDataProvider.GetCommonNorvinorILS(type).OrderByDescending(x => x.IsEnabled).ThenBy(x => x.Name).ToList();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        public List<ILSLightBarOption> GetILSLightBarOptionList()
        {
            List<ILSLightBarOption> dataList = new List<ILSLightBarOption>();
            try
            {
                // Returned in the provider's own order, with no sorting applied here.
                dataList = StaticDataProvider.GetILYLightBarOptions();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
    }
}
