/*
 * Hands out siren and tone lists for selection. Most come straight from StaticDataProvider, tone
 * selections are sorted by Id, and the phase list is generated here. Each method logs an exception
 * and returns the list built so far, which is empty when a provider call fails.
 */
using RENRELIO.Business.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class SirenFunctionTask : LazyInstance<SirenFunctionTask>
    {
        public SirenFunctionTask()
        { }
        public List<SirenFunction> GetActiveSirenFunctionsList()
        {
            List<SirenFunction> dataList = new List<SirenFunction>();
            try
            {
                dataList = StaticDataProvider.GetSirenFunctions();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        /// <summary>
        /// Returns the same StaticDataProvider.GetSirenFunctions() result as
        /// GetActiveSirenFunctionsList, passed through unchanged.
        /// </summary>
        public List<SirenFunction> GetActivePolaritySirenFunctionsList()
        {
            List<SirenFunction> dataList = new List<SirenFunction>();
            try
            {
                dataList = StaticDataProvider.GetSirenFunctions();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        public List<MainSirenFunction> GetMainSirenFunctionsList()
        {
            List<MainSirenFunction> dataList = new List<MainSirenFunction>();
            try
            {
                dataList = StaticDataProvider.GetMainSirenFunctions();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        public List<ToneSelection> GetToneSelectionList()
        {
            List<ToneSelection> dataList = new List<ToneSelection>();
            try
            {
                // Ordering by Id makes the returned order independent of the order the provider
                // yields.
                dataList = StaticDataProvider.GetToneSelections().OrderBy(x => x.Id).ToList();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        public List<TonePlay> GetTonePlayList()
        {
            List<TonePlay> dataList = new List<TonePlay>();
            try
            {
                dataList = StaticDataProvider.GetTonePlay();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }
        /// <summary>
        /// Builds eight phases, Id 0 to 7, spaced evenly over 360. Since 360 / 8 is the integer 45,
        /// i = 3 gives Value 135 and i = 7 gives 315, so 360 itself never appears. Dat carries the
        /// same index as a byte, matching Id.
        /// </summary>
        public List<ToneModifiersPhase> GetToneModifiersPhaseList()
        {
            var tonePhases = new List<ToneModifiersPhase>();
            try
            {
                ToneModifiersPhase toneModifiersPhase;
                for (int i = 0; i <= 7; i++)
                {
                    toneModifiersPhase = new ToneModifiersPhase();
                    toneModifiersPhase.Id = i;
                    toneModifiersPhase.Value = i * (360 / 8);
                    toneModifiersPhase.Dat = (byte)i;
                    tonePhases.Add(toneModifiersPhase);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return tonePhases;
        }
    }
}
