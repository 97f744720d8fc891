/*
 * Chooses and holds the view shown inside a content popup for a siren function. OpenConentPopup,
 * when popupType is 1, stores the id, takes the title from the enum member's display name and
 * swaps in the matching view through LoadPopupContent. It then asks the shared settings manager to
 * open the popup.
 */
using GalaSoft.MvvmLight;
using RENRELIO.Views.Popups;
using System.ComponentModel.DataAnnotations;
using RENRELIO.Business;
using static RENRELIO.Business.Enums;
using System.Windows;

namespace RENRELIO.ViewModel.PopupViewModel
{
    public class ContentPopupViewModel : PopupBaseViewModel
    {
        public ContentPopupViewModel() : base()
        {
        }

        private UIElement _popupContent;
        public UIElement PopupContent
        {
            get { return _popupContent; }
            set
            {
                _popupContent = value;
                // Change notification lets bound views show the new content at once.
                RaisePropertyChanged(() => PopupContent);
            }
        }

        public void OpenConentPopup(int id, int popupType)
        {
            if (popupType == 1)
            {
                PopupId = id;
                // The id is cast straight to MainSiren, so the title comes from the Display
                // attribute's Name on that enum member.
                PopupTitle = ((MainSiren)id).GetAttributeOfType<DisplayAttribute>().Name;

                switch (id)
                {
                    case (int)MainSiren.Tone:
                        LoadPopupContent(new TonePopup());
                        break;
                    case (int)MainSiren.Polarity:
                        LoadPopupContent(new PolarityPopup());
                        break;
                    case (int)MainSiren.HornRing:
                        LoadPopupContent(new HornRingPopup());
                        break;
                    case (int)MainSiren.AD:
                    // These four sources share one popup view.
                    case (int)MainSiren.Radio:
                    case (int)MainSiren.RemoteAudio:
                    case (int)MainSiren.PA:
                        LoadPopupContent(new AD_Radio_RemoteAudio_PAPopup());
                        break;
                    // Ids with no case here keep the earlier content.
                    case (int)MainSiren.Misc_Functions:
                        LoadPopupContent(new MiscellaneousFunctionsPopup());
                        break;
                }
            }

            // This runs for any popupType, so other types open with the earlier content and title.
            RENRELIO.Common.LocalSettingManager.Instance.OpenPopup();
        }

        public void  LoadPopupContent(UIElement  UIElement)
        {
            PopupContent = UIElement;
        }
    }
}
