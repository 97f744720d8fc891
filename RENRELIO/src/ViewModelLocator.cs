/*
 * Sets up MVVM Light's SimpleIoc as the common service locator, registers the application's view
 * models with it, and exposes each through a property, which other code reaches as
 * ViewModelLocator.Instance.MainViewModelInstance and the like. Registration happens in the
 * constructor, which the static Instance field runs the first time the class is touched, so the
 * getters can resolve only after that. Most getters resolve through ServiceLocator.Current and so
 * return one shared instance per type, created on first request; the tones, horn-ring, polarity,
 * AD_Radio_RA_PA and miscellaneous popup getters instead construct a new object on each read.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace RENRELIO
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Initialized with the type, so reading Instance runs the constructor's registration
        /// before any getter on it is used; other view models reach the shared instances through
        /// this field.
        /// </summary>
        public static ViewModelLocator Instance = new ViewModelLocator();

        public MainViewModel MainViewModelInstance
        {
            // SimpleIoc creates MainViewModel on the first request and hands back that same object
            // afterwards, so state set through it, such as ButtonConfig, is seen by every caller.
            get { return ServiceLocator.Current.GetInstance<MainViewModel>(); }
        }

        /// <summary>
        /// Resolves the shared SirenFunctionViewModel from the ViewModel namespace.
        /// </summary>
        public RENRELIO.ViewModel.SirenFunctionViewModel PA640SirenViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.SirenFunctionViewModel>(); }
        }

        public SirenViewModel SirenViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<SirenViewModel>(); }
        }

        public PropertiesConfigurationViewModel PropertiesConfigurationViewModelInstance
        {
            // Shared instance; VehicleViewModel writes its settings through MainViewModel's
            // ButtonConfig.PropertiesConfiguration rather than through this getter.
            get { return ServiceLocator.Current.GetInstance<PropertiesConfigurationViewModel>(); }
        }

        public LightbarViewModel LightbarViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<LightbarViewModel>(); }
        }
        public RENRELIO.ViewModel.TabsViewModel.NewLightbarViewModel NewLightbarViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.TabsViewModel.NewLightbarViewModel>(); }
        }

        public SignalMasterViewModel SignalMasterViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<SignalMasterViewModel>(); }
        }

        public RelaySSP3000ViewModel RelaySSP3000ViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RelaySSP3000ViewModel>(); }
        }

        public RelaySSP2000ViewModel RelaySSP2000ViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RelaySSP2000ViewModel>(); }
        }
        public RelayPA640ViewModel RelayPA640ViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RelayPA640ViewModel>(); }
        }

        public ExternalRelayViewModel ExternalRelayViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<ExternalRelayViewModel>(); }
        }

        public ILSSystemViewModel ILSSystemViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<ILSSystemViewModel>(); }
        }

        public CNSignalMasterViewModel CNSignalMasterViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<CNSignalMasterViewModel>(); }
        }

        public PA640ViewModel PA640ViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<PA640ViewModel>(); }
        }

        public VehicleViewModel VehicleViewModelInstance
        {
            // The first read constructs VehicleViewModel, whose constructor loads vehicles and
            // events through the vehicle task, so that work happens on first access and not at
            // registration.
            get { return ServiceLocator.Current.GetInstance<VehicleViewModel>(); }
        }

        public SSP3000ViewModel SSP3000ViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<SSP3000ViewModel>(); }
        }

        /// <summary>
        /// A fresh popup view model on each read: state kept on one returned object is not visible
        /// through the next read, and the container registration of this type is not used here.
        /// </summary>
        public RENRELIO.ViewModel.PopupViewModel.TonesPopupViewModel TonesPopupViewModelInstance
        {
            get { return new RENRELIO.ViewModel.PopupViewModel.TonesPopupViewModel(); }
        }

        public RENRELIO.ViewModel.PopupViewModel.HornRingPopupViewModel HornRingPopupViewModelInstance
        {
            // Built fresh on each read, like the tones popup.
            get { return new RENRELIO.ViewModel.PopupViewModel.HornRingPopupViewModel(); }
        }

        public RENRELIO.ViewModel.PopupViewModel.PolarityPopupViewModel PolarityPopupViewModelInstance
        {
            get { return new RENRELIO.ViewModel.PopupViewModel.PolarityPopupViewModel(); }
        }

        public RENRELIO.ViewModel.PopupViewModel.AD_Radio_RA_PAPopupViewModel AD_Radio_RA_PAPopupViewModelInstance
        {
            get { return new RENRELIO.ViewModel.PopupViewModel.AD_Radio_RA_PAPopupViewModel(); }
        }

        public GlobalSettingsViewModel GlobalSettingsViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<GlobalSettingsViewModel>(); }
        }

        public RENRELIO.ViewModel.ApplicationSettingsViewModel ApplicationSettingsViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.ApplicationSettingsViewModel>(); }
        }

        public TopMenuViewModel TopMenuViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<TopMenuViewModel>(); }
        }

        public ConfigTreeViewModel ConfigTreeViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<ConfigTreeViewModel>(); }
        }

        public RENRELIO.ViewModel.PopupViewModel.ContentPopupViewModel ContentPopupViewModelInstance
        {
            // Unlike the neighbouring popup getters, this one resolves from the container, so
            // every read returns the same object.
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.PopupViewModel.ContentPopupViewModel>(); }
        }

        public RENRELIO.ViewModel.PopupViewModel.MiscellaneousPopupViewModel MiscellaneousPopupViewModelInstance
        {
            // Also built fresh on each read, so no state carries over between reads.
            get { return new RENRELIO.ViewModel.PopupViewModel.MiscellaneousPopupViewModel(); }
        }

        public ModulesTabViewModel ModulesTabViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<ModulesTabViewModel>(); }
        }

        #region Norvinor Specific View Model

        public RENRELIO.ViewModel.ILSSystemTabViewModel ILSSystemTabViewModelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.ILSSystemTabViewModel>(); }
        }

        public RENRELIO.ViewModel.Norvinor_Front_ILS_SIFZ_Viewmodel Norvinor_Front_ILS_SIFZ_ViewmodelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.Norvinor_Front_ILS_SIFZ_Viewmodel>(); }
        }

        public RENRELIO.ViewModel.Norvinor_Rear_Lower_ILS_Viewmodel Norvinor_Rear_Lower_ILS_ViewmodelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.Norvinor_Rear_Lower_ILS_Viewmodel>(); }
        }

        public RENRELIO.ViewModel.Norvinor_Rear_Upper_ILS_Viewmodel Norvinor_Rear_Upper_ILS_ViewmodelInstance
        {
            get { return ServiceLocator.Current.GetInstance<RENRELIO.ViewModel.Norvinor_Rear_Upper_ILS_Viewmodel>(); }
        }

        #endregion

        public const string FirstPageKey = "FirstPage";
        public const string SecondPageKey = "SecondPage";
        /// <summary>
        /// Each new ViewModelLocator repeats the provider setup and every Register call against the
        /// same SimpleIoc.Default container.
        /// </summary>
        public ViewModelLocator()
        {

            // Must run before any getter: ServiceLocator.Current calls this provider, so every
            // GetInstance goes to SimpleIoc.Default.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);


            // Register<T>() only records the type; SimpleIoc builds each view model when it is
            // first requested, so the order of these lines sets no construction order and no
            // constructor runs here.
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<SirenViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.SirenFunctionViewModel>();
            SimpleIoc.Default.Register<PropertiesConfigurationViewModel>();
            SimpleIoc.Default.Register<SirenViewModel>();
            SimpleIoc.Default.Register<LightbarViewModel>();
            SimpleIoc.Default.Register<SignalMasterViewModel>();
            SimpleIoc.Default.Register<RelaySSP3000ViewModel>();
            SimpleIoc.Default.Register<RelaySSP2000ViewModel>();
            SimpleIoc.Default.Register<RelayPA640ViewModel>();
            SimpleIoc.Default.Register<ExternalRelayViewModel>();
            SimpleIoc.Default.Register<ILSSystemViewModel>();
            SimpleIoc.Default.Register<CNSignalMasterViewModel>();
            SimpleIoc.Default.Register<PA640ViewModel>();
            SimpleIoc.Default.Register<SSP3000ViewModel>();
            SimpleIoc.Default.Register<VehicleViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.TonesPopupViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.PolarityPopupViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.AD_Radio_RA_PAPopupViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.HornRingPopupViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.ContentPopupViewModel>();
            SimpleIoc.Default.Register<GlobalSettingsViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.ApplicationSettingsViewModel>();
            SimpleIoc.Default.Register<TopMenuViewModel>();
            SimpleIoc.Default.Register<ConfigTreeViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.PopupViewModel.MiscellaneousPopupViewModel>();
            SimpleIoc.Default.Register<ModulesTabViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.TabsViewModel.NewLightbarViewModel>();

            #region Norvinor Specific View Model  
            // The ILS tab and the three Norvinor ILS view models are registered like the rest and
            // built lazily when their getters above are first read.
            SimpleIoc.Default.Register<RENRELIO.ViewModel.ILSSystemTabViewModel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.Norvinor_Front_ILS_SIFZ_Viewmodel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.Norvinor_Rear_Lower_ILS_Viewmodel>();
            SimpleIoc.Default.Register<RENRELIO.ViewModel.Norvinor_Rear_Upper_ILS_Viewmodel>();
            #endregion
        }

        public static void Cleanup()
        {
        }
    }
}
