/*
 * Rebuilds the configuration tree entries and siren check boxes for the button record at
 * Session.ArrayPosition in Session.AllData. LoadTree first reads status bits and position 25's
 * horn-ring options, then scans the record's StrData entries. It keeps each matched feature's
 * label pending in Session.TreeChildData and writes it through MainViewModel.FunctArrayIndex only
 * when a later match or the end of the scan comes. It then calls LoadButtonControlITemsTree and,
 * by the record's CTRLBtn byte, adds the button-control mode and any timer choice. All state is
 * shared through Session and the view-model singletons, so Session.ArrayPosition, ButtonStatus and
 * the function totals must be set before the call.
 */
using System;
using RENRELIO.Business;
using System.Linq;
using static RENRELIO.Business.Enums;
using System.Windows;
namespace RENRELIO {
    /// <summary>
    /// Holds one static method and no fields. Every read and write goes to Session and to the
    /// singletons reached through ViewModelLocator.Instance and MainViewModel.Instance, so two
    /// loads running at once would share and overwrite the same pending label and tree position.
    /// </summary>
    public class PA640DataTree {
        /// <summary>
        /// Returns nothing and reports nothing to the caller. Its whole result is the tree entries
        /// and view-model flags it sets as it goes. It indexes AllData[25] before any test, and
        /// AllData[19] and positions 21 to 24 on some paths, so Session.AllData needs at least 26
        /// records for every path to run.
        /// </summary>
        public static void LoadTree() {
            // Any exception from here, such as an index past a StrData array or a null tree child,
            // ends the load at that point. Entries and check boxes set before the throw stay set,
            // and later steps, including the button-control switch, are skipped.
            try {
                // CTRLBtn is captured once here and used only by the switch at the end, after the
                // siren scan and LoadButtonControlITemsTree have run.
                byte ButtonPadAssignment = Session.AllData[Session.ArrayPosition].CTRLBtn;
                // The horn ring's Unitrol time is read from TMRBtn as it is now: the Unitrol pick
                // below clears those bits in the record before they are tested.
                byte hornRingTimer = Session.AllData[25].TMRBtn;
                // The scan's first index. It is changed only for the On status; every other status
                // starts at zero.
                int startPosition = 0;
                // Exclusive upper bound of the scan. Off lowers it; otherwise it stays at the full
                // StrData length.
                int endPosition = Session.AllData[Session.ArrayPosition].StrData.Length;
                // Every FunctArrayIndex call up to the button-control switch writes under this
                // siren node. The switch later moves TreePosition to the button-control node for
                // its own entries.
                Session.TreePosition = ViewModelLocator.Instance.SirenViewModelInstance.CBSiren;
                // Picks the slice of StrData to scan. A status value matching none of the three
                // cases keeps the full range 0 to Length.
                switch (Session.ButtonStatus) {
                    case PA640ButtonStatus.OnAndOff:
                        startPosition = 0;
                        break;
                    case PA640ButtonStatus.Off:
                        startPosition = 0;
                        // Example: with 20 entries and TotalOffFunction 5, endPosition becomes 15,
                        // so entries 0 to 14 are scanned. If TotalOffFunction is larger than the
                        // length, endPosition goes negative and the loop runs no times.
                        endPosition = endPosition - Session.TotalOffFunction;
                        break;
                    case PA640ButtonStatus.On:
                        // Example: with 20 entries and TotalOnFunction 5, the scan covers entries
                        // 5 to 19. A total of 20 or more gives an empty scan.
                        startPosition = Session.TotalOnFunction;
                        break;
                }
                // Hands Free is position 25's option, so it is checked only while position 25 is
                // loaded; the position 25 block below adds its tree entry.
                if (((Session.ArrayPosition == 25) && (Session.AllData[25].Reserve1 == 0x48))) {
                    Session.TreeChildData = "Hands Free";
                    // The same check box is set again inside the position 25 block below, under
                    // the same Reserve1 test, so setting it here changes nothing that block would
                    // not.
                    ViewModelLocator.Instance.SirenViewModelInstance.HCHandsFreeChecked = true;
                }
                // Bit 0x10 of the current record's TMRBtn is tested for any position, not only 25.
                // Example: TMRBtn 0x13 gives 0x13 & 0x10 = 0x10, so On Power Up is added. Its low
                // three bits, 3, are the ones the Timer case reads as 12 seconds.
                if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x10) == 0x10)) {
                    Session.TreeChildData = "On Power Up";
                    // Unlike the scan's labels, which wait for a later write, this entry is
                    // written at once. It replaces the Hands Free label set just above before that
                    // label is ever written.
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                    ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpChecked = true;
                }
                // Horn-ring options exist only on position 25. Inside this block AllData[25] and
                // the current record are the same record.
                if ((Session.ArrayPosition == 25)) {
                    // Bit 0x20 of TMRBtn picks HR AirHorn, and the else branch gives HR Manual, so
                    // exactly one of the two is added for position 25.
                    if (((Session.AllData[25].TMRBtn & 0x20) == 0x20)) {
                        Session.TreeChildData = "HR AirHorn";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        ViewModelLocator.Instance.SirenViewModelInstance.HCHRAirHornChecked = true;
                    }
                    else if (((Session.AllData[25].TMRBtn | 0xdf) == 0xdf)) {
                        Session.TreeChildData = "HR Manual";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        ViewModelLocator.Instance.SirenViewModelInstance.HCHRManualChecked = true;
                    }
                    // Bit 0x08 is tested on its own, apart from the AirHorn/Manual choice.
                    // Example: TMRBtn 0x28 adds both HR AirHorn and Horn Ring On Power Up.
                    if (((Session.AllData[25].TMRBtn & 0x8) == 0x8)) {
                        Session.TreeChildData = "Horn Ring On Power Up";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        ViewModelLocator.Instance.SirenViewModelInstance.SCHROnPowerUpChecked = true;
                    }
                    // Reserve1 is a single byte tested for 0xff here, 0x48 below and 83 or 84
                    // after the scan. A record therefore gets at most one of TAP II, Hands Free
                    // and the two Unitrol modes.
                    if ((Session.AllData[25].Reserve1 == 0xff)) {
                        Session.TreeChildData = "TAP II Horn Ring";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        ViewModelLocator.Instance.SirenViewModelInstance.HCTapIIHornRingChecked = true;
                    }
                    // This write is the one that puts Hands Free in the tree. The earlier Hands
                    // Free label is never written, because it is overwritten before any
                    // FunctArrayIndex call.
                    if ((Session.AllData[25].Reserve1 == 0x48)) {
                        Session.TreeChildData = "Hands Free";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        ViewModelLocator.Instance.SirenViewModelInstance.HCHandsFreeChecked = true;
                    }
                }
                // The scan starts with no label: the reads above wrote theirs, and neither a label
                // left by an earlier load nor the Hands Free set above is written again into this
                // button's tree.
                Session.TreeChildData = string.Empty;
                // Scans the stored entries from startPosition up to, but not including, endPosition. For
                // OnAndOff that is the whole StrData array, for Off the last TotalOffFunction
                // entries are left out, and for On the first TotalOnFunction entries are skipped.
                for (int j = startPosition; (j < endPosition); j++) {
                    // Only MID 115 entries pass through the long chain of PID and data tests
                    // below. MID 113 and MID 114 entries are tested after this block.
                    if ((Session.AllData[Session.ArrayPosition].StrData[j].FunctMID == 115)) {
                        // This writes the label left by an earlier step to the tree before it is
                        // cleared, so each label is written when the next MID 115 entry is
                        // reached. A label set by the last matching entry in the range is
                        // written after the loop.
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        // After the pending label is written, it is cleared. An MID 115 entry that
                        // matches no test below then leaves an empty label, and that empty string
                        // is what the next write passes.
                        Session.TreeChildData = string.Empty;
                        // No PID and data pair is tested twice in this chain. Data 144 appears in
                        // four cases, but only the one for the current position runs. So a single
                        // entry leaves at most one label pending.
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 64))) {
                            // PID 112 with data 64. Setting Wail disables the Wail Coast Down box,
                            // while Wail Coast Down at data 64 under PID 118 disables Wail in
                            // turn, so a loaded record shows only one of the two as selectable.
                            Session.TreeChildData = "Wail";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFWailChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Wail");
                            ViewModelLocator.Instance.SirenViewModelInstance.PSWailCDEnabled = false;
                        }
                        // Positions 21 to 24 form the group that shares the Alarm option. The
                        // range test keeps the switch below from running for any other position.
                        if (((Session.ArrayPosition >= 21) 
                                    && (Session.ArrayPosition <= 24))) {
                            // Each case does two things. It first scans the first ten entries of
                            // the other three positions in the group for an MID 115, PID 112, data
                            // 144 entry, and then it labels the current entry if it is one.
                            switch (Session.ArrayPosition) {
                                case 21:
                                    // Case 21 checks positions 22 to 24. Each of those StrData
                                    // arrays needs at least ten entries, or the index throws and
                                    // the load ends in the catch. This check repeats for every MID
                                    // 115 entry in the scan, with the same outcome each time.
                                    for (int k = 22; (k <= 24); k++) {
                                        for (int l = 0; (l <= 9); l++) {
                                            if ((((Session.AllData[k].StrData[l].FunctMID == 115) 
                                                        && (Session.AllData[k].StrData[l].FunctPID == 112)) 
                                                        && (Session.AllData[k].StrData[l].FunctData == 144))) {
                                                // Alarm is disabled here when another position in
                                                // the group already holds it. Nothing in this method
                                                // sets ICAlarmEnabled back to true, so it keeps
                                                // whatever state it had before the load.
                                                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmEnabled = false;
                                            }
                                        }
                                    }
                                    // Labels the current entry Alarm even when ICAlarmEnabled was
                                    // just cleared, so a position holding Alarm shows it checked
                                    // no matter what the others hold.
                                    if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 144))) {
                                        Session.TreeChildData = "Alarm";
                                        ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmChecked = true;
                                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Alarm");
                                    }
                                    break;
                                case 22:
                                    // Case 22 walks all of positions 21 to 24 and skips itself
                                    // with the test below, which gives the same three-position
                                    // check as case 21.
                                    for (int m = 21; (m <= 24); m++) {
                                        if ((m != 22)) {
                                            for (int l = 0; (l <= 9); l++) {
                                                if ((((Session.AllData[m].StrData[l].FunctMID == 115) 
                                                            && (Session.AllData[m].StrData[l].FunctPID == 112)) 
                                                            && (Session.AllData[m].StrData[l].FunctData == 144))) {
                                                    ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmEnabled = false;
                                                }
                                            }
                                        }
                                    }
                                    if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 144))) {
                                        Session.TreeChildData = "Alarm";
                                        ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmChecked = true;
                                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Alarm");
                                    }
                                    break;
                                case 23:
                                    // Case 23 uses the same walk and skip as case 22, leaving out
                                    // position 23.
                                    for (int n = 21; (n <= 24); n++) {
                                        if ((n != 23)) {
                                            for (int l = 0; (l <= 9); l++) {
                                                if ((((Session.AllData[n].StrData[l].FunctMID == 115) 
                                                            && (Session.AllData[n].StrData[l].FunctPID == 112)) 
                                                            && (Session.AllData[n].StrData[l].FunctData == 144))) {
                                                    ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmEnabled = false;
                                                }
                                            }
                                        }
                                    }
                                    if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 144))) {
                                        Session.TreeChildData = "Alarm";
                                        ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmChecked = true;
                                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Alarm");
                                    }
                                    break;
                                case 24:
                                    // Case 24 needs no skip test, because its range 21 to 23
                                    // already leaves out position 24.
                                    for (int o = 21; (o <= 23); o++) {
                                        for (int l = 0; (l <= 9); l++) {
                                            if ((((Session.AllData[o].StrData[l].FunctMID == 115) 
                                                        && (Session.AllData[o].StrData[l].FunctPID == 112)) 
                                                        && (Session.AllData[o].StrData[l].FunctData == 144))) {
                                                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmEnabled = false;
                                            }
                                        }
                                    }
                                    if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 144))) {
                                        Session.TreeChildData = "Alarm";
                                        ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmChecked = true;
                                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Alarm");
                                    }
                                    break;
                            }
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 66))) {
                            // The label comes from a SirenViewModel constant. The same constant is
                            // passed to CheckBoxEnable, which keeps the tree text and the enabled
                            // box in step.
                            Session.TreeChildData = SirenViewModel.PS_UnitrolWail;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUWailChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolWail);
                            // Unitrol Wail also disables Wail Coast Down, just as Wail does.
                            ViewModelLocator.Instance.SirenViewModelInstance.PSWailCDEnabled = false;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 32))) {
                            // PID 112 with data 32. Yelp disables Yelp Coast Down, just as Wail
                            // disables Wail Coast Down above.
                            Session.TreeChildData = "Yelp";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFYelpChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Yelp");
                            ViewModelLocator.Instance.SirenViewModelInstance.PSYelpCDEnabled = false;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 34))) {
                            Session.TreeChildData = SirenViewModel.PS_UnitrolYelp;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUYelpChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolYelp);
                            // Unitrol Yelp, at data 34, also disables Yelp Coast Down.
                            ViewModelLocator.Instance.SirenViewModelInstance.PSYelpCDEnabled = false;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 5))) {
                            // Unitrol Air Horn, at data 5, changes no coast-down box, unlike the
                            // Unitrol Wail and Unitrol Yelp entries.
                            Session.TreeChildData = SirenViewModel.PS_UnitrolAirHorn;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUAirHornChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolAirHorn);
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 128))) {
                            // PID 112 with data 128. Priority Coast Down below does not disable
                            // this box, unlike the Wail and Yelp pairs.
                            Session.TreeChildData = "Priority";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFPriorityChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Priority");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 2))) {
                            Session.TreeChildData = "Manual";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFManualChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Manual");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 4))) {
                            Session.TreeChildData = "Air Horn";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFAirHornChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Air Horn");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 16))) {
                            // HiLow is data 16. The Unitrol tones that follow use the next values,
                            // 17, 18 and 19, each with its own label constant and check box.
                            Session.TreeChildData = "HiLow";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSHiLowChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("HiLow");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 17))) {
                            Session.TreeChildData = SirenViewModel.PS_UnitrolHiLow;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUHiLowChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolHiLow);
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 18))) {
                            Session.TreeChildData = SirenViewModel.PS_UnitrolUltraHiLow;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUUHiLowChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolUltraHiLow);
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 19))) {
                            Session.TreeChildData = SirenViewModel.PS_UnitrolHetro;
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUHetroChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable(SirenViewModel.PS_UnitrolHetro);
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 21))) {
                            // Futura, data 21, sets a PSU-prefixed check box but uses a literal
                            // label instead of a SirenViewModel constant.
                            Session.TreeChildData = "Futura";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSUFuturaChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Futura");
                        }
                        // PID 118 marks the coast-down entries. Their data values match the tone
                        // values under PID 112: 2 Manual, 16 HiLow, 32 Yelp, 64 Wail, 128
                        // Priority.
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 118) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 2))) {
                            Session.TreeChildData = "Manual Coast Down";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSManualCDChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Manual Coast Down");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 118) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 16))) {
                            Session.TreeChildData = "HiLow Coast Down";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSHiLowCDChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("HiLow Coast Down");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 118) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 32))) {
                            Session.TreeChildData = "Yelp Coast Down";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSYelpCDChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Yelp Coast Down");
                            // Yelp Coast Down disables the plain Yelp box, the reverse of the test
                            // at data 32 under PID 112.
                            ViewModelLocator.Instance.SirenViewModelInstance.SFYelpEnabled = false;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 118) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 64))) {
                            Session.TreeChildData = "Wail Coast Down";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSWailCDChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Wail Coast Down");
                            // Wail Coast Down disables the plain Wail box, the reverse of the Wail
                            // test at the top of this block.
                            ViewModelLocator.Instance.SirenViewModelInstance.SFWailEnabled = false;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 118) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 128))) {
                            Session.TreeChildData = "Priority Coast Down";
                            ViewModelLocator.Instance.SirenViewModelInstance.PSPriorityCDChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Priority Coast Down");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 116) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            // PIDs 116, 120, 121 and 122 with data 1 only set their check box and
                            // label. They make no CheckBoxEnable call.
                            Session.TreeChildData = "Horn Ring Transfer";
                            ViewModelLocator.Instance.SirenViewModelInstance.SCHornRingTransferChecked = true;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 120) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            Session.TreeChildData = "Auto Sweep";
                            ViewModelLocator.Instance.SirenViewModelInstance.SSCAutoSweepChecked = true;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 121) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            Session.TreeChildData = "Manual Sweep";
                            ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepChecked = true;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 122) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            Session.TreeChildData = "Siren Mute";
                            ViewModelLocator.Instance.SirenViewModelInstance.ICSirenMuteChecked = true;
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 114) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            // This is PID 114 inside an MID 115 entry. It is separate from the MID
                            // 114 test after this block.
                            Session.TreeChildData = "Radio";
                            ViewModelLocator.Instance.SirenViewModelInstance.SFRadioChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Radio");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 112) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            // Standby is PID 112 with data 1, while Manual is data 2 and Air Horn
                            // is data 4 under the same PID.
                            Session.TreeChildData = "Standby";
                            ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyChecked = true;
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Standby");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 124) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            // Cycle and Brake set a label and enable their box but set no Checked
                            // property.
                            Session.TreeChildData = "Cycle";
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Cycle");
                        }
                        if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 125) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                            Session.TreeChildData = "Brake";
                            ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Brake");
                        }
                    }
                    // MID 113 entries are tested outside the MID 115 block, so they are read
                    // whatever the siren block matched for the same entry. The label left by an
                    // earlier entry is written first, as a MID 115 entry writes it.
                    if (((((Session.AllData[Session.ArrayPosition].StrData[j].FunctMID == 113) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 64)) 
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))))
                    {
                        // Writes the label left pending by an earlier entry before replacing it,
                        // so a match here does not lose a siren label set by a previous MID 115
                        // entry.
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        Session.TreeChildData = "Siren Dependent Disable";
                        ViewModelLocator.Instance.SirenViewModelInstance.SSCDepDisabledChecked = true;
                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Siren Dependent Disable");
                    }
                    // Matches exactly the entries the test above matched. It therefore sets the
                    // same pending label and check box again, with no second tree write.
                    if (((((Session.AllData[Session.ArrayPosition].StrData[j].FunctMID == 113)
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 64))
                                    && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))))
                    {
                        Session.TreeChildData = "Siren Dependent Disable";
                        ViewModelLocator.Instance.SirenViewModelInstance.SSCDepDisabledChecked = true;
                        ViewModelLocator.Instance.SirenViewModelInstance.CheckBoxEnable("Siren Dependent Disable");
                    }
                    // This test matches the lightbar record (MID 114) with PID 56 and data 1, the one
                    // White Light Cutoff writes. It writes the label left by an earlier entry and
                    // sets its own, which the next MID 115 entry or the end of the scan writes.
                    if (((Session.AllData[Session.ArrayPosition].StrData[j].FunctMID == 114)
                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctPID == 56) 
                                && (Session.AllData[Session.ArrayPosition].StrData[j].FunctData == 1))) {
                        // Writes the label left pending by an earlier entry. The White Light
                        // Cutoff label then waits like any other. It sets no check box.
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                        Session.TreeChildData = "White Light Cutoff";
                    }
                }
                // Writes the label left by the last match in the scan. If nothing matched, this
                // passes the empty string set before the loop.
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                // Holds the name of the button-control child that the Timer and Security Timer
                // cases look up when they add the chosen time under it.
                string parentChildData = string.Empty;
                // Runs after every siren entry has been written and before the button-control
                // switch, so the mode entries below follow the siren entries.
                MainViewModel.Instance.LoadButtonControlITemsTree();
                // Pairs of cases here differ only in bit 0x08: 1 and 9, 2 and 10, 4 and 12, 130
                // and 138, 16 and 24. That bit therefore does not change the branch. Any value not
                // listed adds no button-control entry.
                switch (ButtonPadAssignment) {
                    case 1:
                    case 9:
                        // Cases 1 and 9 disable the button timer dropdown. Only position 25 adds
                        // anything more, namely the horn-ring Unitrol mode and its time.
                        MainViewModel.Instance.DDTimerEnabled = false;
                        if ((Session.ArrayPosition == 25)) {
                            // Reserve1 at position 25 chooses the horn-ring mode. 83 means Unitrol
                            // Sweep and 84 means Unitrol Intersection, and each builds a different
                            // seven-step timer list.
                            if ((Session.AllData[25].Reserve1 == 83)) {
                                // Sets the tree position to the siren node again before this
                                // write, so the entry lands there whatever the calls since the
                                // scan left in Session.TreePosition.
                                Session.TreePosition = ViewModelLocator.Instance.SirenViewModelInstance.CBSiren;
                                Session.TreeChildData = SirenViewModel.HC_UnitrolSweep;
                                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCUSweepChecked = true;
                                // A new collection replaces the list the combo box shows. It has
                                // seven entries, so the selected index is always the stored value
                                // minus one.
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList = new System.Collections.ObjectModel.ObservableCollection<string>();
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("1 Second");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("2 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("3 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("4 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("5 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("6 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("7 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerVisible = Visibility.Visible;
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerEnabled = true;
                                // The low three bits of the horn-ring TMRBtn read at the start
                                // pick the time. Example: 0x0B & 0x7 = 3 gives "3 Seconds" and
                                // index 2. A value of 0 adds no time child and leaves the selected
                                // index unchanged.
                                if (((hornRingTimer & 0x7) == 1)) {
                                    Session.TreeChildData = "1 Second";
                                    // The time is added under the first child of the siren node.
                                    // If that node has no children, Children[0] throws and the
                                    // load ends in the catch.
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 0;
                                }
                                else if (((hornRingTimer & 0x7) == 2)) {
                                    Session.TreeChildData = "2 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 1;
                                }
                                else if (((hornRingTimer & 0x7) == 3)) {
                                    Session.TreeChildData = "3 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 2;
                                }
                                else if (((hornRingTimer & 0x7) == 4)) {
                                    Session.TreeChildData = "4 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 3;
                                }
                                else if (((hornRingTimer & 0x7) == 5)) {
                                    Session.TreeChildData = "5 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 4;
                                }
                                else if (((hornRingTimer & 0x7) == 6)) {
                                    Session.TreeChildData = "6 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 5;
                                }
                                else if (((hornRingTimer & 0x7) == 7)) {
                                    Session.TreeChildData = "7 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 6;
                                }
                            }
                            else if ((Session.AllData[25].Reserve1 == 84)) {
                                // Same reset of the siren tree position as in the Sweep branch,
                                // before the Intersection entry is written.
                                Session.TreePosition = ViewModelLocator.Instance.SirenViewModelInstance.CBSiren;
                                Session.TreeChildData = SirenViewModel.HC_UnitrolIntersection;
                                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCUIntersectionChecked = true;
                                // The Intersection list steps by two seconds, so stored value n
                                // means 2n seconds at index n - 1.
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList = new System.Collections.ObjectModel.ObservableCollection<string>();
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("2 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("4 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("6 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("8 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("10 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("12 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerList.Add("14 Seconds");
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerVisible = Visibility.Visible;
                                ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerEnabled = true;
                                // Example: hornRingTimer 0x05 & 0x7 = 5 gives "10 Seconds" and
                                // index 4. Value 0 adds nothing and leaves the index unchanged.
                                if (((hornRingTimer & 0x7) == 1)) {
                                    Session.TreeChildData = "2 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 0;
                                }
                                else if (((hornRingTimer & 0x7) == 2)) {
                                    Session.TreeChildData = "4 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 1;
                                }
                                else if (((hornRingTimer & 0x7) == 3)) {
                                    Session.TreeChildData = "6 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 2;
                                }
                                else if (((hornRingTimer & 0x7) == 4)) {
                                    Session.TreeChildData = "8 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 3;
                                }
                                else if (((hornRingTimer & 0x7) == 5)) {
                                    Session.TreeChildData = "10 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 4;
                                }
                                else if (((hornRingTimer & 0x7) == 6)) {
                                    Session.TreeChildData = "12 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 5;
                                }
                                else if (((hornRingTimer & 0x7) == 7)) {
                                    Session.TreeChildData = "14 Seconds";
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.SirenViewModelInstance.CBSiren].Children[0].Children.Add(new TreeItems { Name = Session.TreeChildData });
                                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerSelectedIndex = 6;
                                }
                            }
                        }
                        break;
                    case 2:
                    case 10:
                        // From here the cases write under the button-control node through
                        // ButonControl instead of FunctArrayIndex.
                        Session.TreePosition = MainViewModel.Instance.CBButton_Control;
                        Session.TreeChildData = "Push On/Off";
                        MainViewModel.Instance.ButonControl(Session.TreePosition, Session.TreeChildData);
                        MainViewModel.Instance.RadioPushOnOff = true;
                        MainViewModel.Instance.DDTimerEnabled = false;
                        // Push On/Off clears the existing timer list in place instead of replacing
                        // it, and the timer dropdown is disabled.
                        MainViewModel.Instance.TimerList.Clear();
                        break;
                    // Exclusive leaves DDTimerEnabled and TimerList as they were before the load,
                    // because this case touches neither.
                    case 130:
                    case 138:
                        Session.TreePosition = MainViewModel.Instance.CBButton_Control;
                        Session.TreeChildData = "Exclusive";
                        MainViewModel.Instance.ButonControl(Session.TreePosition, Session.TreeChildData);
                        MainViewModel.Instance.RadioExclusive = true;
                        break;
                    case 4:
                    case 12:
                        Session.TreePosition = MainViewModel.Instance.CBButton_Control;
                        // The same name is used both for the ButonControl entry and for the later
                        // lookup that finds its node.
                        parentChildData = Session.TreeChildData = "Timer";
                        MainViewModel.Instance.ButonControl(Session.TreePosition, Session.TreeChildData);
                        MainViewModel.Instance.RadioTimer = true;
                        // Five entries, so stored value n means 4n seconds at index n - 1.
                        MainViewModel.Instance.TimerList = new System.Collections.ObjectModel.ObservableCollection<string>();
                        MainViewModel.Instance.TimerList.Add("4 Seconds");
                        MainViewModel.Instance.TimerList.Add("8 Seconds");
                        MainViewModel.Instance.TimerList.Add("12 Seconds");
                        MainViewModel.Instance.TimerList.Add("16 Seconds");
                        MainViewModel.Instance.TimerList.Add("20 Seconds");
                        MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.TimerVisiblity = Visibility.Visible;
                        MainViewModel.Instance.DDTimerEnabled = true;
                        MainViewModel.Instance.CBTimerVisibility = Visibility.Visible;
                        // The time comes from the current record's TMRBtn. Example: 0x13 & 0x7 = 3
                        // gives "12 Seconds" and index 2. The values 0, 6 and 7 match no branch
                        // and add nothing.
                        if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x7) == 1)) {
                            Session.TreeChildData = "4 Seconds";
                            // Finds the Timer child by name. If no child has that name,
                            // FirstOrDefault returns null and Add throws, which the catch logs,
                            // leaving SelectedTimerIndex unchanged.
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 0;
                        }
                        else if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x7) == 2)) {
                            Session.TreeChildData = "8 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 1;
                        }
                        else if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x7) == 3)) {
                            Session.TreeChildData = "12 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 2;
                        }
                        else if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x7) == 4)) {
                            Session.TreeChildData = "16 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 3;
                        }
                        else if (((Session.AllData[Session.ArrayPosition].TMRBtn & 0x7) == 5)) {
                            Session.TreeChildData = "20 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 4;
                        }
                        break;
                    // Cases 13, 16 and 24 share the Security Timer setup, with the same five
                    // four-second steps as Timer.
                    case 13:
                    case 16:
                    case 24:
                        Session.TreePosition = MainViewModel.Instance.CBButton_Control;
                        parentChildData = Session.TreeChildData = "Security Timer";
                        MainViewModel.Instance.ButonControl(Session.TreePosition, Session.TreeChildData);
                        MainViewModel.Instance.RadioSecurityTimer = true;
                        MainViewModel.Instance.TimerList = new System.Collections.ObjectModel.ObservableCollection<string>();
                        MainViewModel.Instance.TimerList.Add("4 Seconds");
                        MainViewModel.Instance.TimerList.Add("8 Seconds");
                        MainViewModel.Instance.TimerList.Add("12 Seconds");
                        MainViewModel.Instance.TimerList.Add("16 Seconds");
                        MainViewModel.Instance.TimerList.Add("20 Seconds");
                        MainViewModel.Instance.DDTimerEnabled = true;
                        MainViewModel.Instance.CBTimerVisibility = Visibility.Visible;
                        MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.TimerVisiblity = Visibility.Visible;
                        // The security time is read from AllData[19] whatever the current position
                        // is. So every button set to Security Timer shows the same time.
                        if (((Session.AllData[19].TMRBtn & 0x7) == 1)) {
                            Session.TreeChildData = "4 Seconds";
                            // Uses the same lookup by name as the Timer case, here for the
                            // Security Timer child.
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 0;
                        }
                        else if (((Session.AllData[19].TMRBtn & 0x7) == 2)) {
                            Session.TreeChildData = "8 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 1;
                        }
                        else if (((Session.AllData[19].TMRBtn & 0x7) == 3)) {
                            Session.TreeChildData = "12 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 2;
                        }
                        else if (((Session.AllData[19].TMRBtn & 0x7) == 4)) {
                            Session.TreeChildData = "16 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 3;
                        }
                        else if (((Session.AllData[19].TMRBtn & 0x7) == 5)) {
                            Session.TreeChildData = "20 Seconds";
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[MainViewModel.Instance.CBButton_Control].Children.Where(x => x.Name == (parentChildData)).FirstOrDefault().Children.Add(new TreeItems { Name = Session.TreeChildData });
                            MainViewModel.Instance.SelectedTimerIndex = 4;
                        }
                        break;
                }
            }
            catch (Exception ex) {
                // Logs the exception and returns normally, so the caller cannot tell a partial
                // load from a complete one.
                Logger.Log(ex);
            }
        }
    }
}
