using RENRELIO.Business;
using static RENRELIO.Business.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace RENRELIO
{
    /// <summary>
    /// Keeps its working positions in static fields, so each call sees what the previous call left
    /// behind. The records themselves live in Session.AllData, and the slot cursor and relay
    /// counters live on MainViewModel.Instance.
    /// </summary>
    public static class DataControl
    {
        /// <summary>
        /// Loop counter for the numbered pattern and intersection names. When a name matches, its
        /// value (1 to 30) is written as the record's data byte, and being a byte it goes into
        /// FunctData without a cast.
        /// </summary>
        private static byte lbPointer;
        /// <summary>
        /// Set to 1 by the button and timer branches of FunctionLookUp that change a header.
        /// FunctionLookUp clears it on entry. When it is 1 after those branches, the method returns
        /// before any function slot is touched.
        /// </summary>
        private static byte btnDataFlag;
        private static byte stepSigPointer1, stepSigPointer2, stepSigPointer3, stepSigPointer4;
        /// <summary>
        /// endArrayPosition is the array that holds the off records: 27 while Session.ArrayPosition
        /// is 3, otherwise the current array. dataPosition is the blank slot PatternPos last found,
        /// and endDataPostion is that slot's off index: dataPosition + 10, or the same index (in
        /// array 27) for array 3. All three keep their values between calls, so CalcCkSum, RelayPid
        /// and ExtRelayPid use whatever FunctionLookUp set last.
        /// </summary>
        private static int endArrayPosition, dataPosition, endDataPostion;
        private static string SMParent;

        /// <summary>
        /// A MID that RelayPid compares against to choose its playback PID list. The relay-row code
        /// in RelayPid writes only SSP2kRelay or SSP3kRelay, never this value.
        /// </summary>
        const byte PA640Relay = 0x94;

        /// <summary>
        /// Siren tab picks (by the name SirenViewModel gives them), and the Cycle and Brake functions
        /// of a download: PID and on data of their MID 115 records (or the MID sirenMids names), as
        /// PA640DataTree.LoadTree and DataTree.LoadSirenState read them back.
        /// </summary>
        private static readonly Dictionary<string, byte[]> sirenTones = new Dictionary<string, byte[]>
        {
            { SirenViewModel.SF_Wail, new byte[] { 112, 64 } },
            { SirenViewModel.PS_UnitrolWail, new byte[] { 112, 66 } },
            { SirenViewModel.SF_Yelp, new byte[] { 112, 32 } },
            { SirenViewModel.PS_UnitrolYelp, new byte[] { 112, 34 } },
            { SirenViewModel.SF_Priority, new byte[] { 112, 128 } },
            { SirenViewModel.SF_Manual, new byte[] { 112, 2 } },
            { SirenViewModel.SF_AirHorn, new byte[] { 112, 4 } },
            { SirenViewModel.PS_UnitrolAirHorn, new byte[] { 112, 5 } },
            { "HiLow", new byte[] { 112, 16 } },
            { SirenViewModel.PS_UnitrolHiLow, new byte[] { 112, 17 } },
            { SirenViewModel.PS_UnitrolUltraHiLow, new byte[] { 112, 18 } },
            { SirenViewModel.PS_UnitrolHetro, new byte[] { 112, 19 } },
            { SirenViewModel.PS_UnitrolFutura, new byte[] { 112, 21 } },
            { SirenViewModel.SC_StandBy, new byte[] { 112, 1 } },
            { SirenViewModel.PS_ManualCoastDown, new byte[] { 118, 2 } },
            { "HiLow Coast Down", new byte[] { 118, 16 } },
            { SirenViewModel.PS_YelpCoastDown, new byte[] { 118, 32 } },
            { SirenViewModel.PS_WailCoastDown, new byte[] { 118, 64 } },
            { SirenViewModel.PS_PriorityCoastDown, new byte[] { 118, 128 } },
            { SirenViewModel.SF_Radio, new byte[] { 114, 1 } },
            { SirenViewModel.HC_HornRingTransfer, new byte[] { 116, 1 } },
            { SirenViewModel.SC_AutoSweep, new byte[] { 120, 1 } },
            { SirenViewModel.SC_ManualSweep, new byte[] { 121, 1 } },
            { SirenViewModel.IC_SirenMute, new byte[] { 122, 1 } },
            { SirenViewModel.IC_Alarm, new byte[] { 112, 144 } },
            { SirenViewModel.SC_SirenDependentDisable, new byte[] { 64, 1 } },
            { "White Light Cutoff", new byte[] { 56, 1 } },
            { "Cycle", new byte[] { 124, 1 } },
            { "Brake", new byte[] { 125, 1 } }
        };

        /// <summary>
        /// Siren tab picks of sirenTones whose records carry another MID than 115: Siren Dependent
        /// Disable (MID 113) and the input control's White Light Cutoff, the lightbar record below.
        /// </summary>
        private static readonly Dictionary<string, byte> sirenMids = new Dictionary<string, byte>
        {
            { SirenViewModel.SC_SirenDependentDisable, 113 },
            { "White Light Cutoff", 114 }
        };

        /// <summary>
        /// Slot of the on record whose checksum CalcCkSum computed last, which is the record the last
        /// pick wrote.
        /// </summary>
        public static int LastOnPosition { get; set; }

        /// <summary>
        /// Applies one picked name to the current array. Header choices change CTRLBtn, TMRBtn or
        /// Reserve1 and return without moving the slot cursor. Pattern and intersection picks,
        /// relay picks and warning labels also return early. Every other pick that reaches the end
        /// advances MainViewModel.Instance.FunctPosition by one, including names no branch
        /// recognises. Any exception is traced, logged, and resets the cursor to 0.
        /// </summary>
        public static void FunctionLookUp(string functionData)
        {
            // Cleared first so that a flag left by an earlier call cannot cut this pick short at
            // the header check below.
            btnDataFlag = 0;

            // Everything below runs inside the try. A null name fails at the first Equals, and an
            // index outside AllData or StrData fails at its write; both end in the catch instead
            // of reaching the caller.
            try
            {
                //####################################### Button Function ##########################################

                if (functionData.Equals(ButtonControlType.Stop.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Stop stores its enum value. For arrays other than 19, the low three TMRBtn
                    // bits (the timer code) are cleared and higher bits such as 0x10 are kept.
                    // Array 19 keeps its TMRBtn, whose low bits there hold the delay code, and
                    // gets 0x08 added to CTRLBtn instead.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)ButtonControlType.Stop;
                    if (Session.ArrayPosition != 19)
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                    else
                        Session.AllData[Session.ArrayPosition].CTRLBtn += 0x08;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(ButtonControlType.Start.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Start follows the same rule as Stop: enum value in CTRLBtn, timer code
                    // cleared outside array 19, and 0x08 added to CTRLBtn on array 19.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)ButtonControlType.Start;
                    if (Session.ArrayPosition != 19)
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                    else
                        Session.AllData[Session.ArrayPosition].CTRLBtn += 0x08;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(ButtonControlType.StopMoment.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Stop Momentary stores 0x82 and zeroes the whole TMRBtn. That removes the
                    // 0x10 On Power Up bit and, on array 19, the delay code as well. On array 19,
                    // CTRLBtn ends as 0x8A.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0x82;
                    Session.AllData[Session.ArrayPosition].TMRBtn = 0;
                    btnDataFlag = 1;
                    if (Session.ArrayPosition == 19)
                        Session.AllData[Session.ArrayPosition].CTRLBtn += 0x08;
                }
                else if (functionData.Equals(ButtonControlType.StopToggle.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Stop Toggle stores 0x04 and clears the timer code on every array, array 19
                    // included. Array 19 then reads 0x0C. Both 0x04 and 0x0C make the even-second
                    // delay picks below write into the current array.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0x04;
                    Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                    if (Session.ArrayPosition == 19)
                        Session.AllData[Session.ArrayPosition].CTRLBtn += 0x08;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(ButtonControlType.StartMoment.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Start Momentary stores 0x10 and sets TMRBtn to exactly 0x01, dropping any
                    // other bits. On array 19, CTRLBtn becomes 0x18. Both 0x10 and 0x18 send the
                    // delay picks below to array 19.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0x10;
                    Session.AllData[Session.ArrayPosition].TMRBtn = 0x01;
                    btnDataFlag = 1;
                    if (Session.ArrayPosition == 19)
                        Session.AllData[Session.ArrayPosition].CTRLBtn += 0x08;
                }
                else if (functionData.Equals(ButtonControlType.StartCancel.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // Start Cancel stores 0x40, the only CTRLBtn value for which the hour picks
                    // below take effect. It clears the timer code to 0, the same code Off
                    // W/Ignition writes. No 0x08 is added here, even on array 19.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0x40;
                    Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("Unitrol Sweep"))
                {
                    // Unitrol Sweep marks array 25 with Reserve1 83 and clears its timer code. The
                    // later seconds picks read Reserve1 to choose between the sweep table, where
                    // the code equals the number of seconds, and the intersection table.
                    Session.AllData[25].Reserve1 = 83;
                    Session.AllData[25].TMRBtn &= 0xF8;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("Unitrol Intersection"))
                {
                    // Unitrol Intersection marks Reserve1 84. Its table halves the time: 2 seconds
                    // is code 1, 4 is code 2, and so on up to 14, which is code 7. The seconds
                    // picks OR their code in, so clearing the low bits here is what lets a single
                    // later pick set the code exactly.
                    Session.AllData[25].Reserve1 = 84;
                    Session.AllData[25].TMRBtn &= 0xF8;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.SC_OnPowerUp))
                {
                    // The siren options below are header bits, read back by PA640DataTree.LoadTree:
                    // On Power Up is bit 0x10 of the input's TMRBtn, the horn ring options sit in
                    // array 25 (TMRBtn 0x20 Air Horn or clear for Manual, 0x08 on power up;
                    // Reserve1 0xFF TAP II, 0x48 Hands Free). They take no function slot.
                    Session.AllData[Session.ArrayPosition].TMRBtn |= 0x10;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.HC_HRAirHorn))
                {
                    // Air Horn sets bit 0x20 of array 25's TMRBtn, whatever array is current.
                    // Manual below clears only that bit, so the two picks switch one bit between
                    // them.
                    Session.AllData[25].TMRBtn |= 0x20;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.HC_HRManual))
                {
                    // 0xDF is every bit except 0x20, so the timer code and the 0x08 power-up bit
                    // stay as they were.
                    Session.AllData[25].TMRBtn &= 0xDF;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.HC_HornRingOnPowerUp))
                {
                    // Horn ring on power up is bit 0x08 of array 25's TMRBtn. It sits above the
                    // three timer bits, so the Unitrol picks' & 0xF8 leaves it set.
                    Session.AllData[25].TMRBtn |= 0x08;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.HC_TAPIIHornRing))
                {
                    // TAP II replaces array 25's Reserve1 outright. That is the same byte where
                    // Unitrol Sweep and Intersection leave 83 or 84, so whichever of these four is
                    // picked last is what the seconds picks will see.
                    Session.AllData[25].Reserve1 = 0xFF;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(SirenViewModel.HC_HandsFree))
                {
                    // Hands Free stores 0x48. With Reserve1 neither 83 nor 84, the 2, 6 and 12
                    // second picks leave array 25 unchanged, and so do 4 and 8 unless the current
                    // button is a momentary or toggle type.
                    Session.AllData[25].Reserve1 = 0x48;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("Off W/Ignition"))
                {
                    // Off W/Ignition clears the timer code to 0, but only on a Start Cancel button
                    // (CTRLBtn 0x40). It sets btnDataFlag either way, so this pick never reaches
                    // the function tables.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("0.5 Hours"))
                {
                    // The hour picks act only on a Start Cancel button. Each clears the three
                    // timer bits and sets a code: 0.5 h is 1, 1.0 h is 2, 1.5 h is 3, 2.0 h is 4,
                    // 2.5 h is 5, 3.0 h is 6, 4.0 h is 7. Example: TMRBtn 0x10 with 1.5 Hours
                    // becomes 0x13, keeping the On Power Up bit.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x01;
                        // btnDataFlag is set only inside the test. On any other button type, the
                        // pick goes on into the function tables and, if nothing there claims it,
                        // advances the slot cursor.
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("1.0 Hours"))
                {
                    // 1.0 Hours is code 2, written over the old code. On a button other than 0x40,
                    // neither the code nor the flag changes.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x02;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("1.5 Hours"))
                {
                    // 1.5 Hours is code 3. The & 0xF8 first is what keeps it from merging with an
                    // earlier code: 4 | 3 would give 7, not 3.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x03;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("2.0 Hours"))
                {
                    // 2.0 Hours is code 4, the top bit of the three-bit field.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x04;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("2.5 Hours"))
                {
                    // 2.5 Hours is code 5 (bits 0x04 and 0x01).
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x05;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("3.0 Hours"))
                {
                    // 3.0 Hours is code 6.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x06;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("4.0 Hours"))
                {
                    // 4.0 Hours is code 7, the largest the field holds, so the list skips 3.5
                    // hours.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x07;
                        btnDataFlag = 1;
                    }
                }
                else if (functionData.Equals("1 Second"))
                {
                    // 1 Second ORs code 1 into array 25 without testing Reserve1. With Reserve1
                    // 84, code 1 is also what 2 Seconds writes.
                    Session.AllData[25].TMRBtn |= 0x01;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("3 Seconds"))
                {
                    // 3 Seconds ORs code 3 without a test. OR only adds bits, so an existing code
                    // mixes in: 0x02 | 0x03 is 0x03, and 0x04 | 0x03 is 0x07.
                    Session.AllData[25].TMRBtn |= 0x03;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("5 Seconds"))
                {
                    // 5 Seconds is code 5, the same code that 10 Seconds writes for the
                    // intersection table.
                    Session.AllData[25].TMRBtn |= 0x05;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("7 Seconds"))
                {
                    // 7 Seconds is code 7, the same as 14 Seconds below.
                    Session.AllData[25].TMRBtn |= 0x07;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("2 Seconds"))
                {
                    // 2 Seconds depends on the Unitrol mode: code 2 for Sweep (83), code 1 for
                    // Intersection (84), and nothing for any other Reserve1. The flag is set in
                    // every case, so the pick stops here.
                    if (Session.AllData[25].Reserve1 == 83)
                        Session.AllData[25].TMRBtn |= 0x02;
                    else if (Session.AllData[25].Reserve1 == 84)
                        Session.AllData[25].TMRBtn |= 0x01;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("OFF"))
                {
                    // OFF clears the current array's timer code for types 0x10, 0x0D, 0x04, 0x0C
                    // and 0x18, the ones the delay picks below react to. It never sets
                    // btnDataFlag, so the pick continues into the function tables and, unless a
                    // relay handler claims it, moves the slot cursor on.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[Session.ArrayPosition].TMRBtn &= 0xF8;
                }
                else if (functionData.Equals("4 Seconds"))
                {
                    // For 0x10, 0x0D and 0x18 the delay goes into array 19, whatever button is
                    // selected, and replaces its low three bits; the other bits are Button 14's own
                    // (On Power Up), which array 19 is. The code is seconds / 4: 4 is 1, 8 is
                    // 2, 12 is 3, 16 is 4 and 20 is 5. For 0x04 and 0x0C the same code is OR-ed
                    // into the current array. Otherwise the array-25 Unitrol tables apply.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[19].TMRBtn = (byte)((Session.AllData[19].TMRBtn & 0xF8) | 0x01);
                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                            Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C)
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x01;
                    else if (Session.AllData[25].Reserve1 == 83)
                        Session.AllData[25].TMRBtn |= 0x04;
                    else if (Session.AllData[25].Reserve1 == 84)
                        Session.AllData[25].TMRBtn |= 0x02;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("6 Seconds"))
                {
                    // 6 Seconds is code 6 in Sweep mode and code 3 in Intersection mode. It has no
                    // momentary or toggle branch, so it never writes array 19.
                    if (Session.AllData[25].Reserve1 == 83)
                        Session.AllData[25].TMRBtn |= 0x06;
                    else if (Session.AllData[25].Reserve1 == 84)
                        Session.AllData[25].TMRBtn |= 0x03;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("8 Seconds"))
                {
                    // 8 Seconds is delay code 2 (8 / 4). For the momentary types it goes into
                    // array 19 over its low three bits; for the toggle types it is ORed into the
                    // current array; otherwise it is code 4 in Intersection mode. Sweep mode has
                    // no 8-second entry. Example: array 19 TMRBtn 0x13 becomes 0x12.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[19].TMRBtn = (byte)((Session.AllData[19].TMRBtn & 0xF8) | 0x02);
                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                            Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C)
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x02;
                    else if (Session.AllData[25].Reserve1 == 84)
                        Session.AllData[25].TMRBtn |= 0x04;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("10 Seconds"))
                {
                    // 10 Seconds ORs code 5 into array 25 without a test, matching the
                    // intersection table's 10 / 2.
                    Session.AllData[25].TMRBtn |= 0x05;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("12 Seconds"))
                {
                    // 12 Seconds is delay code 3 for momentary types, ORed code 3 for toggle
                    // types, and Intersection code 6 otherwise. Example: a toggle array whose
                    // TMRBtn low bits are 0 ends with 0x03 there.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[19].TMRBtn = (byte)((Session.AllData[19].TMRBtn & 0xF8) | 0x03);
                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                            Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C)
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x03;
                    else if (Session.AllData[25].Reserve1 == 84)
                        Session.AllData[25].TMRBtn |= 0x06;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("14 Seconds"))
                {
                    // 14 Seconds ORs 7 into array 25 without checking Reserve1.
                    Session.AllData[25].TMRBtn |= 0x07;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("16 Seconds"))
                {
                    // 16 Seconds is delay code 4 (16 / 4). It has no array-25 branch, so on other
                    // button types it only sets the flag.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[19].TMRBtn = (byte)((Session.AllData[19].TMRBtn & 0xF8) | 0x04);
                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                            Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C)
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x04;
                    btnDataFlag = 1;
                }
                else if (functionData.Equals("20 Seconds"))
                {
                    // 20 Seconds is delay code 5, the largest the momentary and toggle delays use.
                    // Example: array 19 TMRBtn 0x13 becomes 0x15.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0D ||
                        Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                        Session.AllData[19].TMRBtn = (byte)((Session.AllData[19].TMRBtn & 0xF8) | 0x05);
                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 ||
                            Session.AllData[Session.ArrayPosition].CTRLBtn == 0x0C)
                        Session.AllData[Session.ArrayPosition].TMRBtn |= 0x05;
                    btnDataFlag = 1;
                }

                //##################################################################################################

                if (Session.ArrayPosition == 3)
                    endArrayPosition = 27;
                else
                    endArrayPosition = Session.ArrayPosition;

                //######################################### PID FUNCTION ###########################################

                // A button or timer setting writes no slot, so its pick keeps the bytes of a
                // blank slot (LastOnPosition -1).
                if (btnDataFlag == 1)
                {
                    // Returning here also skips the FunctPosition += 1 at the end, so the next
                    // function pick lands on the same slot. endArrayPosition has already been
                    // refreshed above for the current array.
                    LastOnPosition = -1;
                    return;
                }

                // Warning Command Labels

                if (functionData == "Front ILS")
                    return;
                // Warning command labels, starting with Front ILS just above, are list headings.
                // They return before any slot, header or LastOnPosition changes and without moving
                // the cursor.
                if (functionData == "Front SIFZ")
                    return;
                if (functionData == "Rear Lower ILS")
                    return;
                if (functionData == "Rear Upper ILS")
                    return;
                if (functionData == "CN SignalMaster Front")
                    return;
                if (functionData == "CN SignalMaster Rear")
                    return;
                if (functionData == "Warn Step 1")
                    return;
                if (functionData == "Warn Step 2")
                    return;
                if (functionData == "Warn Step 3")
                    return;
                if (functionData == "Warn Step 4")
                    return;
                if (functionData == "Warn Step 5")
                    return;
                if (functionData == "Warn Step 6")
                    return;
                if (functionData == "Warn Step 7")
                    return;
                if (functionData == "Warn Step 8")
                    return;
                if (functionData == "Warn Step 9")
                    return;
                if (functionData == "Warn Step 10")
                    return;
                if (functionData == "Warn Step 11")
                    return;
                if (functionData == "Warn Step 12")
                    return;
                if (functionData == "Warn Step 13")
                    return;
                if (functionData == "Warn Step 14")
                    return;
                if (functionData == "Split Left")
                    return;
                if (functionData == "Split Right")
                    return;

                // Control Head
                if (MainViewModel.Instance.ParentNode == MainViewModel.Instance.CBControl_Head)
                {
                    // Control head inputs are MID 113 records. Slide switches 1 to 3 use PIDs 1 to
                    // 3, buttons 1 to 5 use PIDs 4 to 8, and buttons 14 and 15 use PIDs 19 and 20.
                    // On data is 1, off data is 0. No case returns, so after the write the pick
                    // falls through the later tests and advances the cursor.
                    switch (functionData)
                    {
                        case "Active Slide Switch 1":
                            // Slide switch 1: 113 + 1 + 1 = 115, so CalcCkSum stores 141 on the on
                            // record and 142 (256 - 114) on the off record.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 1;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 1;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            // CalcCkSum takes only the on index and finds the off record itself at
                            // that index + Session.DataOffPosition of endArrayPosition, which is
                            // where the lines above wrote it.
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Slide Switch 2":
                            // Slide switch 2 is PID 2: on checksum 140, off 141.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 2;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 2;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Slide Switch 3":
                            // Slide switch 3 is PID 3: the on sum of 117 gives checksum 139, and
                            // the off sum of 116 gives 140.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 3;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 3;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 1":
                            // Button 1 is PID 4, three above its number: on checksum 138 (256 -
                            // 118), off 139.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 4;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 4;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 2":
                            // Button 2 is PID 5: on checksum 137, off 138.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 5;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 5;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 3":
                            // Button 3 is PID 6: the on sum is 120, so the checksum is 136; off is
                            // 137.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 6;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 6;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 4":
                            // Button 4 is PID 7: on checksum 135, off 136.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 7;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 7;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 5":
                            // Button 5 is PID 8: the on sum of 122 gives 134; off is 135.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 8;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 8;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 14":
                            // Button 14 jumps to PID 19, five above its number: the on sum of 133
                            // gives checksum 123, and off gives 124.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 19;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 19;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;

                        case "Active Button 15":
                            // Button 15 is PID 20: on checksum 122, off 123.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 113;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 20;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ControlHead;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 113;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 20;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ControlHead;
                            DataControl.CalcCkSum(MainViewModel.Instance.FunctPosition);
                            break;
                    }
                }

                // Intersection Pattern Generation.
                if (MainViewModel.Instance.ParentNode == ViewModelLocator.Instance.ILSSystemViewModelInstance.CBILS_System)
                {
                    // Stamps the FunctPosition pair, which the non-pattern ILS entries below
                    // write into; pattern records are stamped in their own branch.
                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                    Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;

                    // PatternPos runs for every ILS pick, before the name is known. It leaves the
                    // highest blank slot at or below 9 (19 for array 3) in dataPosition; only the
                    // pattern and intersection loops use it.
                    PatternPos();
                    // A pattern's off record sits ten slots above its on record in the same array,
                    // e.g. on at 9, off at 19.
                    endDataPostion = dataPosition + 10;
                    // For array 3 the off records live in array 27 (endArrayPosition) at the same
                    // index, so on at 19 in array 3 pairs with off at 19 in array 27.
                    if (Session.ArrayPosition == 3)
                        endDataPostion = dataPosition;

                    // ILS Front Pattern.
                    for (lbPointer = 1; lbPointer <= 28; lbPointer++)
                    {
                        // Compares the pick with "ILS Front Pattern 1" through "ILS Front Pattern
                        // 28". The byte turns into its decimal text, so a match leaves lbPointer
                        // at the pattern number. Names outside 1 to 28 go on to the fixed entries
                        // below.
                        if (functionData == "ILS Front Pattern " + lbPointer)
                        {
                            // Pattern records are MID 121, PID 33, with the pattern number as on
                            // data and 0 as off data. Example: pattern 5 sums to 159, giving
                            // checksum 97; the off record sums to 154, giving 102.
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 121;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 33;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                            // The off record goes to endDataPostion, not to FunctPosition +
                            // DataOffPosition, so a pattern does not use the slot cursor.
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 121;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 33;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                            // CalcCkSum is handed dataPosition: it sets LastOnPosition to that
                            // slot and checksums the off record it derives from dataPosition +
                            // Session.DataOffPosition of endArrayPosition.
                            CalcCkSum(dataPosition);
                            // Returning skips the cursor step at the end. Patterns therefore fill
                            // from the top blank slot downward, while other functions fill from
                            // FunctPosition upward.
                            return;
                        }
                    }

                    // ILS Front Intersection.
                    for (lbPointer = 1; lbPointer <= 28; lbPointer++)
                    {
                        // Intersection names 1 to 28 use the same slot search and pairing as the
                        // patterns above, with PID 99.
                        if (functionData == "ILS Front Intersection " + lbPointer)
                        {
                            // Example: front intersection 28 sums to 121 + 99 + 28 = 248, giving
                            // checksum 8; its off record sums to 220, giving 36.
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 121;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 99;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 121;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 99;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                            // As with patterns, the intersection's slot becomes LastOnPosition and
                            // the cursor does not move.
                            CalcCkSum(dataPosition);
                            return;
                        }
                    }

                    // The fixed ILS entries below write MID 121 at the FunctPosition pair, with on
                    // data 1 to 4 and off data 0. They do not return, so the pick then runs
                    // through the rear sections, the siren and lightbar tests and the relay
                    // handlers, and finally advances the cursor.
                    if (functionData == "ILS Front Dimming")
                    {
                        // Front Dimming is PID 101: the on sum of 223 gives checksum 33, and the
                        // off sum of 222 gives 34.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 101;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 101;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        // LastOnPosition becomes FunctPosition here, the slot the cursor step will
                        // leave behind.
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Front Light Cutoff")
                    {
                        // Front Light Cutoff is PID 97, with on checksum 37 and off 38; the rear
                        // sections use PID 98 for their cutoff.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 97;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 97;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Takedown")
                    {
                        // ILS Takedown writes the same record as Takedown 1 below: PID 66, data 1,
                        // on checksum 68, off 69.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 66;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 66;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Takedown 1")
                    {
                        // Takedown 1, 2 and 3 differ only in the on data byte (1 to 3), so only
                        // the on checksum changes: 68, 67, 66.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 66;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 66;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Takedown 2")
                    {
                        // Takedown 2: the on sum of 189 gives checksum 67; the off record is
                        // identical to Takedown 1's.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 66;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 66;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Takedown 3")
                    {
                        // Takedown 3: on data 3, checksum 66.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 66;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x03;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 66;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS SteadyBurn")
                    {
                        // ILS SteadyBurn is PID 48 with data 1: on checksum 86, off 87. SteadyBurn
                        // 1 below writes the same bytes.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 48;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 48;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "SteadyBurn 1")
                    {
                        // SteadyBurn 1 matches ILS SteadyBurn byte for byte.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 48;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 48;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "SteadyBurn 2")
                    {
                        // SteadyBurn 2 raises the on data to 2, giving on checksum 85.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 48;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 48;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Flashing Takedown")
                    {
                        // Flashing Takedown is PID 100, the PID the lightbar's Flash
                        // Takedown/Alley also uses: the on sum of 222 gives checksum 34, and off
                        // gives 35.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 100;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 100;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS White Light Cutoff")
                    {
                        // ILS White Light Cutoff is PID 56 under MID 121: on checksum 78, off 79.
                        // The lightbar and siren White Light Cutoff use the same PID under MID
                        // 114.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 56;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 56;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Scene Light")
                    {
                        // ILS Scene Light equals Scene Light 1: PID 70, data 1, on checksum 64,
                        // off 65.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 70;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 70;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Light 1")
                    {
                        // Scene Light n puts n in the on data; n = 1 sums to 192.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 70;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 70;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Light 2")
                    {
                        // Scene Light 2: the on sum of 193 gives checksum 63.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 70;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 70;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Light 3")
                    {
                        // Scene Light 3: the on sum of 194 gives checksum 62.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 70;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x03;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 70;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Scene Left")
                    {
                        // ILS Scene Left, the same as Scene Left 1: PID 72, on checksum 62, off
                        // 63.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 72;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 72;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Left 1")
                    {
                        // Scene Left 1: the on sum is 194, so the checksum is 62.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 72;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 72;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Left 2")
                    {
                        // Scene Left 2: on checksum 61.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 72;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 72;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Left 3")
                    {
                        // Scene Left 3: on checksum 60.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 72;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x03;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 72;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Scene Right")
                    {
                        // ILS Scene Right, the same as Scene Right 1: PID 71, one below Scene
                        // Left; on checksum 63, off 64.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 71;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 71;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Right 1")
                    {
                        // Scene Right 1: the on sum is 193, checksum 63.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 71;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 71;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Right 2")
                    {
                        // Scene Right 2: on checksum 62.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 71;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 71;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Scene Right 3")
                    {
                        // Scene Right 3: on checksum 61.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 71;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x03;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 71;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "ILS Cruise Light")
                    {
                        // ILS Cruise Light, the same as Cruise Light 1: PID 49, on checksum 85,
                        // off 86.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Cruise Light 1")
                    {
                        // Cruise Light 1: on sum 171.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Cruise Light 2")
                    {
                        // Cruise Light 2: on checksum 84.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Cruise Light 3")
                    {
                        // Cruise Light 3: on checksum 83.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x03;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                    else if (functionData == "Cruise Light 4")
                    {
                        // Cruise Light 4 is the only ILS entry with on data 4: the on sum of 174
                        // gives checksum 82.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 121;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x04;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 121;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // ILS RearL Pattern.
                    if (ViewModelLocator.Instance.ILSSystemViewModelInstance.SRI_RearLowerILSChecked)
                    {
                        // The rear lower section runs only while SRI_RearLowerILSChecked is set,
                        // and it searches for its own free slot. It writes TabType inside each
                        // branch, as the front section does.
                        PatternPos();
                        endDataPostion = dataPosition + 10;
                        if (Session.ArrayPosition == 3)
                            endDataPostion = dataPosition;

                        // Rear lower patterns run from 1 to 30, two more than the front and rear
                        // upper lists; the intersection list below stops at 28.
                        for (lbPointer = 1; lbPointer <= 30; lbPointer++)
                        {
                            if (functionData == "ILS Rear Lower Pattern " + lbPointer)
                            {
                                // Rear lower records are MID 122. Example: pattern 30 sums to 122
                                // + 33 + 30 = 185, giving checksum 71; the off record sums to 155,
                                // giving 101.
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 122;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 33;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 122;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 33;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                                // LastOnPosition becomes the pattern slot, and the return leaves
                                // the cursor in place.
                                CalcCkSum(dataPosition);
                                return;
                            }
                        }

                        // ILS Rear Lower Intersection.
                        for (lbPointer = 1; lbPointer <= 28; lbPointer++)
                        {
                            // Rear lower intersections 1 to 28, PID 99.
                            if (functionData == "ILS Rear Lower Intersection " + lbPointer)
                            {
                                // Example: intersection 28 sums to 249, giving checksum 7; the off
                                // record sums to 221, giving 35.
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 122;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 99;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 122;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 99;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                                CalcCkSum(dataPosition);
                                return;
                            }
                        }

                        // The rear lower fixed entries share the FunctPosition pair with the front
                        // ones and use MID 122. A pick reaches them only while
                        // SRI_RearLowerILSChecked is set; otherwise it goes on to the rear upper
                        // section.
                        if (functionData == "ILS RearL Dimming")
                        {
                            // RearL Dimming is PID 101: the on sum of 224 gives checksum 32; off
                            // is 33.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 122;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 101;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 122;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 101;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS RearL Light Cutoff")
                        {
                            // RearL Light Cutoff is PID 98: on checksum 35, off 36.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 122;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 98;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 122;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 98;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS RearL Work Light")
                        {
                            // RearL Work Light is PID 69: the on sum of 192 gives checksum 64; off
                            // is 65.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 122;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 69;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 122;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 69;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS RearL Cruise Light")
                        {
                            // RearL Cruise Light is PID 49: on checksum 84, off 85.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 122;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 122;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                    }

                    // ILS RearU Pattern.
                    if (MainViewModel.Instance.ParentNode == ViewModelLocator.Instance.ILSSystemViewModelInstance.CBILS_System)
                    {
                        // The test above repeats the one around the whole ILS section, so the rear
                        // upper names are tried for every ILS pick that has not returned yet,
                        // whatever SRI_RearLowerILSChecked says.
                        PatternPos();
                        // Pairing works as for the front: the off record sits ten slots above, or
                        // at the same index of array 27 for array 3.
                        endDataPostion = dataPosition + 10;
                        if (Session.ArrayPosition == 3)
                            endDataPostion = dataPosition;

                        // Rear upper patterns 1 to 28.
                        for (lbPointer = 1; lbPointer <= 28; lbPointer++)
                        {
                            if (functionData == "ILS Rear Upper Pattern " + lbPointer)
                            {
                                // Rear upper records are MID 123. Example: pattern 1 sums to 157,
                                // giving checksum 99; the off record sums to 156, giving 100.
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 123;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 33;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 123;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 33;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                                // Hands dataPosition to CalcCkSum, which makes it LastOnPosition.
                                CalcCkSum(dataPosition);
                                return;
                            }
                        }

                        // ILS Rear Upper Intersection.
                        for (lbPointer = 1; lbPointer <= 28; lbPointer++)
                        {
                            // Rear upper intersections 1 to 28.
                            if (functionData == "ILS Rear Upper Intersection " + lbPointer)
                            {
                                // Example: intersection 28 sums to 250, giving checksum 6; the off
                                // record sums to 222, giving 34.
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 123;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 99;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                                Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.ILS;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 123;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 99;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                                Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.ILS;
                                CalcCkSum(dataPosition);
                                return;
                            }
                        }

                        // Rear upper fixed entries write the FunctPosition pair with MID 123.
                        if (functionData == "ILS RearU Dimming")
                        {
                            // RearU Dimming is PID 101: the on sum of 225 gives checksum 31; off
                            // is 32.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 123;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 101;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 123;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 101;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS URear Light Cutoff")
                        {
                            // Light cutoff is PID 98 as in the rear lower list: on checksum 34,
                            // off 35.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 123;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 98;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 123;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 98;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS RearU Work Light")
                        {
                            // RearU Work Light is PID 69: on checksum 63, off 64.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 123;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 69;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 123;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 69;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                        else if (functionData == "ILS RearU Cruise Light")
                        {
                            // RearU Cruise Light is PID 49: the on sum of 173 gives checksum 83;
                            // off is 84.
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 123;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.ILS;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 123;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                            Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.ILS;
                            CalcCkSum(MainViewModel.Instance.FunctPosition);
                        }
                    }
                }

                // Siren tab pick: MID 115 (or its sirenMids MID) with its PID and data on, data 0 off,
                // at the FunctPosition pair.
                if (MainViewModel.Instance.ParentNode == ViewModelLocator.Instance.SirenViewModelInstance.CBSiren && sirenTones.TryGetValue(functionData, out byte[] tone))
                {
                    // on is the current array's record at FunctPosition, and off is
                    // endArrayPosition's record at FunctPosition + Session.DataOffPosition, the
                    // pair CalcCkSum reads. A name found in sirenTones while a different tab is
                    // open writes nothing here.
                    FunctionData on = Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition];
                    FunctionData off = Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition];
                    // The MID is 115 unless sirenMids lists the name: Siren Dependent Disable gets
                    // 113 and White Light Cutoff gets 114.
                    on.FunctMID = off.FunctMID = sirenMids.TryGetValue(functionData, out byte mid) ? mid : (byte)115;
                    // tone[0] is the PID and tone[1] the on data. Example: Wail gives MID 115, PID
                    // 112, data 64. The sum of 291 keeps its low byte 35, so the on checksum is
                    // 221, and the off sum of 227 gives 29.
                    on.FunctPID = off.FunctPID = tone[0];
                    on.FunctData = tone[1];
                    // Off data is 0 for every tone, so the off records of different siren picks
                    // differ only in MID and PID.
                    off.FunctData = 0x00;
                    // Both records are tagged SIREN, including the MID 113 and 114 ones, so the
                    // tag comes from this branch and not from the MID.
                    on.TabType = off.TabType = TabTypes.SIREN;
                    // No return follows. The pick runs on past the lightbar test and through the
                    // relay handlers, then advances the cursor by one.
                    CalcCkSum(MainViewModel.Instance.FunctPosition);
                }

                // Lightbar Pattern Generation.
                if (MainViewModel.Instance.ParentNode == ViewModelLocator.Instance.LightbarViewModelInstance.CBLightbar)
                {
                    // Stamps the FunctPosition pair, which the non-pattern lightbar entries
                    // below write into; pattern records are stamped in their own branch.
                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                    Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;

                    // PatternPos looks for the highest blank slot at or below 9 (19 on array 3)
                    // before the name is tested.
                    PatternPos();
                    // Example: if the blank slot found is 8, the on record goes at 8 and the off
                    // record at 18.
                    endDataPostion = dataPosition + 10;
                    if (Session.ArrayPosition == 3)
                        endDataPostion = dataPosition;

                    // Lightbar Pattern.
                    for (lbPointer = 1; lbPointer <= 30; lbPointer++)
                    {
                        // Lightbar patterns 1 to 30.
                        if (functionData == "Lightbar Pattern " + lbPointer)
                        {
                            // Lightbar records are MID 114. Example: pattern 30 sums to 177,
                            // giving checksum 79; the off record sums to 147, giving 109.
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 114;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 33;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.Lightbar;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 114;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 33;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.Lightbar;
                            // The pattern slot becomes LastOnPosition.
                            CalcCkSum(dataPosition);
                            // The return keeps the cursor where it was.
                            return;
                        }
                    }

                    // Lightbar Intersection.
                    for (lbPointer = 1; lbPointer <= 30; lbPointer++)
                    {
                        // Lightbar intersection names read "Intersection Pattern n" and run from 1
                        // to 30.
                        if (functionData == "Intersection Pattern " + lbPointer)
                        {
                            // Example: intersection 30 sums to 243, giving checksum 13; the off
                            // record sums to 213, giving 43.
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctMID = 114;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctPID = 99;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].FunctData = lbPointer;
                            Session.AllData[Session.ArrayPosition].StrData[dataPosition].TabType = TabTypes.Lightbar;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctMID = 114;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctPID = 99;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].FunctData = 0;
                            Session.AllData[endArrayPosition].StrData[endDataPostion].TabType = TabTypes.Lightbar;
                            CalcCkSum(dataPosition);
                            return;
                        }
                    }

                    // Steady Burn.
                    if (functionData == "Steady Burn")
                    {
                        // Steady Burn is PID 48 under MID 114: the on sum of 163 gives checksum
                        // 93, and off gives 94. The fixed lightbar entries that follow all use the
                        // FunctPosition pair, on data 1 (2 for Cruise Light II) and off data 0.
                        // None returns, so each advances the cursor at the end.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 48;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 48;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Cruise Light.
                    else if (functionData == "Cruise Light LB")
                    {
                        // Cruise Light LB is PID 49: on checksum 92, off 93.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Cruise Light II.
                    else if (functionData == "Cruise Light II LB")
                    {
                        // Cruise Light II LB is the same PID with on data 2: the on sum of 165
                        // gives checksum 91.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 49;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x02;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 49;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Scene Left.
                    else if (functionData == "Scene Left")
                    {
                        // Scene Left is PID 72: the on sum of 187 gives checksum 69; off is 70.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 72;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 72;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Scene Right.
                    else if (functionData == "Scene Right")
                    {
                        // Scene Right is PID 71: on checksum 70, off 71.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 71;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 71;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // White Light Cutoff.
                    else if (functionData == "White Light Cutoff")
                    {
                        // White Light Cutoff is PID 56: the on sum of 171 gives checksum 85; off
                        // is 86. The siren tab writes the same bytes for this name through
                        // sirenMids but tags them SIREN.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 56;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 56;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Dimming LB.
                    else if (functionData == "Dimming LB")
                    {
                        // Dimming LB is PID 101: the on sum of 216 gives checksum 40; off is 41.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 101;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 101;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Left Alley.
                    else if (functionData == "Left Alley")
                    {
                        // Left Alley is PID 64: on checksum 77, off 78. PIDs 64 to 70 run in
                        // order: Left Alley, Right Alley, Takedowns, Jog Left, Jog Right, Work
                        // Light, Scene Light.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 64;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 64;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Right Alley.
                    else if (functionData == "Right Alley")
                    {
                        // Right Alley is PID 65: the on sum of 180 gives checksum 76; off is 77.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 65;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 65;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Takedowns.
                    else if (functionData == "Takedowns")
                    {
                        // Takedowns is PID 66: on checksum 75, off 76.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 66;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 66;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Jog Left.
                    else if (functionData == "Jog Left")
                    {
                        // Jog Left is PID 67: the on sum of 182 gives checksum 74; off is 75.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 67;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 67;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Jog Right.
                    else if (functionData == "Jog Right")
                    {
                        // Jog Right is PID 68: on checksum 73, off 74.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 68;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 68;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Work Light.
                    else if (functionData == "Work Light")
                    {
                        // Work Light is PID 69: the on sum of 184 gives checksum 72; off is 73.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 69;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 69;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Scene Light.
                    else if (functionData == "Scene Light")
                    {
                        // Scene Light is PID 70: on checksum 71, off 72.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 70;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 70;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Driver Side End Cutoff.
                    else if (functionData == "Driver Side End Cutoff")
                    {
                        // Driver Side End Cutoff is PID 104: the on sum of 219 gives checksum 37;
                        // off is 38.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 104;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 104;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Pass Side End Cutoff.
                    else if (functionData == "Passenger Side End Cutoff")
                    {
                        // Passenger Side End Cutoff is PID 105: on checksum 36, off 37.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 105;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 105;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Front Light Cutoff.
                    else if (functionData == "Front Light Cutoff")
                    {
                        // Front Light Cutoff is PID 97: the on sum of 212 gives checksum 44; off
                        // is 45.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 97;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 97;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Rear Light Cutoff.
                    else if (functionData == "Rear Light Cutoff")
                    {
                        // Rear Light Cutoff is PID 98: on checksum 43, off 44.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 98;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 98;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Rear Scene.
                    else if (functionData == "Rear Scene")
                    {
                        // Rear Scene is PID 107: the on sum of 222 gives checksum 34; off is 35.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 107;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 107;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }

                    // Flash Takedown/Alley.
                    else if (functionData == "Flash Takedown/Alley")
                    {
                        // Flash Takedown/Alley is PID 100: the on sum of 215 gives checksum 41;
                        // off is 42.
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 114;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 100;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0x01;
                        Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].TabType = TabTypes.Lightbar;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = 114;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = 100;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = 0x00;
                        Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].TabType = TabTypes.Lightbar;
                        CalcCkSum(MainViewModel.Instance.FunctPosition);
                    }
                }

                // Siren Relay Pattern Generation.
                MainViewModel.Instance.RelayFuncFlag = 0;
                // Both relay flags are cleared before the handlers run, so only this pick's
                // handler can leave one at 1.
                MainViewModel.Instance.ExtRelayFuncFlag = 0;

                // RelayDataFlag selects the handler: 1 for relay rows and their options, 2 for the
                // extended flash modes. Being one value, it runs at most one of them.
                if (MainViewModel.Instance.RelayDataFlag == 1)
                    RelayPid(functionData);
                if (MainViewModel.Instance.RelayDataFlag == 2)
                    ExtRelayPid(functionData);

                // A handler that recognised the name has set its flag, and the method returns here
                // without the cursor step. RelayPid moves the cursor itself once a record has all
                // its writes; ExtRelayPid leaves it alone.
                if (MainViewModel.Instance.RelayFuncFlag == 1)
                    return;
                // A name neither handler knows reaches FunctPosition += 1 below, so the next pick
                // starts the next slot.
                if (MainViewModel.Instance.ExtRelayFuncFlag == 1)
                    return;

                //##################################################################################################

                MainViewModel.Instance.FunctPosition += 1;
            }
            catch (Exception ex)
            {
                // The full exception text goes to Trace, and Logger then records the exception
                // itself.
                Trace.TraceError(ex.ToString());
                // Resetting the cursor to 0 means the next function pick writes slot 0, whatever
                // slot the failing pick had reached.
                MainViewModel.Instance.FunctPosition = 0;
                Logger.Log(ex);
            }
        }

        //#################################################################### Siren Relay PID Processing. ####################################################################

        public static void RelayPid(string relayPIDData)
        {
            // RelayPid builds one relay record over several picks. A relay row sets MID and PID
            // and zeroes MainViewModel.Instance.PidData. Each later option adds its bits to
            // PidData and rewrites the on data as PidData + 1 and the off data as PidData, until
            // RelayPIDFunc writes reach RelayPIDFlag. The bits are: 0x02 active high or playback,
            // 0x04 phase A, 0x08 inverse off, and the flash rate 0x10 to 0x50 in the high nibble.
            // No option adds an odd value, so the + 1 marks the on record with bit 0x01.
            int playBk = 0x00;
            int relaySel = 0x00;
            int outPut = 0x00;
            int strobe = 0x00;
            int relayData = 0x00;

            // A relay row of the relay tab ("Relay N Active ...") writes the relay's MID (SSP3000
            // DataTree.SSP3kRelay, SSP2000 DataTree.SSP2kRelay) and PID 111 + N into the on and off
            // slots at FunctPosition, which its options then fill, and starts the value at 0. The
            // playback lists below place relay N there (MID 124: relays 11-14 at PIDs 122-125).
            string[] rowWords = relayPIDData.Split(' ');
            int relayNumber;
            // Splitting on spaces yields at least one word, so rowWords[0] always exists. A second
            // word that is not an integer leaves the pick to the option switch below. Example:
            // "Relay 3 Active" gives PID 114.
            if (rowWords[0] == "Relay" && rowWords.Length > 1 && int.TryParse(rowWords[1], out relayNumber))
            {
                // The MID follows the control head version: SSP2kRelay when CtrlHDVerSSP2000Flag
                // is set, SSP3kRelay otherwise.
                byte relayMID = (byte)(MainViewModel.Instance.CtrlHDVerSSP2000Flag ? DataTree.SSP2kRelay : DataTree.SSP3kRelay);
                Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = relayMID;
                // The relay number is not range-checked, and the cast keeps only the low byte.
                // Relay 3 is PID 114, relay 14 is 125, and relay 150 would give 261, stored as 5.
                Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = (byte)(111 + relayNumber);
                Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctMID = relayMID;
                Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctPID = (byte)(111 + relayNumber);
                // The row writes no data byte, so this checksum covers whatever data the slots
                // already held (0xFF after ClearAllData). The first option pick rewrites the data
                // and checksums again.
                CalcCkSum(MainViewModel.Instance.FunctPosition);
                // PidData restarts at 0 for the new record; the options only add to it.
                MainViewModel.Instance.PidData = 0;
                // Flagging the pick makes FunctionLookUp return without its cursor step, so the
                // options that follow land on this same slot.
                MainViewModel.Instance.RelayFuncFlag = 1;
                return;
            }

            // Rate picks set strobe and the number of writes the record takes (RelayPIDFlag), and
            // restart the write counter. The other picks add one bit or none and count as one
            // write each.
            switch (relayPIDData)
            {
                // PlayBack Relay Community HB Commands.
                case "Steady On":
                    // Steady On adds no rate bits. A normal relay then needs three writes: this
                    // one and two more options.
                    strobe = 0x00;
                    MainViewModel.Instance.RelayPIDFlag = 3;

                    // On SSP3kRelay the playback PIDs are 122 to 125, which are relays 11 to 14 in
                    // the row numbering.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            // Flag 1 means the Steady On pick alone completes a playback record,
                            // with bit 0x02 already included, so the cursor moves on at once.
                            MainViewModel.Instance.RelayPIDFlag = 1;
                            playBk = 0x02;
                        }

                    // On SSP2kRelay the playback PIDs are 112 to 117 and 122 to 125, which are
                    // relays 1 to 6 and 11 to 14.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 1;
                            playBk = 0x02;
                        }


                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            // PA640Relay's playback PIDs are 112 to 116 and 118 to 123; 117 is not
                            // among them.
                            MainViewModel.Instance.RelayPIDFlag = 1;
                            playBk = 0x02;
                        }

                    // RelayPIDFunc counts the writes for this record, so restarting it at 0 lets a
                    // rate pick begin the record again.
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    // RelayFuncFlag tells FunctionLookUp to return without its own cursor step.
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                    
                // PlayBack Relay Community HB Commands.
                case "Flashing (75 FPM)":
                    // 75 FPM is rate 0x10. A flashing relay needs four writes (the rate and three
                    // options); a playback relay needs two (the rate and one more).
                    strobe = 0x10;
                    MainViewModel.Instance.RelayPIDFlag = 4;

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            // A playback relay on SSP3kRelay takes two writes, with bit 0x02
                            // already set by this pick.
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            // The same two-write rule applies to the SSP2kRelay playback PIDs.
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            // The same applies to PA640Relay playback PIDs.
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // Restarting the counter lets a new rate pick rewrite a record that was
                    // already complete.
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // PlayBack Relay Community HB Commands.
                case "Flashing (90 FPM)":
                    // 90 FPM is rate 0x20; the write counts are the same as for 75 FPM.
                    strobe = 0x20;
                    MainViewModel.Instance.RelayPIDFlag = 4;

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    MainViewModel.Instance.RelayPIDFunc = 0;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // PlayBack Relay Community HB Commands.
                case "Flashing (120 FPM)":
                    // 120 FPM is rate 0x30.
                    strobe = 0x30;
                    MainViewModel.Instance.RelayPIDFlag = 4;

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    MainViewModel.Instance.RelayPIDFunc = 0;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // PlayBack Relay Community HB Commands.
                case "Flashing (200 FPM)":
                    // 200 FPM is rate 0x40.
                    strobe = 0x40;
                    MainViewModel.Instance.RelayPIDFlag = 4;

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    MainViewModel.Instance.RelayPIDFunc = 0;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // PlayBack Relay Community HB Commands.
                case "Flashing (300 FPM)":
                    // 300 FPM is rate 0x50, the highest. With every option bit added once, the on
                    // data peaks at 0x50 + 0x02 + 0x04 + 0x08 + 1 = 0x5F.
                    strobe = 0x50;
                    MainViewModel.Instance.RelayPIDFlag = 4;

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP3kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == DataTree.SSP2kRelay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 117 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 124 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 125)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    // PlayBack Relay SignalMaster/Valor Commands.
                    if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID == PA640Relay)
                        if (Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 112 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 113 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 114 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 115 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 116 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 118 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 119 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 120 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 121 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 122 ||
                            Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID == 123)
                        {
                            MainViewModel.Instance.RelayPIDFlag = 2;
                            playBk = 0x02;
                        }

                    MainViewModel.Instance.RelayPIDFunc = 0;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Active High adds 0x02. Options are summed rather than ORed, so a bit already in
                // PidData adds again: 0x02 + 0x02 gives 0x04.
                case "Active High":
                    playBk = 0x02;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Active Low adds nothing but still counts as one write and rewrites the slot.
                case "Active Low":
                    playBk = 0x00;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Phase A adds 0x04. Picking Phase B afterwards does not take that bit back out of
                // PidData.
                case "Phase A":
                    relaySel = 0x04;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Phase B adds 0; like Active Low, it is a counted write with no bit.
                case "Phase B":
                    relaySel = 0x00;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Open Off adds 0 and cannot remove an Inverse Off bit already summed.
                case "Open Off":
                    outPut = 0x00;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Inverse Off adds 0x08.
                case "Inverse Off":
                    outPut = 0x08;
                    MainViewModel.Instance.RelayFuncFlag = 1;
                    break;

                // Any other name leaves PidData and the slot unchanged and clears RelayFuncFlag,
                // so FunctionLookUp carries on to its cursor step.
                default:
                    MainViewModel.Instance.RelayFuncFlag = 0;
                    return;
            }

            // Example: 90 FPM on a normal relay gives 0x20; on a playback relay, where playBk is
            // also set, it gives 0x22.
            relayData = playBk + relaySel + outPut + strobe;
            // PidData carries the bits of every pick since the relay row reset it.
            MainViewModel.Instance.PidData = MainViewModel.Instance.PidData + relayData;
            // Writes only while the count differs from RelayPIDFlag. Once the record is complete,
            // further options still change PidData but not the slot.
            if (MainViewModel.Instance.RelayPIDFunc != MainViewModel.Instance.RelayPIDFlag)
            {
                // On data is PidData + 1 and off data is PidData. Example after Relay 3 on
                // SSP3kRelay: 90 FPM writes 0x21/0x20, Phase A 0x25/0x24, Inverse Off 0x2D/0x2C,
                // Active High 0x2F/0x2E, and that fourth write moves the cursor on.
                Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = (byte)(MainViewModel.Instance.PidData + 1);
                Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = (byte)(MainViewModel.Instance.PidData);
                // The checksum follows each rewrite, so the pair is consistent after every pick,
                // not only the last.
                CalcCkSum(MainViewModel.Instance.FunctPosition);
                MainViewModel.Instance.RelayPIDFunc = MainViewModel.Instance.RelayPIDFunc + 1;

                // When the count reaches the limit, the record is complete and the cursor moves to
                // the next slot. Example: with RelayPIDFlag 3, the first and second picks rewrite
                // the slot, and the third rewrites it and then advances FunctPosition in the same
                // call. A pick past the limit writes nothing and leaves the cursor where it is.
                if (MainViewModel.Instance.RelayPIDFunc == MainViewModel.Instance.RelayPIDFlag)
                {
                    MainViewModel.Instance.FunctPosition = MainViewModel.Instance.FunctPosition + 1;
                }
            }

        }//end of RelayPid(funcData);

        /// <summary>
        /// Adds an extended flash mode, or the alternate-relay bit, to PidData and rewrites the
        /// FunctPosition pair as PidData + 1 on and PidData off, like RelayPid, but never moves the
        /// cursor. Each mode pick restarts RelayPIDFunc at 0. RelayPIDFlag, the write limit, is not
        /// set here and keeps whatever RelayPid last left.
        /// </summary>
        public static void ExtRelayPid(string extrelayPIDData)
        {
            // outMode fills the high nibble, 0x00 to 0xC0 across the 13 modes; relaySel1 is bit
            // 0x04.
            int outMode = 0x00;
            int relaySel1 = 0x00;
            int extRelayData = 0x00;

            switch (extrelayPIDData)
            {
                // Fed Pulse is mode 0. It adds nothing but still restarts the count and rewrites
                // the slot.
                case "Fed Pulse":
                    outMode = 0x00;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                // Each mode steps the high nibble by 0x10: Quad 0x10, Double 0x20, Action 0x30,
                // Variable 0x40, Steady Pulse 0x50.
                case "Quad Flash":
                    outMode = 0x10;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Double Flash":
                    outMode = 0x20;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Action Flash":
                    outMode = 0x30;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Variable Flash":
                    outMode = 0x40;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Steady Pulse":
                    outMode = 0x50;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                // The flash rates follow at 0x60 (75 FPM) to 0xA0 (300 FPM), whereas RelayPid
                // codes the same rates as 0x10 to 0x50.
                case "Flashing 75 FPM":
                    outMode = 0x60;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Flashing 90 FPM":
                    outMode = 0x70;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Flashing 120 FPM":
                    outMode = 0x80;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Flashing 200 FPM":
                    outMode = 0x90;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Flashing 300 FPM":
                    outMode = 0xA0;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                // Random Flash (0xB0) and Alternate Random (0xC0) end the list.
                case "Random Flash":
                    outMode = 0xB0;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                case "Alternate Random":
                    outMode = 0xC0;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    MainViewModel.Instance.RelayPIDFunc = 0;
                    break;

                // Alternate Relay adds 0x04 and, unlike the modes, keeps the write count running.
                case "Alternate Relay":
                    relaySel1 = 0x04;
                    MainViewModel.Instance.ExtRelayFuncFlag = 1;
                    break;

                // Unknown names clear ExtRelayFuncFlag and return with nothing written, so
                // FunctionLookUp advances the cursor.
                default:
                    MainViewModel.Instance.ExtRelayFuncFlag = 0;
                    return;
            }

            // Example: with PidData 0, Double Flash adds 0x20 and writes 0x21 on, 0x20 off;
            // Alternate Relay then gives 0x25 and 0x24.
            extRelayData = relaySel1 + outMode;
            // PidData is not reset here, so a mode pick adds onto whatever the last relay row and
            // options left. Two mode picks sum their nibbles: 0x20 + 0x30 gives 0x50.
            MainViewModel.Instance.PidData = MainViewModel.Instance.PidData + extRelayData;
            // Writes only while RelayPIDFunc differs from RelayPIDFlag. With both at 0, the pick
            // changes PidData and nothing else.
            if (MainViewModel.Instance.RelayPIDFunc != MainViewModel.Instance.RelayPIDFlag)
            {
                // The cast keeps the low byte, so PidData 0xFF would store 0x00 on the on record.
                Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = (byte)(MainViewModel.Instance.PidData + 1);
                Session.AllData[endArrayPosition].StrData[MainViewModel.Instance.FunctPosition + Session.DataOffPosition].FunctData = (byte)(MainViewModel.Instance.PidData);
                CalcCkSum(MainViewModel.Instance.FunctPosition);
                // The count rises with each write, but the cursor stays; only RelayPid advances
                // FunctPosition when the count reaches RelayPIDFlag.
                MainViewModel.Instance.RelayPIDFunc = MainViewModel.Instance.RelayPIDFunc + 1;
            }
        }

        //#####################################################################################################################################################################

        // Checksum Calculation.
        public static void CalcCkSum(int positionCK)
        {
            // Computes the one-byte checksum of an on/off pair so that MID + PID + data + checksum
            // is a multiple of 256. The on record is at positionCK in Session.ArrayPosition; the
            // off record is at positionCK + Session.DataOffPosition in endArrayPosition, as
            // FunctionLookUp last set it. The index is recorded first, so LastOnPosition names the
            // slot the last pick wrote.
            LastOnPosition = positionCK;
            int calcCkSum1 = 0x00;
            int calcCkSum2 = 0x00;
            int calcCkSum3 = 0x00;
            int calcSum = 0x00;

            calcCkSum1 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctMID;
            calcCkSum2 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctPID;
            calcCkSum3 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctData;

            // Example: MID 114, PID 48 and data 1 sum to 163. Three bytes add to at most 765,
            // which fits easily in an int.
            calcSum = calcCkSum1 + calcCkSum2 + calcCkSum3;
            // (byte) keeps the low eight bits, the subtraction goes negative, and & 0xFF wraps it:
            // 163 gives -163 & 0xFF = 93, and 163 + 93 = 256. A sum of 256 gives 0.
            Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctckSum = ((0x00 - (byte)calcSum + 0x00) & 0xFF);

            // The off record's index is derived here, not passed in: positionCK +
            // Session.DataOffPosition in endArrayPosition.
            calcCkSum1 = Session.AllData[endArrayPosition].StrData[positionCK + Session.DataOffPosition].FunctMID;
            calcCkSum2 = Session.AllData[endArrayPosition].StrData[positionCK + Session.DataOffPosition].FunctPID;
            calcCkSum3 = Session.AllData[endArrayPosition].StrData[positionCK + Session.DataOffPosition].FunctData;

            calcSum = calcCkSum1 + calcCkSum2 + calcCkSum3;
            // Example: the matching off record with data 0 sums to 162 and gets checksum 94.
            Session.AllData[endArrayPosition].StrData[positionCK + Session.DataOffPosition].FunctckSum = ((0x00 - (byte)calcSum + 0x00) & 0xFF);
        }//end of CalcCkSum(positionCK);

        // EndUpdated Checksum
        public static void StepCalcCkSum(int positionCK, int positionMomenOffBK, int positionOffCK)
        {
            // Checksums up to three records whose slots the caller names directly. The on record
            // is at positionCK in the current array; in endArrayPosition there is an optional
            // momentary-off record at positionMomenOffBK and the off record at positionOffCK.
            // Unlike CalcCkSum, it adds no DataOffPosition and leaves LastOnPosition alone.
            int calcCkSum1 = 0x00;
            int calcCkSum2 = 0x00;
            int calcCkSum3 = 0x00;
            // The MID passes through a byte local while the others are ints; all three are added
            // as ints, so the result matches CalcCkSum's.
            byte calcCkSum4 = 0x00;
            int calcSum = 0x00;

            calcCkSum4 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctMID;
            calcCkSum2 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctPID;
            calcCkSum3 = Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctData;

            calcSum = calcCkSum4 + calcCkSum2 + calcCkSum3;
            Session.AllData[Session.ArrayPosition].StrData[positionCK].FunctckSum = ((0x00 - (byte)calcSum + 0x00) & 0xFF);

            // 99 is the value callers pass to skip the momentary-off record; any other value is
            // used as a slot index.
            if (positionMomenOffBK != 99)
            {
                calcCkSum4 = Session.AllData[endArrayPosition].StrData[positionMomenOffBK].FunctMID;
                calcCkSum2 = Session.AllData[endArrayPosition].StrData[positionMomenOffBK].FunctPID;
                calcCkSum3 = Session.AllData[endArrayPosition].StrData[positionMomenOffBK].FunctData;

                calcSum = calcCkSum4 + calcCkSum2 + calcCkSum3;
                Session.AllData[endArrayPosition].StrData[positionMomenOffBK].FunctckSum = ((0x00 - (byte)calcSum + 0x00) & 0xFF);
            }

            // The off record is checksummed in every call, after the optional one.
            calcCkSum4 = Session.AllData[endArrayPosition].StrData[positionOffCK].FunctMID;
            calcCkSum2 = Session.AllData[endArrayPosition].StrData[positionOffCK].FunctPID;
            calcCkSum3 = Session.AllData[endArrayPosition].StrData[positionOffCK].FunctData;

            calcSum = calcCkSum4 + calcCkSum2 + calcCkSum3;
            Session.AllData[endArrayPosition].StrData[positionOffCK].FunctckSum = ((0x00 - (byte)calcSum + 0x00) & 0xFF);
        }//end of StepCalcCkSum(positionCK);

        // Total Checksum.
        public static void TotalCalcCkSum()
        {
            // Sums the checksums of slots 1 to SIREN_MAX_ON_OFF_FUNCTIONS inclusive of the current
            // array, and stores the two's complement of the total's low byte in that array's
            // CHKSum. Slot 0 is left out. Blank slots from ClearAllData carry 0xFF and count like
            // any other.
            int TotalCal = 0x00;
            // Array 0's CHKSum is zeroed and its slot 0 replaced with a new FunctionData on every
            // call, whatever array is current. When the current array is 0, CHKSum is overwritten
            // again below.
            Session.AllData[0].CHKSum = 0x00;
            Session.AllData[0].StrData[0] = new FunctionData();

            // Only the current array is summed, so for array 3 the off records in array 27 are not
            // included. Example: slot checksums of 221 and 29, with the rest 0, add to 250.
            for (int i = 1; i <= Session.SIREN_MAX_ON_OFF_FUNCTIONS; i++)
                TotalCal = TotalCal + Session.AllData[Session.ArrayPosition].StrData[i].FunctckSum;

            // Same wrap as CalcCkSum: 250 keeps its low byte 250, and 0 - 250 & 0xFF gives CHKSum
            // 6.
            Session.AllData[Session.ArrayPosition].CHKSum = ((0x00 - (byte)TotalCal + 0x00) & 0xFF);
        }//end of Total CalcCkSum();

        // Position of Pattern Generation.
        public static void PatternPos()
        {
            // Scans slots downward from 19 (array 3) or 9 to 1 for the first whose FunctMID is
            // 0xFF, the blank marker ClearAllData writes, and stores it in dataPosition. Slot 0 is
            // never checked. If no slot is blank, dataPosition keeps the result of an earlier
            // search, and a pattern pick then writes that slot again.
            int tPosition = 0;
            byte tPattMid = 0xFF;

            // Array 3 keeps its off records in array 27, so its search can run to 19. Other arrays
            // search 9 and below, because their pattern offs go ten slots higher, to 10 through
            // 19.
            if (Session.ArrayPosition == 3)
                tPosition = 19;
            else
                tPosition = 9;

            // Example: with slots 9 and 8 blank, 9 is found. After a pattern fills 9, the next
            // search finds 8.
            while (tPosition != 0)
            {
                if (tPattMid == Session.AllData[Session.ArrayPosition].StrData[tPosition].FunctMID)
                {
                    dataPosition = tPosition;
                    break;
                }
                tPosition -= 1;
            }
        }

        /// <summary>
        /// Discard All Configuration Stored in TORDALOR2MainGUI global Variables
        /// yet. This function will discard all the front and rear configuration
        /// </summary>
        public static void ClearAllData()
        {
            // Resets every array from 0 to Session.ArraySize - 1: the header bytes, and the MID,
            // PID, data and checksum of all Session.ChildArraySize slots, become 0xFF, the blank
            // marker PatternPos searches for. TabType is not changed.
            for (int i = 0; i < Session.ArraySize; i++)
            {
                Session.AllData[i].MIDhd = 0xFF;
                // PIDBtnNum gets the current Session.ArrayPosition in every array, not the array's
                // own index i.
                Session.AllData[i].PIDBtnNum = (byte)Session.ArrayPosition;
                Session.AllData[i].CTRLBtn = 0xFF;
                // Array 19 keeps its TMRBtn, which holds the momentary and toggle delay code and
                // Button 14's On Power Up bit.
                if (i != 19)
                    Session.AllData[i].TMRBtn = 0xFF;
                Session.AllData[i].CHKSum = 0xFF;
                Session.AllData[i].Reserve1 = 0xFF;
                Session.AllData[i].Reserve2 = 0xFF;
                Session.AllData[i].Reserve3 = 0xFF;
                // The slot loop counts with MainViewModel.Instance.FunctPosition itself, so the
                // shared cursor changes while this runs.
                MainViewModel.Instance.FunctPosition = 0;
                while (MainViewModel.Instance.FunctPosition < Session.ChildArraySize)
                {
                    Session.AllData[i].StrData[MainViewModel.Instance.FunctPosition].FunctMID = 0xFF;
                    Session.AllData[i].StrData[MainViewModel.Instance.FunctPosition].FunctPID = 0xFF;
                    Session.AllData[i].StrData[MainViewModel.Instance.FunctPosition].FunctData = 0xFF;
                    Session.AllData[i].StrData[MainViewModel.Instance.FunctPosition].FunctckSum = 0xFF;
                    MainViewModel.Instance.FunctPosition++;
                }
            }
            // Leaves the cursor at 0, so the first function picked after a clear goes into slot 0,
            // a slot PatternPos never hands out.
            MainViewModel.Instance.FunctPosition = 0;
        }
    }
}
