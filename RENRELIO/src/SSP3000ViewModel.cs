/*
 * Turns a click on one of the panel's configuration inputs into the session state that the
 * configuration tabs work from. ConfigurationBtnClick is the single entry point. It stores the
 * input that was open and resets the tabs. It then switches on the button's integer Tag to a
 * handler that points Session.ArrayPosition at that input's record in Session.AllData, writes
 * fixed values into the record's MIDhd, PIDBtnNum and sometimes CTRLBtn fields, and shows, hides
 * or disables the option groups its kind allows. Finally it opens the function tree for the tag.
 * WriteLoadedPicks replays that click for tags 1 to 30, and CloseInput leaves no input open
 * afterwards.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RENRELIO
{
    /// <summary>
    /// Holds only bindable captions and visibility flags of its own. Every other value it changes
    /// lives in the static Session or in the view models reached through ViewModelLocator.Instance,
    /// so the order in which its methods run decides which record and which panels end up selected.
    /// </summary>
    public class SSP3000ViewModel : ExtendedViewModelBase
    {
        #region Variable Declaration
        /// <summary>
        /// None of the Visibility fields has an initializer, so each starts as default(Visibility).
        /// That is Visibility.Visible, the enum's zero value, so every bound control shows until
        /// something assigns Hidden or Collapsed.
        /// </summary>
        private Visibility _grpMainButtonVisible;
        /// <summary>
        /// The four control-head input flags and the four amp input flags below follow the same
        /// default. Nothing in this class assigns them, so they change only through their public
        /// setters.
        /// </summary>
        private Visibility _ctrlHeadInputBtn_1_Visible;
        private Visibility _ctrlHeadInputBtn_2_Visible;
        private Visibility _ctrlHeadInputBtn_3_Visible;
        private Visibility _ctrlHeadInputBtn_4_Visible;
        private Visibility _ampInputBtn_1_Visible;
        private Visibility _ampInputBtn_2_Visible;
        private Visibility _ampInputBtn_3_Visible;
        private Visibility _ampInputBtn_4_Visible;
        /// <summary>
        /// Starts true, so the main buttons are enabled until a caller sets GrpMainButtonsEnabled
        /// to false.
        /// </summary>
        private bool _grpMainButtonsEnabled = true;
        /// <summary>
        /// The caption fields start with the placeholder texts shown here, and the view displays
        /// them until a caller assigns the matching *Text property.
        /// </summary>
        private string _signalMasterText = "Signal Master";
        private string _warnText = "Warn";
        private string _button14Text = "Button 14";
        private string _button15Text = "Button 15";
        private string _button6Text = "Button 6";
        private string _button7Text = "Button 7";
        private string _button8Text = "Button 8";
        private string _button9Text = "Button 9";
        private string _button10Text = "Button 10";
        private string _button11Text = "Button 11";
        private string _button12Text = "Button 12";
        private string _button13Text = "Button 13";
        private string _slideSwitch1Text = "Slide Switch 1";
        private string _slideSwitch2Text = "Slide Switch 2";
        private string _slideSwitch3Text = "Slide Switch 3";
        private string _button1Text = "Button 1";
        private string _button2Text = "Button 2";
        private string _button3Text = "Button 3";
        private string _button4Text = "Button 4";
        private string _button5Text = "Button 5";
        #endregion

        #region Property Declaration
        /// <summary>
        /// Gets or sets the GrpMainButtonVisible property. This observable property 
        /// indicates visibility of the Button tab control.
        /// </summary>
        public Visibility GrpMainButtonVisible
        {
            get
            {
                // Returns the stored value with no computation, so a binding reads exactly what
                // the last setter wrote, or Visible if no setter has run.
                return _grpMainButtonVisible;
            }
            set
            {
                // Stores the new value with no equality check, so every assignment raises a change
                // notification, even one that repeats the current value.
                _grpMainButtonVisible = value;
                // The property name goes in as a string literal. If the property is renamed and
                // this string is not, bound controls stop hearing about changes while the code
                // still compiles.
                RaisePropertyChanged("GrpMainButtonVisible");
            }
        }
        /// <summary>
        /// Gets or sets the GrpMainButtonsEnabled property. This observable property 
        /// indicates whether the main buttons are enabled.
        /// </summary>
        public bool GrpMainButtonsEnabled
        {
            get
            {
                return _grpMainButtonsEnabled;
            }
            set
            {
                // Same store-then-notify pattern as above. False here disables the main buttons
                // for any control bound to this flag.
                _grpMainButtonsEnabled = value;
                RaisePropertyChanged("GrpMainButtonsEnabled");
            }
        }
        /// <summary>
        /// Gets or sets the SignalMasterText property. This observable property 
        /// indicates the text of the SignalMaster button
        /// </summary>
        public string SignalMasterText
        {
            get
            {
                return _signalMasterText;
            }
            set
            {
                // Every caption setter below stores the text as given, including null or an empty
                // string, and then raises PropertyChanged under its own property name.
                _signalMasterText = value;
                // Each *Text property passes its own name here. When copying one of these blocks
                // to add a caption, change both the field and this literal, or the new property
                // will notify under the old name.
                RaisePropertyChanged("SignalMasterText");
            }
        }
        /// <summary>
        /// Gets or sets the WarnText property. This observable property 
        /// indicates the text of the Warn button
        /// </summary>
        public string WarnText
        {
            get
            {
                return _warnText;
            }
            set
            {
                _warnText = value;
                RaisePropertyChanged("WarnText");
            }
        }
        /// <summary>
        /// Gets or sets the Button14Text property. This observable property 
        /// indicates the text of the Button14 button
        /// </summary>
        public string Button14Text
        {
            get
            {
                return _button14Text;
            }
            set
            {
                // Button14Text and Button15Text sit before Button6Text in this class. Their order
                // here says nothing about their tags, which are 19 and 20 in
                // ConfigurationBtnClick.
                _button14Text = value;
                RaisePropertyChanged("Button14Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button15Text property. This observable property 
        /// indicates the text of the Button15 button
        /// </summary>
        public string Button15Text
        {
            get
            {
                return _button15Text;
            }
            set
            {
                _button15Text = value;
                RaisePropertyChanged("Button15Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button6Text property. This observable property 
        /// indicates the text of the Button6 button
        /// </summary>
        public string Button6Text
        {
            get
            {
                return _button6Text;
            }
            set
            {
                _button6Text = value;
                RaisePropertyChanged("Button6Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button7Text property. This observable property 
        /// indicates the text of the Button7 button
        /// </summary>
        public string Button7Text
        {
            get
            {
                return _button7Text;
            }
            set
            {
                _button7Text = value;
                RaisePropertyChanged("Button7Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button8Text property. This observable property 
        /// indicates the text of the Button8 button
        /// </summary>
        public string Button8Text
        {
            get
            {
                return _button8Text;
            }
            set
            {
                _button8Text = value;
                RaisePropertyChanged("Button8Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button9Text property. This observable property 
        /// indicates the text of the Button9 button
        /// </summary>
        public string Button9Text
        {
            get
            {
                return _button9Text;
            }
            set
            {
                _button9Text = value;
                RaisePropertyChanged("Button9Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button10Text property. This observable property 
        /// indicates the text of the Button10 button
        /// </summary>
        public string Button10Text
        {
            get
            {
                return _button10Text;
            }
            set
            {
                _button10Text = value;
                RaisePropertyChanged("Button10Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button11Text property. This observable property 
        /// indicates the text of the Button11 button
        /// </summary>
        public string Button11Text
        {
            get
            {
                return _button11Text;
            }
            set
            {
                _button11Text = value;
                RaisePropertyChanged("Button11Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button12Text property. This observable property 
        /// indicates the text of the Button12 button
        /// </summary>
        public string Button12Text
        {
            get
            {
                return _button12Text;
            }
            set
            {
                _button12Text = value;
                RaisePropertyChanged("Button12Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button13Text property. This observable property 
        /// indicates the text of the Button13 button
        /// </summary>
        public string Button13Text
        {
            get
            {
                return _button13Text;
            }
            set
            {
                _button13Text = value;
                RaisePropertyChanged("Button13Text");
            }
        }
        /// <summary>
        /// Gets or sets the SlideSwitch1Text property. This observable property 
        /// indicates the text of the SlideSwitch1 button
        /// </summary>
        public string SlideSwitch1Text
        {
            get
            {
                return _slideSwitch1Text;
            }
            set
            {
                // The three slide switch captions follow the same rule: assignment, then a
                // notification, whatever the value.
                _slideSwitch1Text = value;
                RaisePropertyChanged("SlideSwitch1Text");
            }
        }
        /// <summary>
        /// Gets or sets the SlideSwitch2Text property. This observable property 
        /// indicates the text of the SlideSwitch2 button
        /// </summary>
        public string SlideSwitch2Text
        {
            get
            {
                return _slideSwitch2Text;
            }
            set
            {
                _slideSwitch2Text = value;
                RaisePropertyChanged("SlideSwitch2Text");
            }
        }
        /// <summary>
        /// Gets or sets the SlideSwitch3Text property. This observable property 
        /// indicates the text of the SlideSwitch3 button
        /// </summary>
        public string SlideSwitch3Text
        {
            get
            {
                return _slideSwitch3Text;
            }
            set
            {
                _slideSwitch3Text = value;
                RaisePropertyChanged("SlideSwitch3Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button1Text property. This observable property 
        /// indicates the text of the Button1 button
        /// </summary>
        public string Button1Text
        {
            get
            {
                return _button1Text;
            }
            set
            {
                _button1Text = value;
                RaisePropertyChanged("Button1Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button2Text property. This observable property 
        /// indicates the text of the Button2 button
        /// </summary>
        public string Button2Text
        {
            get
            {
                return _button2Text;
            }
            set
            {
                _button2Text = value;
                RaisePropertyChanged("Button2Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button3Text property. This observable property 
        /// indicates the text of the Button3 button
        /// </summary>
        public string Button3Text
        {
            get
            {
                return _button3Text;
            }
            set
            {
                _button3Text = value;
                RaisePropertyChanged("Button3Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button4Text property. This observable property 
        /// indicates the text of the Button4 button
        /// </summary>
        public string Button4Text
        {
            get
            {
                return _button4Text;
            }
            set
            {
                _button4Text = value;
                RaisePropertyChanged("Button4Text");
            }
        }
        /// <summary>
        /// Gets or sets the Button5Text property. This observable property 
        /// indicates the text of the Button5 button
        /// </summary>
        public string Button5Text
        {
            get
            {
                return _button5Text;
            }
            set
            {
                _button5Text = value;
                RaisePropertyChanged("Button5Text");
            }
        }

        /// <summary>
        /// Gets or sets the property CtrlHeadInputBtn_1_Visible.
        /// This property control the visibility of CtrlHeadInput Button 1
        /// </summary>
        public Visibility CtrlHeadInputBtn_1_Visible
        {
            get
            {
                return _ctrlHeadInputBtn_1_Visible;
            }
            set
            {
                // The control-head input visibility setters store the value and notify by name,
                // like the caption setters. Collapsed also frees the button's layout space, while
                // Hidden keeps it.
                _ctrlHeadInputBtn_1_Visible = value;
                RaisePropertyChanged("CtrlHeadInputBtn_1_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property CtrlHeadInputBtn_2_Visible.
        /// This property control the visibility of CtrlHeadInput Button 2
        /// </summary>
        public Visibility CtrlHeadInputBtn_2_Visible
        {
            get
            {
                return _ctrlHeadInputBtn_2_Visible;
            }
            set
            {
                _ctrlHeadInputBtn_2_Visible = value;
                RaisePropertyChanged("CtrlHeadInputBtn_2_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property CtrlHeadInputBtn_3_Visible.
        /// This property control the visibility of CtrlHeadInput Button 3
        /// </summary>
        public Visibility CtrlHeadInputBtn_3_Visible
        {
            get
            {
                return _ctrlHeadInputBtn_3_Visible;
            }
            set
            {
                _ctrlHeadInputBtn_3_Visible = value;
                RaisePropertyChanged("CtrlHeadInputBtn_3_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property CtrlHeadInputBtn_4_Visible.
        /// This property control the visibility of CtrlHeadInput Button 4
        /// </summary>
        public Visibility CtrlHeadInputBtn_4_Visible
        {
            get
            {
                return _ctrlHeadInputBtn_4_Visible;
            }
            set
            {
                _ctrlHeadInputBtn_4_Visible = value;
                RaisePropertyChanged("CtrlHeadInputBtn_4_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property AmpInputBtn_1_Visible.
        /// This property control the visibility of AmpInput Button 1
        /// </summary>
        public Visibility AmpInputBtn_1_Visible
        {
            get
            {
                return _ampInputBtn_1_Visible;
            }
            set
            {
                // The amp input visibility setters work the same way as the control-head ones.
                // Each controls only its own flag, and none of the setters touches any other
                // property.
                _ampInputBtn_1_Visible = value;
                RaisePropertyChanged("AmpInputBtn_1_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property AmpInputBtn_2_Visible.
        /// This property control the visibility of AmpInput Button 2
        /// </summary>
        public Visibility AmpInputBtn_2_Visible
        {
            get
            {
                return _ampInputBtn_2_Visible;
            }
            set
            {
                _ampInputBtn_2_Visible = value;
                RaisePropertyChanged("AmpInputBtn_2_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property AmpInputBtn_3_Visible.
        /// This property control the visibility of AmpInput Button 3
        /// </summary>
        public Visibility AmpInputBtn_3_Visible
        {
            get
            {
                return _ampInputBtn_3_Visible;
            }
            set
            {
                _ampInputBtn_3_Visible = value;
                RaisePropertyChanged("AmpInputBtn_3_Visible");
            }
        }
        /// <summary>
        /// Gets or sets the property AmpInputBtn_4_Visible.
        /// This property control the visibility of AmpInput Button 4
        /// </summary>
        public Visibility AmpInputBtn_4_Visible
        {
            get
            {
                return _ampInputBtn_4_Visible;
            }
            set
            {
                _ampInputBtn_4_Visible = value;
                RaisePropertyChanged("AmpInputBtn_4_Visible");
            }
        }
        /// <summary>
        /// Null until ConfigurationBtnClickCommand is first read. From then on it holds the one
        /// command instance that the getter hands out.
        /// </summary>
        private RelayCommand<object> _configurationBtnClickCommand;
        public RelayCommand<object> ConfigurationBtnClickCommand
        {
            get
            {
                // Created on the first get through the null-coalescing assignment, so every
                // binding shares one command. No CanExecute predicate is given, so MVVM Light's
                // RelayCommand reports it as always executable. The lambda forwards the command
                // parameter unchanged, so the parameter must be the clicked Button for anything to
                // happen.
                return _configurationBtnClickCommand
                    ?? (_configurationBtnClickCommand = new RelayCommand<object>((obj) => { ConfigurationBtnClick(obj); }));
            }
        }
        #endregion
        #region Contructor
        /// <summary>
        /// Does nothing. All initial state comes from the field initializers and the Visibility
        /// defaults.
        /// </summary>
        public SSP3000ViewModel()
        {
        }
        #endregion
        #region UI Data Handler
        /// <summary>
        /// This method opt for Configuration Buttons Click event.
        /// </summary>
        /// <param name="clickedItem"></param>
        public void ConfigurationBtnClick(object clickedItem)
        {
            // The whole body is wrapped so that any exception is logged and swallowed. A failure
            // partway through leaves in place everything already done, such as the new tree
            // header, the enabled tab bar and the saved data.
            try
            {
                // The as-cast yields null for a null parameter or for anything that is not a WPF
                // Button. In that case the method does nothing: no save, no reset and no record
                // change.
                Button btn = clickedItem as Button;
                if (btn != null)
                {
                    // The tree header takes the button's caption through Convert.ToString, so
                    // non-string content is converted. WriteLoadedPicks passes null content when
                    // an input has no stored configuration.
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = Convert.ToString(btn.Content);
                    // Enables the tab bar that CloseInput disables, so clicking any input makes
                    // the tabs usable again.
                    ViewModelLocator.Instance.ModulesTabViewModelInstance.TabBarEnabled = true;
                    // These log lines bracket the save so that its duration and any failure inside
                    // it can be placed in the log.
                    Logger.WriteLine("Save Data Start : ");
                    // Runs before any handler below reassigns Session.ArrayPosition or writes into
                    // Session.AllData. The save therefore sees the position of the input that was
                    // open until now, which is the same call CloseInput uses to store the open
                    // input.
                    ViewModelLocator.Instance.MainViewModelInstance.SaveData(true);
                    Logger.WriteLine("Save Data End : ");
                    // Resets the tabs (and makes the siren timer list) for the new button; the
                    // handlers below then show only the options of its kind.
                    ViewModelLocator.Instance.ModulesTabViewModelInstance.ResetTabContentUI();
                    // The Button Control panel and its timer radios show as at start; the handler
                    // then hides what its input lacks, so an earlier click (a load clicks every
                    // input) hides nothing.
                    var mainVM = ViewModelLocator.Instance.MainViewModelInstance;
                    // The chained assignment sets all three to Visible. Example: after Button 1, a
                    // click on Button 6 first makes the two timer radios Visible here, then
                    // Button6Click collapses them. A later click on Button 1 brings them back
                    // through this line alone.
                    mainVM.ButtonControlVisibility = mainVM.RBTimerVisibility = mainVM.RBSecurityTimerVisibility = Visibility.Visible;
                    // Unboxes Tag as an int, so Tag must hold a boxed Int32. A string "5", a long
                    // or a null Tag throws here, after the save and the tab reset have already
                    // run, and the catch below logs it. Ints with no case, such as 0 or 31, run no
                    // handler, and the tree is still opened for that tag.
                    switch ((int)btn.Tag)
                    {
                        // Tag-to-handler map: 1 to 3 are the slide switches, 4 to 16 are Buttons 1
                        // to 13 (tag equals number plus 3), 17 is Signal Master, 18 is Warn, 19
                        // and 20 are Buttons 14 and 15, 21 to 24 are the amp inputs, 25 is horn
                        // ring, 26 is park detect, and 27 to 30 are the control-head inputs.
                        // Example: tag 11 runs Button8Click.
                        case 17: //SignalMaster
                            SignalMasterClick();
                            break;
                        case 18://Warn
                            WarnClick();
                            break;
                        // For tags 1 to 26 the handler uses Session.ArrayPosition equal to the
                        // tag, so the record in Session.AllData has the tag's own index.
                        case 4://1
                            Button1Click();
                            break;
                        case 5://2
                            Button2Click();
                            break;
                        case 6://3
                            Button3Click();
                            break;
                        case 7://4
                            Button4Click();
                            break;
                        case 8://5
                            Button5Click();
                            break;
                        case 9://6
                            Button6Click();
                            break;
                        case 10://7
                            Button7Click();
                            break;
                        case 11:
                            Button8Click();//8
                            break;
                        case 12://9
                            Button9Click();
                            break;
                        case 13://10
                            Button10Click();
                            break;
                        case 14://11
                            Button11Click();
                            break;
                        case 15://12
                            Button12Click();
                            break;
                        case 16://13
                            Button13Click();
                            break;
                        case 19://14
                            Button14Click();
                            break;
                        case 20://15
                            Button15Click();
                            break;
                        case 1:
                            SlideSwitch1Click();
                            break;
                        case 2:
                            SlideSwitch2Click();
                            break;
                        case 3:
                            SlideSwitch3Click();
                            break;
                        // Control-head inputs are the only kind whose record index differs from
                        // the tag. Tags 27, 28, 29 and 30 select records 29, 28, 30 and 31.
                        // OpenSlider below still receives the tag.
                        case 27:
                            CtrlHeadInput1Click();
                            break;
                        case 28:
                            CtrlHeadInput2Click();
                            break;
                        case 29:
                            CtrlHeadInput3Click();
                            break;
                        case 30:
                            CtrlHeadInput4Click();
                            break;
                        // Amp input handlers select records 21 to 24, matching their tags.
                        case 21:
                            AmpIn1IgnTimerClick();
                            break;
                        case 22:
                            AmpIn2IgnTimerClick();
                            break;
                        case 23:
                            AmpIn3IgnTimerClick();
                            break;
                        case 24:
                            AmpIn4IgnTimerClick();
                            break;
                        // Horn ring (tag 25) and park detect (tag 26) select records 25 and 26.
                        case 25:
                            HornRingClick();
                            break;
                        case 26:
                            ParkDetectClick();
                            break;
                    }

                    // Marks the start of the tree load, so the log shows how long OpenSlider takes
                    // for this tag.
                    Logger.WriteLine("Load Tree Start : ");
                    // The button's functions are kept in its own configuration (Id = Tag) under the
                    // ON state, the state the function slots of a head without steps are keyed by.
                    Session.ButtonStatus = Business.Enums.PA640ButtonStatus.ON;
                    // Receives the tag twice plus the caption, and runs whether or not a case
                    // matched. Each handler catches its own exceptions, so a failing handler still
                    // reaches this call with whatever position and record writes it completed.
                    ViewModelLocator.Instance.MainViewModelInstance.OpenSlider((int)btn.Tag, Convert.ToString(btn.Content), (int)btn.Tag);
                    Logger.WriteLine("Load Tree End: ");

                }
            }
            catch (Exception ex)
            {
                // Logged and not rethrown. The command returns normally, and in WriteLoadedPicks
                // the loop simply goes on to the next tag.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Writes the record of every input (tags 1 to 30) into Session.AllData as a click on its
        /// button writes it, with the picks a loaded input keeps, so a later click with no pick
        /// changes no byte; with read (after a download) each input then keeps what its record
        /// holds (MainViewModel.ReadPicks). Then no button is open.
        /// </summary>
        public void WriteLoadedPicks(bool read = false)
        {
            // Kept because every simulated click below overwrites TreeHeader with that input's
            // name. It is put back once the loop and CloseInput are done.
            string header = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader;
            // Covers tags 1 to 30 inclusive. Each of these tags has a case in
            // ConfigurationBtnClick, so every input's handler runs once, in tag order.
            for (int tag = 1; tag <= 30; tag++)
            {
                // Looks up the stored configuration whose Id equals the tag. When none matches,
                // the result is null and the button gets null content.
                ButtonConfigViewModel config = Session.ButtonConfiguration.Find(x => x.Id == tag);
                // Builds a throwaway WPF Button only to carry Tag and Content through the same
                // path a real click takes: save of the previous input, tab reset, handler, then
                // tree load. Tag is a boxed int, so the unboxing cast succeeds. Building a WPF
                // control needs an STA thread, so this method must run on the UI thread.
                ConfigurationBtnClick(new Button { Tag = tag, Content = config == null ? null : config.PropertiesConfiguration.ButtonName });
                // With read set, picks are read while this input is still open. The next
                // iteration's SaveData, or CloseInput after the last tag, then stores them.
                if (read)
                {
                    // Called once per tag, right after that tag's click has opened its record and
                    // tree.
                    ViewModelLocator.Instance.MainViewModelInstance.ReadPicks();
                }
            }
            // Stores the last input opened, tag 30, which is control-head input 4 at record 31,
            // and leaves no input selected.
            CloseInput();
            // Restored after CloseInput, so the header the user saw before the loop survives all
            // thirty simulated clicks.
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = header;
        }

        /// <summary>
        /// Leaves no input open: the open one is stored and the tabs and mode radios wait for a click
        /// on an input, which selects its record again.
        /// </summary>
        public void CloseInput()
        {
            // Reads the main view model once for the four steps below.
            var mainVM = ViewModelLocator.Instance.MainViewModelInstance;
            // Must come before the next line, which replaces the configuration being edited with a
            // blank one. It stores the input that is still open.
            mainVM.SaveData(true);
            // A fresh, blank ButtonConfigViewModel means no input's record is bound. A later
            // ConfigurationBtnClick selects one again.
            mainVM.ButtonConfig = new ButtonConfigViewModel();
            // Disabled until the next ConfigurationBtnClick enables it.
            ViewModelLocator.Instance.ModulesTabViewModelInstance.TabBarEnabled = false;
            // Hidden keeps the panel's layout space. The next ConfigurationBtnClick sets it back
            // to Visible before calling any handler.
            mainVM.ButtonControlVisibility = Visibility.Hidden;
        }

        /// <summary>
        ///This method handles Slide Switch 1 button click event
        /// </summary>
        private void SlideSwitch1Click()
        {
            // Each handler has its own catch, so an error here, such as Session.AllData too short
            // for the index, is logged without skipping the caller's tree load.
            try
            {
                // Set first because every Session.AllData index in this handler reads it. Writing
                // a record field before this line would change the record of the previously
                // clicked input. Across all handlers the indices run from 1 to 31, so
                // Session.AllData needs at least 32 entries.
                Session.ArrayPosition = 1;
                // Every handler except Signal Master, Warn and horn ring... see below.
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                // Slide switches 1 and 2 use a data offset of 10, and slide switch 3 uses 0.
                Session.DataOffPosition = 10;
                // Every handler in this class writes 113 into the record's MIDhd.
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                // CTRLBtn 1 is written by the slide switches, the control-head inputs and horn
                // ring. Signal Master and Warn write 32, and the other handlers leave it
                // unchanged.
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                // Overrides the Visible that ConfigurationBtnClick set, so slide switches show no
                // Button Control panel, while the activate buttons on the next line are shown.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                // Slide switches 1 and 2 use ten functions, and slide switch 3 uses twenty.
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                // Only the three slide switch handlers pass "Slide". Every other handler that
                // calls Pattern_Inter passes "Button".
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Slide");
                // PIDBtnNum is set equal to the record index in every handler that writes it, here
                // 1.
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 1;
                // Hides the siren function group and shows the siren control group for this input.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged and swallowed. ConfigurationBtnClick then goes on to OpenSlider for tag
                // 1.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Slide Switch 2 button click event
        /// </summary>
        private void SlideSwitch2Click()
        {
            try
            {
                // Same settings as slide switch 1, written to record 2 with PIDBtnNum 2. Only the
                // statement order differs.
                Session.ArrayPosition = 2;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Slide");
                // Written last here. Session.ArrayPosition is already 2, so the right record still
                // receives it.
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 2;
            }
            catch (Exception ex)
            {
                // Swallowed, like the other handlers. The caller carries on to the tree load.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Slide Switch 3 button click event
        /// </summary>
        private void SlideSwitch3Click()
        {
            try
            {
                // Record 3. This handler is the only one in the class with data offset 0 and
                // twenty functions.
                Session.ArrayPosition = 3;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                // Zero here, where every other handler uses 10.
                Session.DataOffPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                // Twenty functions, double the ten used by the other slide switches and buttons.
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 20;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Slide");
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 3;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button1 button click event
        /// </summary>
        private void Button1Click()
        {
            try
            {
                // Record 4, which is tag 4. Buttons 1 to 5, 14 and 15 form one group: Button
                // Control shown, activate buttons hidden, siren relay refreshed, and the siren
                // options listed below shown or hidden.
                Session.ArrayPosition = 4;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                // Repeats the value ConfigurationBtnClick already set. It matters only if this
                // handler is called from elsewhere.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 4;
                // Button 1 is the only member of its group that also collapses the siren function
                // group.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                // Hidden, which keeps the space. Buttons 10 and 12 use Collapsed for the same
                // property.
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                // Only Buttons 1 and 6 show the standby option.
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                // Button 1 shows the exclusive radio, as Buttons 6 to 13 do. Buttons 2 to 5, 14
                // and 15 leave it as it was.
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                // RelaySiren is called for Buttons 1 to 5, 14 and 15 and for the four control-head
                // inputs, and never for Buttons 6 to 13.
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                // Every button handler collapses manual sweep and shows the power-up option.
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                // CBTimerVisibility is not reset by ConfigurationBtnClick, so each button handler
                // sets it explicitly. It is Visible for this group and Collapsed for Buttons 6 to
                // 13.
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged. The caller still opens the tree for tag 4.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button2 button click event
        /// </summary>
        private void Button2Click()
        {
            try
            {
                // Record 5. Buttons 2 to 5 differ from each other only in record number (5 to 8).
                // Unlike Button 1, they leave SSCStandbyVisible, RBExclusiveVisibility and
                // GrpSirenFuncVisible as they were.
                Session.ArrayPosition = 5;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 5;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                // Called after Pattern_Inter and before the sweep and power-up flags are set.
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Button3 button click event
        /// </summary>
        private void Button3Click()
        {
            try
            {
                // Record 6. Same settings as Button 2.
                Session.ArrayPosition = 6;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 6;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged. ConfigurationBtnClick continues.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button4 button click event
        /// </summary>
        private void Button4Click()
        {
            try
            {
                // Record 7. Same settings as Button 2, with FunctPosition assigned before
                // FunctionQty.
                Session.ArrayPosition = 7;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 7;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button5 button click event
        /// </summary>
        private void Button5Click()
        {
            try
            {
                // Record 8, the last of Buttons 2 to 5.
                Session.ArrayPosition = 8;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 8;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged. The tree still opens for tag 8.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button6 button click event
        /// </summary>
        private void Button6Click()
        {
            try
            {
                // Record 9. Buttons 6 to 13 form a second group: the exclusive radio is shown, the
                // timer radios and timer checkbox are collapsed, and RelaySiren is not called.
                Session.ArrayPosition = 9;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 9;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                // Collapses the two radios that ConfigurationBtnClick made Visible a moment
                // earlier, so they stay hidden only while this input is open.
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                // Collapsed for Buttons 6 to 13, Visible for Buttons 1 to 5, 14 and 15.
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                // Button 6 shares the standby option with Button 1.
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and swallowed.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Button7 button click event
        /// </summary>
        private void Button7Click()
        {
            try
            {
                // Record 10. Buttons 7 and 8 also show the siren control group and collapse the
                // dependency option.
                Session.ArrayPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SCDepEnabledVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                // Set late in the method. Session.ArrayPosition is already 10, so it lands in
                // record 10.
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 10;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged. The caller continues to OpenSlider for tag 10.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button8 button click event
        /// </summary>
        private void Button8Click()
        {
            try
            {
                // Record 11. Same options as Button 7.
                Session.ArrayPosition = 11;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 11;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                // Button 7, Button 8, horn ring and park detect collapse this option.
                ViewModelLocator.Instance.SirenViewModelInstance.SCDepEnabledVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button9 button click event
        /// </summary>
        private void Button9Click()
        {
            try
            {
                // Record 12. Buttons 9, 11 and 13 share these exact settings.
                Session.ArrayPosition = 12;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 12;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and swallowed.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button10 button click event
        /// </summary>
        private void Button10Click()
        {
            try
            {
                // Record 13. Same as Button 9 except for the activate buttons below.
                Session.ArrayPosition = 13;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 13;
                // Collapsed rather than Hidden, so the activate buttons give up their layout space
                // for Button 10, as for Button 12.
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Button11 button click event
        /// </summary>
        private void Button11Click()
        {
            try
            {
                // Record 14. Same as Button 9.
                Session.ArrayPosition = 14;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 14;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged. The caller continues.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button12 button click event
        /// </summary>
        private void Button12Click()
        {
            try
            {
                // Record 15. Same as Button 10, including the Collapsed activate buttons.
                Session.ArrayPosition = 15;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 15;
                // Collapsed here, as for Button 10. The other buttons use Hidden.
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and swallowed.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button13 button click event
        /// </summary>
        private void Button13Click()
        {
            try
            {
                // Record 16, the last of Buttons 6 to 13, with tag 16.
                Session.ArrayPosition = 16;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 16;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged. The tree still opens for tag 16.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Button14 button click event
        /// </summary>
        private void Button14Click()
        {
            try
            {
                // Record 19, reached by tag 19. Same settings as Buttons 2 to 5.
                Session.ArrayPosition = 19;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 19;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Button15 button click event
        /// </summary>
        private void Button15Click()
        {
            try
            {
                // Record 20, reached by tag 20. Same settings as Button 14.
                Session.ArrayPosition = 20;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 20;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged. ConfigurationBtnClick continues.
                Logger.Log(ex);
            }
        }
        #endregion

        #region UI Master Data Handler
        /// <summary>
        /// This method handles the SignalMaster button click event and disables the unrelated configuration controls.
        /// </summary>
        private void SignalMasterClick()
        {
            try
            {
                // Disables the lightbar option and pattern controls for this input.
                ViewModelLocator.Instance.LightbarViewModelInstance.LBLBOptionEnabled = false;
                ViewModelLocator.Instance.LightbarViewModelInstance.CMLBPatternEnabled = false;

                // Disables the siren function group. Signal Master, Warn and horn ring, through
                // its other settings, keep siren options out of these inputs.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncEnabled = false;

                // Within this class the relay, external relay and ILS groups are only ever set to
                // false, by Signal Master, Warn, horn ring and park detect.
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpOffStateEnabled = false;

                // Record 17. Signal Master and Warn set no FunctPosition and do not call
                // Pattern_Inter, so both keep whatever earlier code left.
                Session.ArrayPosition = 17;
                Session.DataOffPosition = 10;

                // Four functions, as for Warn, against ten or twenty for the other inputs.
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 4;
                // Step offsets 0, 4, 8 and 16 go to the four LCRO step positions. Warn fills
                // SigStepPosition with 0, 4, 8 and 12 instead.
                ViewModelLocator.Instance.MainViewModelInstance.LCROStepPosition1 = 0;
                ViewModelLocator.Instance.MainViewModelInstance.LCROStepPosition2 = 4;
                ViewModelLocator.Instance.MainViewModelInstance.LCROStepPosition3 = 8;
                ViewModelLocator.Instance.MainViewModelInstance.LCROStepPosition4 = 16;

                Session.AllData[Session.ArrayPosition].PIDBtnNum = 17;
                // CTRLBtn 32 is written only by Signal Master and Warn.
                Session.AllData[Session.ArrayPosition].CTRLBtn = 32;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                // Hides both the Button Control panel and the activate buttons for this input.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                // The SSP2000 relay groups are disabled alongside the SSP3000 ones above.
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.AlternateFlashEnabled = false;
                // Disables all five ILS front and rear controls. Park detect disables only the
                // front group.
                ViewModelLocator.Instance.ILSSystemViewModelInstance.Grp_SFI_FrontEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontSIFZEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRI_RearLowerILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRU_RearUpperILSEnabled = false;

            }
            catch (Exception ex)
            {
                // Logged. The tree still opens for tag 17.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles the Warn button click event and disables the unrelated configuration controls.
        /// </summary>
        private void WarnClick()
        {
            try
            {
                // Record 18.
                Session.ArrayPosition = 18;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 4;
                // Clears all four step flags. Signal Master leaves them unchanged.
                ViewModelLocator.Instance.MainViewModelInstance.SigStepFlag1 = 0;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepFlag2 = 0;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepFlag3 = 0;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepFlag4 = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 18;
                // CTRLBtn 32, as for Signal Master.
                Session.AllData[Session.ArrayPosition].CTRLBtn = 32;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                // From here to the ILS block, the same disables as in SignalMasterClick, in a
                // different order.
                ViewModelLocator.Instance.LightbarViewModelInstance.LBLBOptionEnabled = false;
                ViewModelLocator.Instance.LightbarViewModelInstance.CMLBPatternEnabled = false;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.AlternateFlashEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.Grp_SFI_FrontEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontSIFZEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRI_RearLowerILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRU_RearUpperILSEnabled = false;

                // Offsets 0, 4, 8 and 12: four steps of four functions each, matching FunctionQty
                // 4 above.
                ViewModelLocator.Instance.MainViewModelInstance.SigStepPosition1 = 0;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepPosition2 = 4;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepPosition3 = 8;
                ViewModelLocator.Instance.MainViewModelInstance.SigStepPosition4 = 12;
            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }

        /// <summary>
        ///This method handles Control Head Input 1 button click event
        /// </summary>
        private void CtrlHeadInput1Click()
        {
            try
            {
                // Record 29 for tag 27. Control-head inputs 1 and 2 take records 29 and 28, so
                // record order does not follow input order.
                Session.ArrayPosition = 29;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                // The four control-head handlers are the only ones in this class that show the
                // slide switch activation.
                ViewModelLocator.Instance.MainViewModelInstance.ActivateSlideSwitchVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                // Passes "Button", although this input also shows the slide switch activation.
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 29;
                // CTRLBtn 1, as for the slide switches and horn ring.
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // Logged. The caller opens the tree for tag 27, not for record 29.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// This method handles Control Head Input 2 button click event
        /// </summary>
        private void CtrlHeadInput2Click()
        {
            try
            {
                // Record 28 for tag 28, the one control-head input whose record and tag agree.
                Session.ArrayPosition = 28;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateSlideSwitchVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 28;
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // Logged and swallowed.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Control Head Input 3 button click event
        /// </summary>
        private void CtrlHeadInput3Click()
        {
            try
            {
                // Record 30 for tag 29.
                Session.ArrayPosition = 30;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateSlideSwitchVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 30;
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Control Head Input 4 button click event
        /// </summary>
        private void CtrlHeadInput4Click()
        {
            try
            {
                // Record 31 for tag 30. This is the highest index any handler writes, and the last
                // record WriteLoadedPicks touches.
                Session.ArrayPosition = 31;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateSlideSwitchVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 31;
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;

            }
            catch (Exception ex)
            {
                // Logged. The caller continues.
                Logger.Log(ex);
            }
        }
        /// <summary>
        ///This method handles Amp1 Ignition Timer button click event
        /// </summary>
        private void AmpIn1IgnTimerClick()
        {
            try
            {
                // Amp inputs show the input control group with its light cutoff and alarm options,
                // and collapse the siren function group.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICLBWhiteLCVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICTextLightCutOffVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                // Record 21.
                Session.ArrayPosition = 21;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                // Hidden for all four amp inputs.
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 21;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                // Enables the Button Control group. ConfigurationBtnClick left it Visible, and no
                // amp handler hides it.
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                // Only the amp inputs show the ignition timer radio and label.
                ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.LblIgnitionTimerVisibility = Visibility.Visible;
                // Shown, as for Buttons 1 to 5, 14 and 15.
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged. The tree still opens for tag 21.
                Logger.Log(ex);
            }
        }
        /// <summary>
        ///This method handles Amp2 Ignition Timer button click event
        /// </summary>
        private void AmpIn2IgnTimerClick()
        {
            try
            {
                // Record 22. Same settings as amp input 1, with Pattern_Inter called before the
                // record is selected.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICLBWhiteLCVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICTextLightCutOffVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.ArrayPosition = 22;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 22;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.LblIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                // Logged and not rethrown.
                Logger.Log(ex);
            }
        }
        /// <summary>
        ///This method handles Amp3 Ignition Timer button click event
        /// </summary>
        private void AmpIn3IgnTimerClick()
        {
            try
            {
                // Record 23. Same settings as amp input 2.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICLBWhiteLCVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICTextLightCutOffVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.ArrayPosition = 23;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 23;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.LblIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged and swallowed.
                Logger.Log(ex);
            }
        }
        /// <summary>
        ///This method handles Amp4 Ignition Timer button click event
        /// </summary>
        private void AmpIn4IgnTimerClick()
        {
            try
            {
                // Record 24. Same settings as amp input 2.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICLBWhiteLCVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICTextLightCutOffVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter("Button");
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                Session.ArrayPosition = 24;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 24;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.LblIgnitionTimerVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Logged. The caller continues.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// This method handles Horn or Ring button click event
        /// </summary>
        private void HornRingClick()
        {
            try
            {
                // Disables the lightbar, relay and ILS controls, like Signal Master and Warn.
                ViewModelLocator.Instance.LightbarViewModelInstance.LBLBOptionEnabled = false;
                ViewModelLocator.Instance.LightbarViewModelInstance.CMLBPatternEnabled = false;
                ViewModelLocator.Instance.LightbarViewModelInstance.CMLBPatternEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.AlternateFlashEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.Grp_SFI_FrontEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SFI_FrontSIFZEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRI_RearLowerILSEnabled = false;
                ViewModelLocator.Instance.ILSSystemViewModelInstance.SRU_RearUpperILSEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                // Record 25.
                Session.ArrayPosition = 25;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 25;
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                // A siren-type input, as the control-head inputs: PA640DataTree.LoadTree reads the
                // horn ring's Unitrol options and times from a record 25 of CTRLBtn 1.
                Session.AllData[Session.ArrayPosition].CTRLBtn = 1;
                // Shows the horn control group and its power-up option, and collapses ring
                // transfer and the dependency option.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpHornControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SCHROnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SCHornRingTransferVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SCDepEnabledVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible = Visibility.Visible;
                // Exact, case-sensitive string comparison. Any other ControlHeadType value,
                // including null, takes the else branch and collapses all five horn options.
                if (ViewModelLocator.Instance.MainViewModelInstance.ControlHeadType == "SSP3000" || ViewModelLocator.Instance.MainViewModelInstance.ControlHeadType == "SSP2000")
                {
                    // The timer checkbox depends on the checkboxes' state at click time. Example:
                    // SSP2000 with neither Intersection nor Sweep checked shows Tap II, sweep,
                    // intersection and hands-free, but not the timer checkbox.
                    if (ViewModelLocator.Instance.SirenViewModelInstance.HCUIntersectionChecked || ViewModelLocator.Instance.SirenViewModelInstance.HCUSweepChecked)
                    {
                        ViewModelLocator.Instance.SirenViewModelInstance.HCTapIIHornRingVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCUSweepVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCUIntersectionVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCHandsFreeVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerVisible = Visibility.Visible;
                    }
                    else
                    {
                        // Same four options as above. Only the timer checkbox differs, collapsed
                        // because neither box is checked.
                        ViewModelLocator.Instance.SirenViewModelInstance.HCTapIIHornRingVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCUSweepVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCUIntersectionVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCHandsFreeVisible = Visibility.Visible;
                        ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerVisible = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Any other control-head type gets none of the five horn options.
                    ViewModelLocator.Instance.SirenViewModelInstance.HCTapIIHornRingVisible = Visibility.Collapsed;
                    ViewModelLocator.Instance.SirenViewModelInstance.HCUSweepVisible = Visibility.Collapsed;
                    ViewModelLocator.Instance.SirenViewModelInstance.HCUIntersectionVisible = Visibility.Collapsed;
                    ViewModelLocator.Instance.SirenViewModelInstance.HCHandsFreeVisible = Visibility.Collapsed;
                    ViewModelLocator.Instance.SirenViewModelInstance.HCCBTimerVisible = Visibility.Collapsed;
                }

            }
            catch (Exception ex)
            {
                // Logged. ConfigurationBtnClick still opens the tree for tag 25.
                Logger.Log(ex);
            }
        }
        /// <summary>
        ///This method handles Park or Detect button click event
        /// </summary>
        private void ParkDetectClick()
        {
            try
            {
                // Shows the input control group with light cutoff but no alarm, and collapses the
                // horn control group.
                ViewModelLocator.Instance.SirenViewModelInstance.SCHornRingTransferVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.ICLBWhiteLCVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.ICTextLightCutOffVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SCHROnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpHornControlVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.SirenViewModelInstance.SCDepEnabledVisible = Visibility.Collapsed;
                // Disables the SSP3000 relay groups, as Signal Master, Warn and horn ring do.
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.LightbarViewModelInstance.CMLBPatternEnabled = false;
                ViewModelLocator.Instance.LightbarViewModelInstance.LBLBOptionEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpActiveHighLowEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpPhaseABEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpOffStateEnabled = false;
                ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.GrpRelayEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.GrpRelayFunctionEnabled = false;
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.AlternateFlashEnabled = false;
                // Of the ILS controls, only the front group is disabled here. The four other ILS
                // flags keep their previous state.
                ViewModelLocator.Instance.ILSSystemViewModelInstance.Grp_SFI_FrontEnabled = false;
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = 10;
                // Record 26. No CTRLBtn is written, so the record keeps whatever CTRLBtn value it
                // already holds.
                Session.ArrayPosition = 26;
                Session.DataOffPosition = 10;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 26;
                // MIDhd 113, as in every handler.
                Session.AllData[Session.ArrayPosition].MIDhd = 113;
                ViewModelLocator.Instance.SirenViewModelInstance.ICAlarmVisible = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // Logged and not rethrown. The tree still opens for tag 26.
                Logger.Log(ex);
            }

        }
        #endregion
    }
}
