/*
 * Saves and loads control-head configurations, always at the path held in
 * MainViewModel.Instance.FilePath. XMLWrite and XMLReadNew move the button table in
 * Session.AllData, and the label, control-head and light-bar texts of the view models, through an
 * XML tree that is stored on disk as JSON. The reader finds every value by child position, so the
 * order of elements the writer emits must not change. PA640JSONWrite turns
 * Session.ButtonConfiguration and the vehicle CAN selections into two binary files and a JSON
 * Feature document, and can send them and tone files to a USB device through BinaryWriteFunc.
 * PA640JSONRead rebuilds the view models from that JSON, and PA640JSONReadUSB copies device file
 * 203 beside the configuration path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Linq;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using RENRELIO.Helpers;
using RENRELIO.Common;
using System.Windows;
using Newtonsoft.Json;
using static RENRELIO.Business.Enums;
using Cpp.CLI;
namespace RENRELIO
{
    /// <summary>
    /// Holds no state of its own: every method works on the shared Session arrays, the view-model
    /// singletons and the current FilePath, so callers must set FilePath before calling any of
    /// them.
    /// </summary>
    internal static class XMLControl
    {

        /// <summary>
        /// Writes the data in the XML format.
        /// </summary>
        public static void XMLWrite()
        {
            // The writer is created before the try block, so an invalid or locked FilePath throws
            // straight to the caller instead of being logged. A null encoding makes XmlTextWriter
            // write UTF-8.
            XmlTextWriter wrtr = new XmlTextWriter(MainViewModel.Instance.FilePath, null);
            // Counts the Func entries of one button. It is set back to 1 for each button before
            // the inner loop.
            int iIndex = 1;

            try
            {
                wrtr.Formatting = System.Xml.Formatting.Indented;
                wrtr.Indentation = 3;
                wrtr.WriteStartDocument();

                wrtr.WriteStartElement("FunctionButtonData");

                Logger.WriteLine("Store data to database start : ");

                // Slot 0 of Session.AllData is skipped. If ArraySize were 16, slots 1 to 15 would
                // give 15 Button elements at child positions 0 to 14, and ButtonText would then
                // sit at position 15. That is the position XMLReadNew looks up as ArraySize - 1.
                for (int iBtnCnt = 1; iBtnCnt < Session.ArraySize; iBtnCnt++)
                {
                    //Write DataBase in XML format
                    wrtr.WriteStartElement("Button" + Convert.ToString(Session.AllData[iBtnCnt].PIDBtnNum));
                    // XMLReadNew reads these fields by position, not by name: MIDCtlHD is child 0,
                    // CtrlBtn 2, TMR 3, CHKSum 4 and Reserve1 to Reserve3 are 5 to 7. The BtnFunc
                    // element written next must stay the last child, because the reader reaches it
                    // through LastChild.
                    wrtr.WriteElementString("MIDCtlHD", Convert.ToString(Session.AllData[iBtnCnt].MIDhd));
                    wrtr.WriteElementString("PIDBtn", Convert.ToString(Session.AllData[iBtnCnt].PIDBtnNum));
                    wrtr.WriteElementString("CtrlBtn", Convert.ToString(Session.AllData[iBtnCnt].CTRLBtn));
                    wrtr.WriteElementString("TMR", Convert.ToString(Session.AllData[iBtnCnt].TMRBtn));
                    wrtr.WriteElementString("CHKSum", Convert.ToString(Session.AllData[iBtnCnt].CHKSum));
                    wrtr.WriteElementString("Reserve1", Convert.ToString(Session.AllData[iBtnCnt].Reserve1));
                    wrtr.WriteElementString("Reserve2", Convert.ToString(Session.AllData[iBtnCnt].Reserve2));
                    wrtr.WriteElementString("Reserve3", Convert.ToString(Session.AllData[iBtnCnt].Reserve3));
                    // Holds Func1 to Func(ChildArraySize - 1), and Func n carries StrData[n - 1].
                    // For example, Func1 is written from StrData[0]. The four children of each
                    // Func are read back by position in the order MID, PID, DATA, CHK.
                    wrtr.WriteStartElement("BtnFunc" + Convert.ToString(Session.AllData[iBtnCnt].PIDBtnNum));
                    Logger.WriteLine("Store datafunction to database start : ");
                    iIndex = 1;
                    while (iIndex < Session.ChildArraySize)
                    {
                        wrtr.WriteStartElement("Func" + Convert.ToString(iIndex));
                        wrtr.WriteElementString("BtnFuncMID", Convert.ToString(Session.AllData[iBtnCnt].StrData[(iIndex) - 1].FunctMID));
                        wrtr.WriteElementString("BtnFuncPID", Convert.ToString(Session.AllData[iBtnCnt].StrData[(iIndex) - 1].FunctPID));
                        wrtr.WriteElementString("BtnFuncDATA", Convert.ToString(Session.AllData[iBtnCnt].StrData[(iIndex) - 1].FunctData));
                        wrtr.WriteElementString("BtnFuncCHK", Convert.ToString(Session.AllData[iBtnCnt].StrData[(iIndex) - 1].FunctckSum));
                        wrtr.WriteEndElement();
                        iIndex++;
                    }
                    // The first end tag closes BtnFuncN and the second closes ButtonN. Dropping
                    // one would nest the next button inside this one and shift every position the
                    // reader counts on.
                    wrtr.WriteEndElement();
                    wrtr.WriteEndElement();
                }
                Logger.WriteLine("Store data to database end : ");

                //Write Button Text in XML format
                wrtr.WriteStartElement("ButtonText");
                wrtr.WriteElementString("SSW1", ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch1Text);
                wrtr.WriteElementString("SSW2", ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch2Text);
                wrtr.WriteElementString("SSW3", ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch3Text);
                wrtr.WriteElementString("Button1", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button1Text);
                wrtr.WriteElementString("Button2", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button2Text);
                wrtr.WriteElementString("Button3", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button3Text);
                wrtr.WriteElementString("Button4", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button4Text);
                wrtr.WriteElementString("Button5", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button5Text);
                wrtr.WriteElementString("Button6", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button6Text);
                wrtr.WriteElementString("Button7", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button7Text);
                wrtr.WriteElementString("Button8", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button8Text);
                wrtr.WriteElementString("Button9", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button9Text);
                wrtr.WriteElementString("Button10", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button10Text);
                wrtr.WriteElementString("Button11", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button11Text);
                wrtr.WriteElementString("Button12", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button12Text);
                wrtr.WriteElementString("Button13", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button13Text);
                wrtr.WriteElementString("ButtonSM", ViewModelLocator.Instance.SSP3000ViewModelInstance.SignalMasterText);
                wrtr.WriteElementString("ButtonWarn", ViewModelLocator.Instance.SSP3000ViewModelInstance.WarnText);
                wrtr.WriteElementString("Button14", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button14Text);
                wrtr.WriteElementString("Button15", ViewModelLocator.Instance.SSP3000ViewModelInstance.Button15Text);

                //Control Head Type
                wrtr.WriteElementString("ControlHeadTyp", MainViewModel.Instance.ControlHeadType);
                //Control Head Version
                wrtr.WriteElementString("ControlHeadFirmwareVer", MainViewModel.Instance.chString);
                //Software Version
                wrtr.WriteElementString("SoftwareVer", Constants.APP_VERSION);

                wrtr.WriteElementString("LightBar", ViewModelLocator.Instance.LightbarViewModelInstance.LightBarType);
                wrtr.WriteElementString("ILSSystem", ViewModelLocator.Instance.ILSSystemViewModelInstance.ILSType);

                // WriteEndDocument closes every element still open, here ButtonText and the
                // FunctionButtonData root, before the buffer is flushed.
                wrtr.WriteEndDocument();
                wrtr.Flush();
                // Closing releases the file before it is read back. The XML text is then replaced
                // by the JSON form from RENRELIO.JSon.XmlToJSON, so the saved file holds JSON,
                // which XMLReadNew turns back into XML with DeserializeXmlNode.
                wrtr.Close();

                string strHo = File.ReadAllText(MainViewModel.Instance.FilePath);
                strHo = RENRELIO.JSon.XmlToJSON(strHo);
                File.WriteAllText(MainViewModel.Instance.FilePath, strHo);
            }
            catch (Exception ex)
            {
                // Errors are traced and logged but not rethrown, so the caller cannot tell that a
                // save did not finish.
                Trace.TraceError(ex.ToString());
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Read in the XML format
        /// </summary>
        public static void XMLReadNew()
        {
            try
            {
                string sFlag = null;
                string Type = null;
                string strBtnfunchd = null;

                XmlDocument xDoc = new XmlDocument();
                // The saved file is JSON. DeserializeXmlNode rebuilds an XmlDocument whose
                // document element is the single root property, FunctionButtonData for a file made
                // by XMLWrite. A parse error falls through to the outer catch, which only shows
                // its message.
                String xmlJSONString = File.ReadAllText(MainViewModel.Instance.FilePath);
                xDoc = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(xmlJSONString);
                var objTypeNode = xDoc.DocumentElement;
                // For a file with another root, the user sees an error, picks a file again, and
                // the method calls itself to start over on the new FilePath. Each wrong pick adds
                // one level of recursion. The return keeps the rest of this call from running on
                // the rejected document.
                if (objTypeNode.LocalName != "FunctionButtonData")
                {

                    string message = "The file choosen is not a SmartSiren Platinum configuration";
                    Type = "Incorrect configuration format";
                    MessageBox.Show(message, Type, MessageBoxButton.OK, MessageBoxImage.Error);
                    ViewModelLocator.Instance.TopMenuViewModelInstance.OpenFileDialogCommandExecute();
                    if (CommonHelpers.IsEmpty(MainViewModel.Instance.FilePath))
                    {
                        // Only an empty FilePath falls back to Default.json next to the startup
                        // location; a cancelled dialog keeps the rejected file for the retry.
                        MainViewModel.Instance.FilePath = System.Windows.Application.Current.StartupUri + @"\Default.json";
                    }
                    XMLReadNew();
                    return;
                }

                // Session.ArrayPosition is shared state that names the slot being filled. It
                // starts at 1 to match the writer, which skips slot 0.
                Session.ArrayPosition = 1;
                while (Session.ArrayPosition < Session.ArraySize)
                {
                    if (objTypeNode.HasChildNodes)
                    {
                        int btncnt = 0;
                        try
                        {
                            // For each slot, this scans the first ArraySize - 1 children for the
                            // Button element whose name matches the slot's current PIDBtnNum.
                            // Elements therefore need not be in slot order, but the name
                            // comparison happens before PIDBtnNum is overwritten below. A document
                            // with fewer children makes ChildNodes return null, and the resulting
                            // exception lands in the catch below.
                            for (btncnt = 1; btncnt < Session.ArraySize; btncnt++)//Button
                            {
                                sFlag = "Button" + Convert.ToString(Session.AllData[Session.ArrayPosition].PIDBtnNum);
                                Type = objTypeNode.ChildNodes[btncnt - 1].LocalName;
                                if (sFlag == Type)// compare for button like button1..15
                                {
                                    // PIDBtn (child 1) is not read. The slot number is stored as
                                    // the button number instead. Convert.ToByte throws
                                    // OverflowException on text outside 0 to 255, which ends the
                                    // import in the catch below.
                                    Session.AllData[Session.ArrayPosition].MIDhd = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[0].FirstChild.InnerText);
                                    Session.AllData[Session.ArrayPosition].PIDBtnNum = Convert.ToByte(Session.ArrayPosition);
                                    Session.AllData[Session.ArrayPosition].CTRLBtn = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[2].FirstChild.InnerText);
                                    // A stored 0xFF is loaded as 0 for CtrlBtn here and for TMR
                                    // just below.
                                    if (Session.AllData[Session.ArrayPosition].CTRLBtn == 0xFF)
                                    {
                                        Session.AllData[Session.ArrayPosition].CTRLBtn = 0;
                                    }
                                    Session.AllData[Session.ArrayPosition].TMRBtn = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[3].FirstChild.InnerText);
                                    if (Session.AllData[Session.ArrayPosition].TMRBtn == 0xFF)
                                    {
                                        Session.AllData[Session.ArrayPosition].TMRBtn = 0;
                                    }
                                    Session.AllData[Session.ArrayPosition].CHKSum = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[4].FirstChild.InnerText);
                                    Session.AllData[Session.ArrayPosition].Reserve1 = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[5].FirstChild.InnerText);
                                    Session.AllData[Session.ArrayPosition].Reserve2 = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[6].FirstChild.InnerText);
                                    Session.AllData[Session.ArrayPosition].Reserve3 = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].ChildNodes[7].FirstChild.InnerText);
                                    int iCnt = 0;
                                    int ilength = 0;
                                    ilength = 0;
                                    // The number of Func entries is taken from the first button's
                                    // BtnFunc list and used for every button. ilength counts only
                                    // names that match Func1, Func2 and so on in sequence, so
                                    // StrData is filled densely from 0. For example, children
                                    // Func1, Func2 and Func3 fill StrData[0] to StrData[2].
                                    for (iCnt = 1; iCnt <= objTypeNode.FirstChild.LastChild.ChildNodes.Count; iCnt++)//Button header
                                    {
                                        strBtnfunchd = "Func" + Convert.ToString(iCnt);
                                        Type = objTypeNode.FirstChild.LastChild.ChildNodes[iCnt - 1].LocalName;
                                        if (strBtnfunchd == Type)
                                        {
                                            // Values come from this button's own BtnFunc element
                                            // (the LastChild of the matching Button), with MID,
                                            // PID, DATA and CHK at child positions 0 to 3.
                                            Session.AllData[Session.ArrayPosition].StrData[ilength].FunctMID = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].LastChild.ChildNodes[iCnt - 1].ChildNodes[0].FirstChild.InnerText);
                                            Session.AllData[Session.ArrayPosition].StrData[ilength].FunctPID = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].LastChild.ChildNodes[iCnt - 1].ChildNodes[1].FirstChild.InnerText);
                                            Session.AllData[Session.ArrayPosition].StrData[ilength].FunctData = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].LastChild.ChildNodes[iCnt - 1].ChildNodes[2].FirstChild.InnerText);
                                            Session.AllData[Session.ArrayPosition].StrData[ilength].FunctckSum = Convert.ToByte(objTypeNode.ChildNodes[btncnt - 1].LastChild.ChildNodes[iCnt - 1].ChildNodes[3].FirstChild.InnerText);
                                            ilength++;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.ToString());
                            Logger.Log(ex);
                            // After the message box returns OK, the whole method returns. That
                            // skips the text import and the control-head setup, and leaves
                            // Session.ArrayPosition where the loop stopped instead of resetting it
                            // to 1.
                            string message = "Your configuration file is corrupt, Please load default configuration";
                            Type = "Incorrect Configuration Format";
                            if (MessageBox.Show(message, Type, MessageBoxButton.OK, MessageBoxImage.Error) == MessageBoxResult.OK)
                                return;
                        }
                    }
                    Session.ArrayPosition++;
                }

                try
                {
                    sFlag = "ButtonText";
                    // If ButtonText is not at position ArraySize - 1, no text is imported, but the
                    // control-head and light-bar setup below still runs with the values already
                    // held. An empty element has no FirstChild, so any empty label here throws,
                    // and the catch below runs with whatever was assigned before it.
                    if (objTypeNode.ChildNodes[Session.ArraySize - 1].LocalName == sFlag)
                    {
                        //Import ButtonText
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch1Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[0].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch2Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[1].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.SlideSwitch3Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[2].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button1Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[3].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button2Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[4].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button3Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[5].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button4Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[6].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button5Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[7].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button6Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[8].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button7Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[9].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button8Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[10].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button9Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[11].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button10Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[12].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button11Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[13].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button12Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[14].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button13Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[15].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.SignalMasterText = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[16].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.WarnText = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[17].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button14Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[18].FirstChild.InnerText;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.Button15Text = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[19].FirstChild.InnerText;

                        //Control Head 
                        MainViewModel.Instance.ControlHeadType = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[20].FirstChild.InnerText;

                        //LightBar
                        ViewModelLocator.Instance.LightbarViewModelInstance.LightBarType = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[23].FirstChild.Value;

                        //ILS
                        ViewModelLocator.Instance.ILSSystemViewModelInstance.ILSType = objTypeNode.ChildNodes[Session.ArraySize - 1].ChildNodes[24].FirstChild.InnerText;
                    }
                    // Each known head type clears its version flag and then calls ControlHeadVer
                    // with its name. A type outside these four triggers neither step. The
                    // light-bar tab is built afterwards in every case.
                    if (MainViewModel.Instance.ControlHeadType == "SSP3000")
                    {
                        MainViewModel.Instance.CtrlHDVerSSP3000Flag = false;
                        MainViewModel.Instance.ControlHeadVer("SSP3000");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "PA300-CN")
                    {
                        MainViewModel.Instance.CtrlHDVerPA300CNFlag = false;
                        MainViewModel.Instance.ControlHeadVer("PA300-CN");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "SSP2000")
                    {
                        MainViewModel.Instance.CtrlHDVerSSP2000Flag = false;
                        MainViewModel.Instance.ControlHeadVer("SSP2000");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "PA640")
                    {
                        MainViewModel.Instance.CtrlHDVerPA640Flag = false;
                        MainViewModel.Instance.ControlHeadVer("PA640");
                    }
                    //Binding Light bars  and invoke from here

                    ViewModelLocator.Instance.LightbarViewModelInstance.InitializeTabLightBar(ViewModelLocator.Instance.LightbarViewModelInstance.LightBarType, "");
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation(ex.ToString());
                    Logger.Log(ex);
                    if (CommonHelpers.IsEmpty(MainViewModel.Instance.ControlHeadType))
                    {
                        MainViewModel.Instance.CtrlHDVerSSP3000Flag = false;
                        MainViewModel.Instance.ControlHeadVer("SSP3000");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "SSP3000")
                    {
                        MainViewModel.Instance.CtrlHDVerSSP3000Flag = false;
                        MainViewModel.Instance.ControlHeadVer("SSP3000");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "PA300-CN")
                    {
                        MainViewModel.Instance.CtrlHDVerPA300CNFlag = false;
                        MainViewModel.Instance.ControlHeadVer("PA300-CN");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "SSP2000")
                    {
                        MainViewModel.Instance.CtrlHDVerSSP2000Flag = false;
                        MainViewModel.Instance.ControlHeadVer("SSP2000");
                    }


                    else if (MainViewModel.Instance.ControlHeadType == "PA640")
                    {
                        MainViewModel.Instance.CtrlHDVerPA640Flag = false;
                        MainViewModel.Instance.ControlHeadVer("PA640");
                    }


                    if (CommonHelpers.IsEmpty(ViewModelLocator.Instance.LightbarViewModelInstance.LightBarType))
                    {
                        ViewModelLocator.Instance.LightbarViewModelInstance.InitializeTabLightBar("empty", "");
                    }
                    else
                    {
                        ViewModelLocator.Instance.LightbarViewModelInstance.InitializeTabLightBar(ViewModelLocator.Instance.LightbarViewModelInstance.LightBarType, "");
                    }
                }
                // Puts the shared slot cursor back to 1 once the import has run its full course.
                Session.ArrayPosition = 1;
            }
            catch (Exception ex)
            {
                // Only the message is shown. This outer failure is neither traced nor logged.
                MessageBox.Show(ex.Message);

            }
        }


        /// <summary>
        /// With isSaveOnly left true, the files are only written to disk. With it false, the
        /// configuration binary, the tones and the JSON are also sent to a connected device, and
        /// the CAN binary is sent only when isCanFileSave is also true.
        /// </summary>
        public static void PA640JSONWrite(string FileName = "", bool isSaveOnly = true, bool isCanFileSave = false)
        {
            try
            {
                List<Siren_t> lstSiren = new List<Siren_t>();
                var objFeature = new Feature();
                // The binary goes beside FilePath under the name Constants.PA640_Config. The file
                // is deleted first because FileMode.OpenOrCreate does not truncate, so bytes from
                // a longer earlier file would otherwise remain at the end.
                string strjsonBinFilePath = Path.Combine(Path.GetDirectoryName(MainViewModel.Instance.FilePath), Constants.PA640_Config);

                if (File.Exists(strjsonBinFilePath))
                {
                    File.Delete(strjsonBinFilePath);
                }
                using (FileStream fs = new FileStream(strjsonBinFilePath, FileMode.OpenOrCreate))
                {
                    // BinaryWriter writes little-endian and encodes chars as UTF-8 by default, so
                    // each uint takes four bytes and an ASCII file name takes one byte per char.
                    BinaryWriter bwHeader = new BinaryWriter(fs);
                    Siren_St objKeyPad = new Siren_St();

                    //Store the header
                    char[] aFileName = Constants.PA640_Config.ToCharArray();
                    // The file name is copied into a field of exactly FILE_NAME_MAX chars, with
                    // unused places left as '\0'. A name longer than FILE_NAME_MAX throws
                    // IndexOutOfRangeException, which the outer catch reports.
                    char[] fixedArr = new char[Constants.FILE_NAME_MAX];

                    for (int arrIndex = 0; arrIndex < aFileName.Length; arrIndex++)
                    {
                        fixedArr[arrIndex] = aFileName[arrIndex];
                    }
                    //Type, Version, Size.
                    bwHeader.Write(Convert.ToUInt32(FileType.CONFIGURATOR));  //Type.
                    // The header is four bytes of type, four of version (1), four of size (14528)
                    // and 52 zero bytes, 64 bytes before the name field.
                    bwHeader.Write(1u);      //Version .
                    bwHeader.Write(14528u);   //Size.
                    //Paddig 
                    bwHeader.Write(new byte[52]);
                    bwHeader.Write(fixedArr);
                    // Buttons are written in Session.ButtonConfiguration order. That order also
                    // decides the Feature keys and the cfg slot used below.
                    List<ButtonConfigViewModel> lstAllButtonConfig = Session.ButtonConfiguration.ToList();
                    int intNoOfButtonConfig = lstAllButtonConfig.Count;

                    for (int iIndex = 0; iIndex < intNoOfButtonConfig; iIndex++)
                    {
                        var iBtn = new Siren_t();
                        // The IsEnabled flag becomes 1 or 0.
                        iBtn.isEnabled = (UInt32)(Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.IsEnabled));
                        iBtn.priority = Convert.ToUInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.Priority);

                        // A configuration without an Id is stored with the INPUT_COUNT sentinel,
                        // which PA640JSONRead treats as "no input" and leaves the Id unset.
                        if (lstAllButtonConfig[iIndex].Id != null)
                        {
                            iBtn.property.Input = (SirenInputs)(Convert.ToInt32(lstAllButtonConfig[iIndex].Id));
                        }
                        else
                        {
                            iBtn.property.Input = SirenInputs.INPUT_COUNT;
                        }

                        // The type text is turned into an enum name by replacing spaces and
                        // slashes with underscores and upper-casing it. For example, "A B/C"
                        // becomes "A_B_C". An empty type becomes TOGGLE. A text with no matching
                        // member makes Enum.Parse throw, and the outer catch reports it after the
                        // binary has been partly written.
                        if (!string.IsNullOrEmpty(Convert.ToString(lstAllButtonConfig[iIndex].PropertiesConfiguration.Type)))
                        {
                            iBtn.property.Type = (SirenPropertyType_t)(Enum.Parse(typeof(SirenPropertyType_t), Convert.ToString(lstAllButtonConfig[iIndex].PropertiesConfiguration.Type).Replace(' ', '_').Replace('/', '_').ToUpper()));
                        }
                        else
                        {
                            iBtn.property.Type = SirenPropertyType_t.TOGGLE;
                        }

                        iBtn.property.ButtonName = lstAllButtonConfig[iIndex].PropertiesConfiguration.ButtonName;
                        iBtn.property.IsCheckedCustomColor = lstAllButtonConfig[iIndex].PropertiesConfiguration.EnableGlobalSettingChecked;
                        // The step count is kept only for STEP buttons. Every other type stores 0.
                        if (iBtn.property.Type == SirenPropertyType_t.STEP)
                        {
                            iBtn.property.NumSteps = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.NumberOfSteps);
                        }
                        else
                        {
                            iBtn.property.NumSteps = 0;
                        }
                        iBtn.property.NumStepOff = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.NumberOfOffSteps);
                        // Times entered in seconds are stored as milliseconds, for example 2.5 s
                        // becomes 2500. Convert.ToInt32 rounds a .5 remainder to the even number,
                        // so 0.0005 s becomes 0, which PA640JSONRead treats as switched off.
                        iBtn.property.BeepEnable = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.BeepEnabled * 1000);
                        iBtn.property.BeepReminder = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.BeepReminder * 1000);
                        iBtn.property.VariableOnTimerValue = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.DelayOnTimer * 1000);
                        iBtn.property.VariableOffTimer = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.DelayOffTimer * 1000);
                        iBtn.property.PrimaryOper = 0;
                        // The operator is stored as its index in GetPrimaryOperators, matched by
                        // Description. It stays 0 when none is chosen and becomes -1 when the
                        // description is not in the list. PA640JSONRead maps a negative index to
                        // the first operator.
                        if (lstAllButtonConfig[iIndex].PropertiesConfiguration.PrimaryOperator != null)
                        {
                            var objPrimaryOperators = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.GetPrimaryOperators();
                            if (objPrimaryOperators != null && objPrimaryOperators.Count > 0)
                                iBtn.property.PrimaryOper = objPrimaryOperators.ToList().FindIndex(x => x.Description == lstAllButtonConfig[iIndex].PropertiesConfiguration.PrimaryOperator.Description);
                        }

                        iBtn.property.PrimaryValue = Convert.ToInt32(lstAllButtonConfig[iIndex].PropertiesConfiguration.PrimaryValue);

                        // Copies each dependency into a new DependencyInput so the stored button
                        // does not share objects with the view model.
                        var allDependencyList = new List<DependencyInput>();
                        foreach (var iDepentdency in lstAllButtonConfig[iIndex].DependencyList)
                        {
                            var obj = new DependencyInput();
                            obj.Input = iDepentdency.Input;
                            obj.PrimaryOperator = iDepentdency.PrimaryOperator;
                            obj.PrimaryValue = iDepentdency.PrimaryValue;
                            allDependencyList.Add(obj);
                        }

                        iBtn.dependencyList = allDependencyList.ToArray();

                        var allFunction = new List<Functions>();
                        // The sorted copy supplies only the count. The values themselves are taken
                        // from FunctionStepList by index, so the JSON array keeps the list's own
                        // order.
                        var orderFunctionSteps = lstAllButtonConfig[iIndex].FunctionStepList.OrderBy(x => x.Step).ToList();
                        for (int iIndex1 = 0; iIndex1 < orderFunctionSteps.Count; iIndex1++)
                        {
                            var objFun = new Functions();
                            objFun.MID = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].FunctMID;
                            objFun.PID = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].FunctPID;
                            objFun.Data = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].FunctData;
                            objFun.MainFunctionId = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].CommonMainFunctionId;
                            objFun.TabType = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].TabType;
                            objFun.ParentId = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].ParentId;
                            objFun.ParentTitle = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].ParentTitle;
                            objFun.Step = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].Step;
                            objFun.ButtonState = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].ButtonState;
                            objFun.Id = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].Id;
                            objFun.Title = lstAllButtonConfig[iIndex].FunctionStepList[iIndex1].Title;
                            allFunction.Add(objFun);
                        }
                        iBtn.function = allFunction.ToArray();

                        lstSiren.Add(iBtn);

                        objKeyPad.cfg[iIndex] = iBtn;

                        // Each button record starts with enabled, priority, input, type, steps,
                        // off steps, beep enable, beep reminder, on timer, off timer, operator
                        // index and primary value, in that order. Convert.ToUInt32 throws
                        // OverflowException on a negative value, which ends the save in the outer
                        // catch.
                        bwHeader.Write(iBtn.isEnabled);
                        bwHeader.Write(iBtn.priority);
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.Input));
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.Type));
                        if (iBtn.property.Type == SirenPropertyType_t.STEP)
                        {
                            bwHeader.Write(Convert.ToUInt32(iBtn.property.NumSteps));
                        }
                        else
                        {
                            bwHeader.Write(0u);
                        }
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.NumStepOff));
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.BeepEnable));
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.BeepReminder));
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.VariableOnTimerValue));
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.VariableOffTimer));
                        bwHeader.Write(iBtn.property.PrimaryOper);
                        bwHeader.Write(Convert.ToUInt32(iBtn.property.PrimaryValue));
                        // One triple of input, operator and value follows for each dependency.
                        // Neither this count nor the function count below is written, so record
                        // length varies with the lists.
                        for (int intCnt1 = 0; intCnt1 < iBtn.dependencyList.Length; intCnt1++)
                        {
                            bwHeader.Write(Convert.ToUInt32(iBtn.dependencyList[intCnt1].Input));
                            bwHeader.Write(iBtn.dependencyList[intCnt1].PrimaryOperator);
                            bwHeader.Write(Convert.ToUInt32(iBtn.dependencyList[intCnt1].PrimaryValue));
                        }

                        // Each function step adds three bytes (MID, PID, Data) in list order.
                        // Convert.ToByte throws on values above 255.
                        for (int intCntWave = 0; intCntWave < lstAllButtonConfig[iIndex].FunctionStepList.Count; intCntWave++)
                        {
                            bwHeader.Write(Convert.ToByte(lstAllButtonConfig[iIndex].FunctionStepList[intCntWave].FunctMID));
                            bwHeader.Write(Convert.ToByte(lstAllButtonConfig[iIndex].FunctionStepList[intCntWave].FunctPID));
                            bwHeader.Write(Convert.ToByte(lstAllButtonConfig[iIndex].FunctionStepList[intCntWave].FunctData));
                        }
                    }

                    // Keys are "Feature 0", "Feature 1" and so on, following the order of
                    // lstSiren.
                    var inputDictionary = lstSiren.ToArray().Select((value, index) => new { value, index })
                         .ToDictionary(wrapper => string.Format("Feature {0}", wrapper.index.ToString()), wrapper => wrapper.value);
                    objFeature.InputList = inputDictionary;
                    // Disposing the writer flushes its buffer and closes the stream, so the binary
                    // is complete on disk before BinaryWriteFunc sends it.
                    bwHeader.Dispose();
                    fs.Close();

                    //Write to target device if only in case of Flashing
                    if (!isSaveOnly)
                    {
                        if (DeviceHelper.IsDeviceConnected())
                        {
                            BinaryWriteFunc(strjsonBinFilePath, 200);
                        }
                        else
                        {
                            MessageBox.Show("USB Device with VID=1240 and PID=60 was not found. Failed to find a valid USB device.");
                            return;
                        }
                    }
                }

                List<VehicleEventCanConfiguration> lstVehicleCan = new List<VehicleEventCanConfiguration>();
                // The CAN binary is built the same way, beside FilePath and deleted first so no
                // old bytes remain.
                string strVehicleBinFilePath = Path.Combine(Path.GetDirectoryName(MainViewModel.Instance.FilePath), Constants.PA640_CanConfig);
                if (File.Exists(strVehicleBinFilePath))
                {
                    File.Delete(strVehicleBinFilePath);
                }
                using (FileStream fs1 = new FileStream(strVehicleBinFilePath, FileMode.OpenOrCreate))
                {


                    int vehicleId = 0;
                    int EventId = 0;
                    BinaryWriter bwHeader1 = new BinaryWriter(fs1);
                    //Store the header
                    char[] aFileName1 = Constants.PA640_CanConfig.ToCharArray();
                    char[] fixedArr1 = new char[Constants.FILE_NAME_MAX];


                    for (int arrIndex = 0; arrIndex < aFileName1.Length; arrIndex++)
                    {
                        fixedArr1[arrIndex] = aFileName1[arrIndex];
                    }
                    //Type, Version, Size.
                    bwHeader1.Write(Convert.ToUInt32(FileType.CAN_CONFIGURATOR));  //Type.
                    // The header has type CAN_CONFIGURATOR, version 2, size 256 and 52 zero bytes,
                    // followed by the file name field.
                    bwHeader1.Write(2u);      //Version .
                    bwHeader1.Write(256u);   //Size.

                    //Paddig 
                    bwHeader1.Write(new byte[52]);
                    bwHeader1.Write(fixedArr1);
                    vehicleId = ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicle.Id;

                    var lstCanConfiguration = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList;

                    // A row with a chosen event adds the stored configuration for that vehicle and
                    // event, or nothing if none is found. A row without an event adds an empty
                    // VehicleEventCanConfiguration. PA640JSONRead pairs entries with rows by
                    // position.
                    if (lstCanConfiguration != null && lstCanConfiguration.Count > 0)
                    {
                        foreach (var objCanConfig in lstCanConfiguration)
                        {
                            if (objCanConfig.SelectedVehicleEvent != null)
                            {
                                EventId = objCanConfig.SelectedVehicleEvent.Id;
                                var objCanAssigned = LazyInstance<RENRELIO.Business.Tasks.CanConfigurationTask>.Instance.GetCanConfigurationByVehicleIdAndEventId(vehicleId, EventId);
                                if (objCanAssigned != null)
                                {
                                    lstVehicleCan.Add(objCanAssigned);
                                }
                            }
                            else
                            {
                                lstVehicleCan.Add(new VehicleEventCanConfiguration());
                            }
                        }
                    }

                    var model = ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicle;
                    // The year and model are joined with a space and compared as text. Either of
                    // the two listed vehicles writes 4 before the records, and any other writes 0.
                    if (Convert.ToString(model.Year + " " + model.Model).Trim() == "2018 Charger Pursuit" ||
                        Convert.ToString(model.Year + " " + model.Model).Trim() == "2018 Police Interceptor Utility")
                    {
                        bwHeader1.Write(4u);
                    }
                    else
                    {
                        bwHeader1.Write(0u);
                    }

                    // Each entry adds nine four-byte values. The number of entries is not written.
                    foreach (VehicleEventCanConfiguration objCanConfiguration in lstVehicleCan)
                    {
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.Bus));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.Frame));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.MessageId));

                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.DataLength));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.ByteIndex));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.StartBit));

                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.MessageMask));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.DefaultVal));
                        bwHeader1.Write(Convert.ToUInt32(objCanConfiguration.LittleEndian));
                    }
                    // The CAN entries are also kept in the JSON so PA640JSONRead can restore the
                    // vehicle and event selections.
                    objFeature.CanProperty = lstVehicleCan;
                    bwHeader1.Dispose();
                    fs1.Close();


                    // The CAN file is sent as 201 only when flashing, when isCanFileSave is set
                    // and when a device is connected.
                    if (isCanFileSave && !isSaveOnly && DeviceHelper.IsDeviceConnected())
                    {
                        BinaryWriteFunc(strVehicleBinFilePath, 201);
                    }
                }

                if (!isSaveOnly)
                {
                    // For each selected tone, the device file id is the number before the first
                    // underscore in its file name. For example, a name like "7_x.wav" is sent as
                    // 7. A non-numeric prefix throws FormatException. A tone id missing from the
                    // list leaves objWavFile null, and the next line throws.
                    foreach (var item in Session.SelectedToneFiles)
                    {
                        var objWavFile = LazyInstance<SirenFunctionTask>.Instance.GetToneSelectionList().ToList().Where(x => x.Id == item).FirstOrDefault();
                        var strWavFile = objWavFile.FileName;
                        if (!string.IsNullOrEmpty(strWavFile))
                        {
                            var objPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "ToneFiles", strWavFile);
                            if (DeviceHelper.IsDeviceConnected())
                            {
                                BinaryWriteFunc(objPath, Convert.ToInt32(strWavFile.Split('_')[0]));
                            }
                        }
                    }
                }

                // The JSON overwrites FilePath on every run that gets this far, whether saving or
                // flashing.
                string strjsonString = JsonConvert.SerializeObject(objFeature);
                File.WriteAllText(MainViewModel.Instance.FilePath, strjsonString);

                if (!isSaveOnly && DeviceHelper.IsDeviceConnected())
                {
                    // The JSON goes to the device as file 203 (Constants.PA640_JSONConfig), the
                    // file PA640JSONReadUSB reads back.
                    BinaryWriteFunc(MainViewModel.Instance.FilePath, 203);
                    MessageBox.Show("Flash completed successfully.", "Information", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Any failure is traced, logged and shown. Files already written stay on disk.
                Trace.TraceError(ex.ToString());
                RENRELIO.Business.Logger.Log(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the CAN selections, the buttons and the global settings from the JSON written
        /// by PA640JSONWrite. Nothing here catches exceptions, so a bad file reaches the caller.
        /// </summary>
        public static void PA640JSONRead()
        {
            // Holds the ParentTitle of the first LIGHTBAR step found across all inputs. It is used
            // at the end to select the light-bar type.
            string existingLightBar = string.Empty;
            var feature = JsonConvert.DeserializeObject<Feature>(File.ReadAllText(MainViewModel.Instance.FilePath));
            var objPA640ViewModelInstance = ViewModelLocator.Instance.PA640ViewModelInstance;
            var objMainViewmodelInstance = MainViewModel.Instance;
            // No panel control is selected while the file is read, as at start, so every input gets
            // the type list of no selection (PropertyType) and keeps its type.
            objPA640ViewModelInstance.DeselectAllControls();
            objPA640ViewModelInstance.Btn_Selected = null;
            // No input stays open, as at start: no ON/OFF is lit, the step selector is hidden and
            // the tabs wait for a click on an input (as SSP3000ViewModel.CloseInput leaves them).
            objPA640ViewModelInstance.BtnStatusOn = objPA640ViewModelInstance.BtnStatusOff = PA640ButtonStatus.None;
            objPA640ViewModelInstance.NumberOfStepVisibility = Visibility.Collapsed;
            objPA640ViewModelInstance.PA640OnOffButtonVisibility = Visibility.Visible;
            ViewModelLocator.Instance.ModulesTabViewModelInstance.TabBarEnabled = false;
            // Only the first CAN entry decides the vehicle. A VehicleId of 0 or less keeps the
            // current selection, and an id missing from VehicleList sets SelectedVehicle to null.
            if (feature.CanProperty != null && feature.CanProperty.Count > 0)
            {
                var objCANVehicle = feature.CanProperty.FirstOrDefault();
                if (objCANVehicle != null && objCANVehicle.VehicleId > 0)
                {
                    var vehicleList = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleList.Where(x => x.Id == objCANVehicle.VehicleId);
                    ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicle = vehicleList.FirstOrDefault();
                    ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicleIndex = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleList.IndexOf
                        (ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicle);
                }

                // Entry i is applied to VehicleCANConfigList[i], so the list must have at least as
                // many rows as entries, or an out-of-range exception reaches the caller. An event
                // id with no match keeps that row's current choice.
                for (int i = 0; i < feature.CanProperty.Count; i++)
                {
                    objCANVehicle = feature.CanProperty[i];
                    if (objCANVehicle.VehicleEventId > 0)
                    {
                        var eventId = objCANVehicle.VehicleEventId;
                        var vechicleEvents = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList[i].EventValues.Where(x => x.Id == eventId).FirstOrDefault();
                        if (vechicleEvents != null)
                        {
                            ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList[i].SelectedVehicleEvent = vechicleEvents;
                        }
                    }

                    // Positions 0 to 15 set PA640Can1Enable to PA640Can16Enable. Later positions
                    // set no flag, and flags already true are never cleared here.
                    if (i == 0)
                    {
                        objPA640ViewModelInstance.PA640Can1Enable = true;
                    }
                    if (i == 1)
                    {
                        objPA640ViewModelInstance.PA640Can2Enable = true;
                    }
                    if (i == 2)
                    {
                        objPA640ViewModelInstance.PA640Can3Enable = true;
                    }
                    if (i == 3)
                    {
                        objPA640ViewModelInstance.PA640Can4Enable = true;
                    }
                    if (i == 4)
                    {
                        objPA640ViewModelInstance.PA640Can5Enable = true;
                    }
                    if (i == 5)
                    {
                        objPA640ViewModelInstance.PA640Can6Enable = true;
                    }
                    if (i == 6)
                    {
                        objPA640ViewModelInstance.PA640Can7Enable = true;
                    }
                    if (i == 7)
                    {
                        objPA640ViewModelInstance.PA640Can8Enable = true;
                    }
                    if (i == 8)
                    {
                        objPA640ViewModelInstance.PA640Can9Enable = true;
                    }
                    if (i == 9)
                    {
                        objPA640ViewModelInstance.PA640Can10Enable = true;
                    }

                    if (i == 10)
                    {
                        objPA640ViewModelInstance.PA640Can11Enable = true;
                    }
                    if (i == 11)
                    {
                        objPA640ViewModelInstance.PA640Can12Enable = true;
                    }
                    if (i == 12)
                    {
                        objPA640ViewModelInstance.PA640Can13Enable = true;
                    }
                    if (i == 13)
                    {
                        objPA640ViewModelInstance.PA640Can14Enable = true;
                    }
                    if (i == 14)
                    {
                        objPA640ViewModelInstance.PA640Can15Enable = true;
                    }
                    if (i == 15)
                    {
                        objPA640ViewModelInstance.PA640Can16Enable = true;
                    }
                }
            }
            var objAllSirens = feature.InputList.Values.ToList();

            // Each stored input becomes a new ButtonConfigViewModel, which is filled in and then
            // passed to AddConfiguration.
            for (int iIndex = 0; iIndex < objAllSirens.Count; iIndex++)
            {
                var model = new ButtonConfigViewModel();
                model.DependencyCANConfigList = new System.Collections.ObjectModel.ObservableCollection<DependencyCANConfig>();
                model.PropertiesConfiguration = new PropertiesConfigurationViewModel();
                // INPUT_COUNT marks an input saved without an Id. Id and Tag stay unset, and the
                // label switch below is skipped.
                if (objAllSirens[iIndex].property.Input != SirenInputs.INPUT_COUNT)
                {
                    model.Id = Convert.ToInt32(objAllSirens[iIndex].property.Input);
                    model.PropertiesConfiguration.Tag = Convert.ToInt32(objAllSirens[iIndex].property.Input);
                }
                model.PropertiesConfiguration.ButtonName = objAllSirens[iIndex].property.ButtonName;
                model.PropertiesConfiguration.Priority = Convert.ToInt32(objAllSirens[iIndex].priority);
                model.PropertiesConfiguration.IsEnabled = Convert.ToBoolean(objAllSirens[iIndex].isEnabled);
                model.PropertiesConfiguration.Type = objAllSirens[iIndex].property.Type;
                // Bind Type

                if (model.PropertiesConfiguration.PropertyType != null && model.PropertiesConfiguration.PropertyType.ToList().Count > 0)
                {
                    if (objAllSirens[iIndex].property.Type == SirenPropertyType_t.MOMENTARY)
                    {
                        model.PropertiesConfiguration.SelectedPropertyType = model.PropertiesConfiguration.PropertyType.ToList().Where(x => x.Key == "MOMENTARY").FirstOrDefault();
                    }
                    else if (objAllSirens[iIndex].property.Type == SirenPropertyType_t.STEP)
                    {
                        model.PropertiesConfiguration.IsDoublePressVisibility = Visibility.Visible;

                        if (objAllSirens[iIndex].property.NumStepOff == 0)
                        {
                            model.PropertiesConfiguration.IsDoublePress = false;
                        }

                        else
                        {
                            model.PropertiesConfiguration.IsDoublePress = true;
                        }

                        model.PropertiesConfiguration.SelectedPropertyType = model.PropertiesConfiguration.PropertyType.ToList().Where(x => x.Key == "STEP").FirstOrDefault();
                        model.PropertiesConfiguration.PropertyStep = model.PropertiesConfiguration.PropertySteps.FirstOrDefault(x => x.ID == objAllSirens[iIndex].property.NumSteps);
                    }
                    else
                    {
                        model.PropertiesConfiguration.SelectedPropertyType = model.PropertiesConfiguration.PropertyType.ToList().Where(x => x.Key == "TOGGLE").FirstOrDefault();
                    }
                }

                // The custom colour flag is only switched on here. A false value leaves the
                // defaults alone.
                if (objAllSirens[iIndex].property.IsCheckedCustomColor)
                {
                    model.PropertiesConfiguration.EnableGlobalSettingChecked = true;
                    model.PropertiesConfiguration.LEDStateColorOptionEnabled = true;
                }
                model.PropertiesConfiguration.NumberOfSteps = objAllSirens[iIndex].property.NumSteps;
                model.PropertiesConfiguration.NumberOfOffSteps = objAllSirens[iIndex].property.NumStepOff;
                // Millisecond values are turned back into seconds, for example 2500 becomes 2.5. A
                // value of 0 or less leaves the option disabled, which is how PA640JSONWrite
                // stores an unused timer.
                if (objAllSirens[iIndex].property.BeepEnable > 0)
                {
                    model.PropertiesConfiguration.IsBeepEnabled = true;
                    model.PropertiesConfiguration.BeepEnabled = objAllSirens[iIndex].property.BeepEnable / 1000.0;
                    if (model.PropertiesConfiguration.BeepEnabled == 0 && model.PropertiesConfiguration.BeepEnabled != null)
                    {
                        model.PropertiesConfiguration.BeepEnabled = 0.1;
                    }
                }
                if (objAllSirens[iIndex].property.BeepReminder > 0)
                {
                    model.PropertiesConfiguration.IsBeepReminderEnabled = true;
                    model.PropertiesConfiguration.BeepReminder = objAllSirens[iIndex].property.BeepReminder / 1000.0;
                }

                if (objAllSirens[iIndex].property.VariableOnTimerValue > 0)
                {
                    model.PropertiesConfiguration.IsDelayOnTimerEnabled = true;
                    model.PropertiesConfiguration.DelayOnTimer = objAllSirens[iIndex].property.VariableOnTimerValue / 1000.0;
                }

                if (objAllSirens[iIndex].property.VariableOffTimer > 0)
                {
                    model.PropertiesConfiguration.IsDelayOffTimerrEnabled = true;
                    model.PropertiesConfiguration.DelayOffTimer = objAllSirens[iIndex].property.VariableOffTimer / 1000.0;
                }

                // A stored operator index picks from this list. A negative index picks the first
                // operator. An index past the end makes ElementAt throw, and that exception
                // reaches the caller.
                var objPrimaryOperators = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.GetPrimaryOperators().ToList();

                if (objPrimaryOperators != null && objPrimaryOperators.Count > 0)
                {
                    if (objAllSirens[iIndex].property.PrimaryOper >= 0)
                        model.PropertiesConfiguration.PrimaryOperator = objPrimaryOperators.ElementAt(objAllSirens[iIndex].property.PrimaryOper);
                    else
                        model.PropertiesConfiguration.PrimaryOperator = objPrimaryOperators.FirstOrDefault();
                }

                model.PropertiesConfiguration.PrimaryValue = objAllSirens[iIndex].property.PrimaryValue;

                // Work is done only where DependencyCANConfigList already has an entry at this
                // position. The input, operator and value are copied into both DependencyList and
                // DependencyCANConfigList.
                for (int depCount = 0; depCount < objAllSirens[iIndex].dependencyList.Length; depCount++)
                {
                    if (model.DependencyCANConfigList != null & model.DependencyCANConfigList.Count > 0 &&
                        model.DependencyCANConfigList[depCount] != null)
                    {
                        model.DependencyList[depCount].Input = model.DependencyCANConfigList[depCount].Input = objAllSirens[iIndex].dependencyList[depCount].Input;
                        var inputList = model.DependencyCANConfigList[depCount].InputEnumValueList;
                        var inputEnum = inputList.FirstOrDefault(x => x.Value == Convert.ToInt32(model.DependencyCANConfigList[depCount].Input));
                        if (inputEnum != null)
                        {
                            model.DependencyCANConfigList[depCount].SelectedInputIndex = model.DependencyCANConfigList[depCount].InputEnumValueList.IndexOf(inputEnum);

                            if (model.DependencyCANConfigList[depCount].PrimaryOperators != null &&
                                model.DependencyCANConfigList[depCount].PrimaryOperators.Count > 0)
                            {
                                // The operator object comes from the main operator list by index.
                                // The row's selected index is then found by matching Id in the
                                // row's own list. A negative stored index takes the row's first
                                // operator and stores 2 as the raw operator.
                                if (objAllSirens[iIndex].dependencyList[depCount].PrimaryOperator >= 0)
                                {
                                    model.DependencyCANConfigList[depCount].PrimaryOperator =
                                        objPrimaryOperators.ElementAt(Convert.ToInt32(objAllSirens[iIndex].dependencyList[depCount].PrimaryOperator));
                                    model.DependencyList[depCount].PrimaryOperator = Convert.ToUInt32(objAllSirens[iIndex].dependencyList[depCount].PrimaryOperator);
                                }
                                else
                                {
                                    model.DependencyCANConfigList[depCount].PrimaryOperator =
                                         model.DependencyCANConfigList[depCount].PrimaryOperators.FirstOrDefault();
                                    model.DependencyList[depCount].PrimaryOperator = 2;
                                }

                                var primaryOperator = model.DependencyCANConfigList[depCount].PrimaryOperators.Where(x => x.Id == model.DependencyCANConfigList[depCount].PrimaryOperator.Id).FirstOrDefault();
                                model.DependencyCANConfigList[depCount].SelectedOperatorIndex = model.DependencyCANConfigList[depCount].PrimaryOperators
                                    .IndexOf(primaryOperator);
                            }

                            model.DependencyList[depCount].PrimaryValue = model.DependencyCANConfigList[depCount].PrimaryValue =
                                    objAllSirens[iIndex].dependencyList[depCount].PrimaryValue;

                            // The value is shown through whichever control the row makes visible:
                            // a choice list, a text box or a CAN event list. The choice is found
                            // by matching Value.
                            if (model.DependencyCANConfigList[depCount].IsInputValueSelectionVisible)
                            {
                                if (model.DependencyCANConfigList[depCount].InputValueSelection != null && model.DependencyCANConfigList[depCount].InputValueSelection.Count > 0)
                                {
                                    var selection = model.DependencyCANConfigList[depCount].InputValueSelection.Where(x => x.Value ==
                                            model.DependencyCANConfigList[depCount].PrimaryValue).FirstOrDefault();
                                    if (selection != null)
                                    {
                                        model.DependencyCANConfigList[depCount].SelectedInputValueItem = selection;
                                    }
                                }
                            }
                            else if (model.DependencyCANConfigList[depCount].IsDependencyTextValueVisible)
                            {
                                model.DependencyCANConfigList[depCount].DependencyTextValue = Convert.ToString(model.DependencyCANConfigList[depCount].PrimaryValue);
                            }
                            else if (model.DependencyCANConfigList[depCount].IsCANEventValueSelectionVisible)
                            {
                                model.DependencyCANConfigList[depCount].SelectedCANEventValue =
                                model.DependencyCANConfigList[depCount].CanEventValueSelection.Where(x => x.Value ==
                                        model.DependencyCANConfigList[depCount].PrimaryValue).FirstOrDefault();
                            }
                        }
                    }
                }

                // Function steps are copied back in stored order. MID, PID and Data pass through
                // Convert.ToByte, so values above 255 throw.
                foreach (var iFunctionStep in objAllSirens[iIndex].function.ToList())
                {
                    var objCommonModel = new CommonModel();
                    objCommonModel.ButtonState = iFunctionStep.ButtonState;
                    objCommonModel.FunctData = Convert.ToByte(iFunctionStep.Data);
                    objCommonModel.FunctMID = Convert.ToByte(iFunctionStep.MID);
                    objCommonModel.FunctPID = Convert.ToByte(iFunctionStep.PID);
                    objCommonModel.CommonMainFunctionId = iFunctionStep.MainFunctionId;
                    objCommonModel.ParentId = iFunctionStep.ParentId;
                    objCommonModel.Id = iFunctionStep.Id;
                    objCommonModel.ParentTitle = iFunctionStep.ParentTitle;
                    objCommonModel.Title = iFunctionStep.Title;
                    if (string.IsNullOrEmpty(existingLightBar) && iFunctionStep.TabType == TabTypes.LIGHTBAR)
                    {
                        existingLightBar = iFunctionStep.ParentTitle;
                    }
                    objCommonModel.TabType = iFunctionStep.TabType;
                    objCommonModel.Step = iFunctionStep.Step;
                    model.FunctionStepList.Add(objCommonModel);
                }
                if (model.Id != null)
                {
                    // The input number decides which panel label gets the button name. Tags 0 to 8
                    // go to Button1 to Button9, 50 to Button10, 20 to 23 to Park, Horn, MIC and
                    // IGN, 24 to 27 to IN1 to IN4, and 28 to BATT. Any other tag sets no label.
                    switch (model.PropertiesConfiguration.Tag)
                    {
                        case 0:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button1Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 1:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button2Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 2:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button3Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 3:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button4Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 4:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button5Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 5:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button6Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 6:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button7Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 7:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button8Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 8:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button9Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 50:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640Button10Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 20:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640ParkText = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 21:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640HornText = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 22:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640MICText = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 23:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640IGNText = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 28:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640BATTText = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 24:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640IN1Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 25:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640IN2Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 26:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640IN3Text = model.PropertiesConfiguration.ButtonName;
                            break;
                        case 27:
                            ViewModelLocator.Instance.PA640ViewModelInstance.PA640IN4Text = model.PropertiesConfiguration.ButtonName;
                            break;
                    }
                }

                objMainViewmodelInstance.AddConfiguration(model, false);
            }

            // The global settings are rebuilt from the configuration whose Id is
            // SIREN_INITIALIZATION_INPUT, looked up in Session.ButtonConfiguration after all
            // inputs have been added. The check boxes are cleared first so no earlier selection
            // remains.
            var objGlobalSetting = Session.ButtonConfiguration.FirstOrDefault(x => x.Id == (int)SirenInputs.SIREN_INITIALIZATION_INPUT);
            if (objGlobalSetting != null)
            {
                ViewModelLocator.Instance.GlobalSettingsViewModelInstance.ClearCheckBox();
                if (objGlobalSetting.FunctionStepList.Any())
                {
                    ViewModelLocator.Instance.GlobalSettingsViewModelInstance.IsImport = true;
                    var objFunctionStep = objGlobalSetting.FunctionStepList.ToList();
                    foreach (var item in objFunctionStep)
                    {
                        ViewModelLocator.Instance.GlobalSettingsViewModelInstance.BindExistingFunctions(item);
                        // Steps with main function id 2 and both titles set are also rebuilt as
                        // items in the global tree, under the current GlobalSettingIndex.
                        if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle) && item.CommonMainFunctionId == 2)
                        {
                            var sirenFunctions = new SirenFunctions();
                            sirenFunctions.Name = item.ParentTitle;
                            sirenFunctions.Id = item.ParentId;
                            var subItems = new SubItems();
                            subItems.MID = item.FunctMID;
                            subItems.ParentID = item.ParentId;
                            subItems.PID = item.FunctPID;
                            subItems.Name = item.Title;
                            FunctionConfiguration.Instance.BindGlobalTreeItem(sirenFunctions, subItems, ViewModelLocator.Instance.GlobalSettingsViewModelInstance.GlobalSettingIndex, item.CommonMainFunctionId);
                        }
                    }
                }
                // The light-bar type whose Name equals the recorded ParentTitle is selected.
                if (!string.IsNullOrEmpty(existingLightBar))
                {
                    ViewModelLocator.Instance.GlobalSettingsViewModelInstance.SelectedLightbarTypeIndex = ViewModelLocator.Instance.GlobalSettingsViewModelInstance.LightBarTypeList.IndexOf(ViewModelLocator.Instance.GlobalSettingsViewModelInstance.LightBarTypeList.Where(x => x.Name == existingLightBar).FirstOrDefault());
                }
                // Ends the import; from here on, saves write the polarity rows.
                ViewModelLocator.Instance.GlobalSettingsViewModelInstance.IsImport = false;
            }
        }

        /// <summary>
        /// Wrapper function for writing the values to binary file from the file path.
        /// </summary>
        /// <param name="binaryFilePath">Path of the binary file.</param>
        /// <returns>value for success.</returns>
        private static string BinaryWriteFunc(string binaryFilePath, int fileId)
        {
            // A new device wrapper is created for each call, and fileId picks the file slot on the
            // device: 200 for the configuration binary, 201 for CAN, 203 for the JSON, or a tone
            // number. On failure the exception is logged and an empty string is returned. The
            // callers in this class do not use the result.
            string result = string.Empty;
            var objDevice = new PA640ConfiguratorWrapper();
            try
            {
                result = objDevice.SendWaveFileWrapper(binaryFilePath, fileId);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result;
        }

        public static void PA640JSONReadUSB()
        {
            try
            {
                // The target file sits beside FilePath. Its attributes are reset to Normal first
                // because File.Delete throws on a read-only file.
                string strjsonBinFilePath = Path.Combine(Path.GetDirectoryName(MainViewModel.Instance.FilePath), Constants.PA640_JSONConfig);
                if (File.Exists(strjsonBinFilePath))
                {
                    File.SetAttributes(strjsonBinFilePath, System.IO.FileAttributes.Normal);
                    File.Delete(strjsonBinFilePath);
                }
                if (DeviceHelper.IsDeviceConnected())
                {
                    // The device library is loaded from the Dll folder beside the running
                    // executable before GetFile copies device file 203 to the target path. The
                    // returned text is shown to the user. When no device is connected, nothing
                    // happens and no message appears.
                    PA640ConfiguratorWrapper.InitializeLibrary(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\Dll\\PA640Configurator.dll");
                    MessageBox.Show(new PA640ConfiguratorWrapper().GetFile(strjsonBinFilePath, 203), "Read Pathfinder", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Every exception is passed on to the caller.
                throw ex;
            }
        }
    }
}
