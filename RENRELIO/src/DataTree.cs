/*
 * Rebuilds view-model state from the session's decoded entries through shared singletons (Session,
 * ViewModelLocator.Instance, MainViewModel.Instance) rather than parameters, so the session data
 * and the selected relay must be set before these methods run. LoadSirenState scans every entry
 * and turns matching function codes into the siren view model's Excl flags. LoadRelayState appends
 * up to four named leaves under one relay node of the configuration tree. It then advances
 * MainViewModel.Instance.RelayChildArray, so consecutive calls fill consecutive child nodes.
 * ExtentionMethods.Add keeps leaf names unique within a node.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using RENRELIO.Business;
using static RENRELIO.Business.Enums;
namespace RENRELIO
{
    public static class DataTree
    {
        private static int lbPointerTree;
        private static int relayCount = 0;

        private static bool ILSFrontFlag;
        private static bool ILSRearLFlag;
        private static bool ILSRearUFlag;
        private static bool SpecFrontFlag;
        private static bool SpecRearFlag;
        private static bool blnSMRearLbar;
        private static bool blnSMFrontLbar;
        private static bool blnSM8head;
        private static bool blnSM6head;
        private static bool blnSMFrontCN;
        private static bool blnSMRearCN;
        private static bool blnSMRUpperILS;
        private static bool blnRLowerILS;
        private static int count;

        /// <summary>
        /// These two are visible to the whole assembly; PA640Relay has no modifier and so is
        /// private to this class.
        /// </summary>
        internal const ushort SSP2kRelay = 128;
        internal const ushort SSP3kRelay = 124;
        const ushort PA640Relay = 148;

        //Siren group items
        public static void LoadSirenState()
        {
            int i = 0, m = 0;
            // Only these six bool fields are reset here; the remaining flag fields keep whatever
            // value they last had.
            ILSFrontFlag = false;
            ILSRearLFlag = false;
            ILSRearUFlag = false;
            SpecFrontFlag = false;
            SpecRearFlag = false;
            blnSMRearLbar = false;

            // All twelve Excl flags are cleared first because the scan below only ever sets them
            // to true; without this, a flag from an earlier load would survive even if no entry
            // still asks for it.
            ViewModelLocator.Instance.SirenViewModelInstance.ExclWail = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclYelp = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclPriority = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclManual = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclAirHorn = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclHiLow = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclUHiLow = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclUUHiLow = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclRadio = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclStandBy = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclHetro = false;
            ViewModelLocator.Instance.SirenViewModelInstance.ExclFutura = false;

            // Index 0 is skipped, so the scan covers entries 1 to ArraySize - 1, and each entry
            // must carry at least ten StrData slots (m runs 0 to 9 inclusive) or the indexer
            // throws.
            for (i = 1; i < Session.ArraySize; i++)
            {
                for (m = 0; m <= 9; m++)
                {
                    // Every branch requires FunctMID 115. FunctData picks the flag, and FunctPID
                    // separates the two codes that share FunctData 1 (114 gives ExclRadio, 112
                    // gives ExclStandBy). The pairs never overlap, so branch order does not change
                    // the result, and a flag raised by any one slot stays raised: MID 115, Data
                    // 17, PID 112 in any slot gives ExclUHiLow = true.
                    if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 64) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclWail = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 66) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        // FunctData 66 maps to the same flag as 64, as 34 does with 32 and 5 with
                        // 4, so either code raises the flag.
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclWail = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 32) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclYelp = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 34) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclYelp = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 128) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclPriority = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 2) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclManual = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 4) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclAirHorn = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 16) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclHiLow = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 17) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclUHiLow = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 18) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclUUHiLow = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 19) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclHetro = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 1) && (Session.AllData[i].StrData[m].FunctPID == 114))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclRadio = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 1) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclStandBy = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 21) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclFutura = true;
                    }
                    else if ((Session.AllData[i].StrData[m].FunctMID == 115) && (Session.AllData[i].StrData[m].FunctData == 5) && (Session.AllData[i].StrData[m].FunctPID == 112))
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.ExclAirHorn = true;
                    }
                }
            }
        }

        //configuration tree items
        private static void LoadRelayState(string var1, string var2 = "", string var3 = "", string var4 = "")
        {
            // var1 is added even when empty; only var2 to var4 are skipped when null or empty.
            // Each name passes through Session.TreeChildData first, so after the call that
            // property holds var4.
            Session.TreeChildData = var1;

            // The target is child RelayChildArray of top-level item CBRelay, taken from the
            // SSP3000 relay view model, and both indices must be in range. Calling
            // ExtentionMethods.Add explicitly matters, because written as coll.Add the
            // collection's own instance Add would win overload resolution and skip the
            // duplicate-name check.
            ExtentionMethods.Add(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.CBRelay].Children[MainViewModel.Instance.RelayChildArray].Children, new TreeItems { Name = Session.TreeChildData });

            Session.TreeChildData = var2;
            if (!string.IsNullOrEmpty(Session.TreeChildData))
            {
                ExtentionMethods.Add(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.CBRelay].Children[MainViewModel.Instance.RelayChildArray].Children, new TreeItems { Name = Session.TreeChildData });
            }

            Session.TreeChildData = var3;
            if (!string.IsNullOrEmpty(Session.TreeChildData))
            {
                ExtentionMethods.Add(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.CBRelay].Children[MainViewModel.Instance.RelayChildArray].Children, new TreeItems { Name = Session.TreeChildData });
            }

            Session.TreeChildData = var4;
            if (!string.IsNullOrEmpty(Session.TreeChildData))
            {
                ExtentionMethods.Add(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.CBRelay].Children[MainViewModel.Instance.RelayChildArray].Children, new TreeItems { Name = Session.TreeChildData });
            }

            // Advanced even when every name was a duplicate, so the next call always targets the
            // following child node.
            MainViewModel.Instance.RelayChildArray++;
        }
    }



    public static class ExtentionMethods
    {
        /// <summary>
        /// Adds data only when no item already has the same Name, then returns the same collection
        /// so calls can chain. Both casts use as, so T must be TreeItems, since any other T yields
        /// null. The == comparison is ordinal and case-sensitive, so "Relay" and "relay" are both
        /// added.
        /// </summary>
        public static ObservableCollection<T> Add<T>(this ObservableCollection<T> coll, T data)
        {
            if ((coll as ObservableCollection<TreeItems>).Any(x => x.Name == (data as TreeItems).Name) == false)
            {
                // Inside this method the call resolves to the collection's instance Add, not back
                // to this extension, so there is no recursion and CollectionChanged is raised as
                // usual.
                coll.Add(data);
            }
            return coll;
        }
    }
}
