/*
 * Translates one selected function or timer label into bit writes on shared Session.AllData
 * entries: the entry at Session.ArrayPosition and the fixed entries 19 and 25. Mode labels set
 * CTRLBtn and mostly clear the low three timer bits of TMRBtn. Timer labels then write a 3-bit
 * code into those bits, with code and target entry chosen from the current CTRLBtn or from entry
 * 25's Reserve1. Because timer branches read what mode branches wrote, a mode label must be
 * applied before its timer label. Calls that do not throw increment
 * Session.TotalAssignedFunctionCount; exceptions are logged and swallowed.
 */
using System;
using System.ComponentModel;
using RENRELIO.Business;
using System.Windows;
using static RENRELIO.Business.Enums;
namespace RENRELIO
{
    public class PA640DataControl
    {
        /// <summary>
        /// Reset to 0 at the start of each call and set to 1 by branches that store something;
        /// being static, it keeps the last call's value until the next call.
        /// </summary>
        private static Byte btnDataFlag = 0;
        public static void FunctionLookUp(string functionData, string buttonState = "")
        {
            try
            {
                btnDataFlag = 0;

                // This Unitrol check stands apart from the chain that starts below, so a Unitrol
                // label is also compared against every later branch, and the matching Unitrol
                // branches further down write the same values again, leaving the same state.
                if (functionData.Equals("Unitrol Sweep"))
                {
                    Session.AllData[25].Reserve1 = 0x53;  //"S"
                    // Clearing the timer field on a Unitrol mode change matters because the two
                    // modes read codes differently: code 2 comes from "2 Seconds" under Sweep but
                    // from "4 Seconds" under Intersection. Masking with 0xF8 keeps the upper five
                    // bits, so 0b10110101 becomes 0b10110000.
                    Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xF8);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("Unitrol Intersection"))
                {
                    Session.AllData[25].Reserve1 = 0x54;   //"T"
                    Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xF8);
                    btnDataFlag = 1;
                }

                // Mode labels are compared with the Description attribute of ButtonControlType
                // members, read afresh for each comparison.
                if (functionData.Equals(ButtonControlType.HavePattern.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0b1;

                    // For HavePattern and Solid, entry 19 keeps its timer bits and gets 0b1000
                    // added to CTRLBtn instead. Since each freshly assigned mode value has bit 3
                    // clear, the addition acts as a bitwise OR: 0b1 becomes 0b1001, Solid 0b10
                    // becomes 0b1010, Flash becomes 0x8A.
                    if (Session.ArrayPosition != 19)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8);
                    }
                    else
                    {
                        Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)(Session.AllData[Session.ArrayPosition].CTRLBtn + 0b1000);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals(ButtonControlType.Solid.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0b10;

                    if (Session.ArrayPosition != 19)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8);
                    }
                    else
                    {
                        Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)(Session.AllData[Session.ArrayPosition].CTRLBtn + 0b1000);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals(ButtonControlType.Flash.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0x82;  // but 8 Unitrol

                    // Flash zeroes the whole TMRBtn byte, upper bits included, at every position,
                    // entry 19 too.
                    Session.AllData[Session.ArrayPosition].TMRBtn = 0;   //To set the timer as "No timer" for flash function
                    btnDataFlag = 1;

                    if (Session.ArrayPosition == 19)
                    {
                        Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)(Session.AllData[Session.ArrayPosition].CTRLBtn + 0b1000);
                    }
                }

                else if (functionData.Equals(ButtonControlType.TalkPress.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0b00000100;
                    // TalkPress clears the timer field at every position, then entry 19 also gets
                    // bit 3, giving CTRLBtn 0x0C, a value the "OFF" and seconds branches test for.
                    Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8);

                    if (Session.ArrayPosition == 19)
                    {
                        Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)(Session.AllData[Session.ArrayPosition].CTRLBtn + 0b1000);
                    }
                    btnDataFlag = 1;
                }
                else if (functionData.Equals(ButtonControlType.HoldSwitch.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // HoldSwitch replaces the whole TMRBtn with 1 instead of masking. Its CTRLBtn
                    // 0x10, or 0x18 at entry 19, routes the 4, 8, 12, 16 and 20 second labels to
                    // entry 19.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0b00010000;
                    Session.AllData[Session.ArrayPosition].TMRBtn = 1;
                    btnDataFlag = 1;

                    if (Session.ArrayPosition == 19)
                    {
                        Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)(Session.AllData[Session.ArrayPosition].CTRLBtn + 0b1000);
                    }
                }

                else if (functionData.Equals(ButtonControlType.HoldTalkPress.GetAttributeOfType<DescriptionAttribute>().Description))
                {
                    // HoldTalkPress has no entry-19 adjustment, so CTRLBtn is exactly 0x40 at any
                    // position, the value the hour labels below require.
                    Session.AllData[Session.ArrayPosition].CTRLBtn = 0b01000000;
                    Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("Unitrol Sweep"))
                {
                    Session.AllData[25].Reserve1 = 0x53;  //"S"
                    Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xF8);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("Unitrol Intersection"))
                {
                    Session.AllData[25].Reserve1 = 0x54;   //"T"
                    Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xF8);
                    btnDataFlag = 1;
                }



                else if (functionData.Equals("Off W/Ignition"))
                {
                    // Clears the timer only in HoldTalkPress mode, but marks the call as handled
                    // in every mode.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                    }

                    btnDataFlag = 1;
                }

                else if (functionData.Equals("0.5 Hours"))        // tmr = 0.5 hr.
                {
                    // Each hour label acts only when CTRLBtn is 0x40; in any other mode nothing is
                    // written and btnDataFlag stays 0. Clearing before OR is needed because OR
                    // cannot clear bits: code 0b011 followed by "2.0 Hours" without the mask would
                    // give 0b111 instead of 0b100.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b001);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("1.0 Hours"))        // tmr = 1 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b010);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("1.5 Hours"))        // tmr = 1.5 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b011);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("2.0 Hours"))        //  tmr = 2 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b100);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("2.5 Hours"))       //  tmr = 2.5 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b101);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("3.0 Hours"))      //  tmr = 3 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b110);
                        btnDataFlag = 1;
                    }
                }

                else if (functionData.Equals("4.0 Hours"))    //   tmr = 4 hr.
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x40)
                    {
                        // The seven hour labels use codes 1 to 7, the full 3-bit range, while "Off
                        // W/Ignition" leaves the field at 0.
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0b11111000);
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn | 0b111);
                        btnDataFlag = 1;
                    }
                }
                //For pat640 timer data


                else if (functionData.Equals("1 Second"))
                {
                    // These labels clear the timer field of entry 25, then OR in the code.
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b001);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("3 Seconds"))
                {
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b011);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("5 Seconds"))
                {
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b101);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("7 Seconds"))
                {
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b111);
                    btnDataFlag = 1;
                }


                else if (functionData.Equals("2 Seconds"))
                {
                    // Entry 25's Reserve1, set by the Unitrol branches, chooses the code. Sweep
                    // stores the seconds value itself (2 gives 0b010) and Intersection stores half
                    // of it (2 gives 0b001). If Reserve1 is neither, nothing is written but the
                    // flag is still set.
                    if (Session.AllData[25].Reserve1 == 0x53)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b010);
                    }
                    else if (Session.AllData[25].Reserve1 == 0x54)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b001);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("OFF"))         //  tmr = 0.0 Second
                {
                    // Clears the current entry's timer only for the five listed CTRLBtn values,
                    // which include HoldSwitch (0x10, or 0x18 at entry 19) and TalkPress (0x04, or
                    // 0x0C at entry 19). This branch never sets btnDataFlag, so it stays 0 after
                    // "OFF".
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x4 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8);
                    }
                }

                else if (functionData.Equals("4 Seconds"))
                {
                    // Modes 0x10, 0x0D and 0x18 overwrite the whole TMRBtn of entry 19, not
                    // ArrayPosition. Modes 0x04 and 0x0C clear the timer field of the current
                    // entry, then OR in the code. Anything else
                    // falls through to entry 25. In this ladder the code is seconds/4: 4→1, 8→2,
                    // 12→3, 16→4, 20→5.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[19].TMRBtn = 0b001;
                    }

                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x04 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)((Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8) | 0b001);
                    }


                    else if (Session.AllData[25].Reserve1 == 0x53)
                    {
                        // Entry 25 gets Sweep code 4 or Intersection code 2, following the same
                        // seconds and half-seconds rule as "2 Seconds". If Reserve1 is neither,
                        // nothing changes.
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b100);
                    }
                    else if (Session.AllData[25].Reserve1 == 0x54)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b010);
                    }

                    btnDataFlag = 1;
                }

                else if (functionData.Equals("6 Seconds"))
                {
                    // Skips the CTRLBtn checks and goes straight to entry 25: Sweep stores 6 as
                    // 0b110, Intersection stores 3 as 0b011.
                    if (Session.AllData[25].Reserve1 == 0x53)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b110);
                    }
                    else if (Session.AllData[25].Reserve1 == 0x54)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b011);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("8 Seconds"))
                {
                    // Same three-way order as "4 Seconds", with code 2 for entry 19 or the current
                    // entry. The entry-25 fallback exists only for Intersection (8 / 2 = 4), so in
                    // Sweep mode with an unlisted CTRLBtn nothing is written.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[19].TMRBtn = 0b010;
                    }

                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x4 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)((Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8) | 0b010);
                    }

                    else if (Session.AllData[25].Reserve1 == 0x54)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b100);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("10 Seconds"))
                {
                    // Writes code 5 to entry 25 whatever Reserve1 holds. "5 Seconds" writes the
                    // same code, so the stored field alone does not tell the two labels apart.
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b101);
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("12 Seconds"))
                {
                    // Code 3 (12 / 4) for entry 19 or the current entry; the fallback applies only
                    // under Intersection, storing 12 / 2 = 6.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[19].TMRBtn = 0b011;
                    }

                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x4 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)((Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8) | 0b011);
                    }
                    else if (Session.AllData[25].Reserve1 == 0x54)
                    {
                        Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b110);
                    }
                    btnDataFlag = 1;
                }

                else if (functionData.Equals("14 Seconds"))
                {
                    // Shares code 7 with "7 Seconds" in the same way.
                    Session.AllData[25].TMRBtn = (byte)((Session.AllData[25].TMRBtn & 0xF8) | 0b111);
                    btnDataFlag = 1;
                }


                else if (functionData.Equals("16 Seconds"))
                {
                    // "16 Seconds" and "20 Seconds" have no entry-25 fallback, so when CTRLBtn
                    // matches none of the listed values they write nothing but still set
                    // btnDataFlag.
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[19].TMRBtn = 0b100;
                    }

                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x4 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)((Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8) | 0b100);
                    }

                    btnDataFlag = 1;
                }

                else if (functionData.Equals("20 Seconds"))
                {
                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x10 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xD || Session.AllData[Session.ArrayPosition].CTRLBtn == 0x18)
                    {
                        Session.AllData[19].TMRBtn = 0b101;
                    }

                    else if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0x4 || Session.AllData[Session.ArrayPosition].CTRLBtn == 0xC)
                    {
                        Session.AllData[Session.ArrayPosition].TMRBtn = (byte)((Session.AllData[Session.ArrayPosition].TMRBtn & 0xF8) | 0b101);
                    }

                    btnDataFlag = 1;
                }

                // Incremented by every call that reaches this point, including labels that matched
                // no branch or wrote nothing. A call that throws skips it, because the increment
                // sits inside the try.
                Session.TotalAssignedFunctionCount++;
            }
            catch (Exception ex)
            {
                // Any exception, such as a null functionData or an index beyond AllData, is logged
                // and swallowed, and writes already made earlier in the call stay in place.
                Logger.Log(ex);
            }
        }
    }
}
