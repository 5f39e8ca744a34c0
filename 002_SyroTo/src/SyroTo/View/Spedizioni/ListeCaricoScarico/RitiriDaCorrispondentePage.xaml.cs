/*
 * Code-behind for the pickup list page: the injected view model becomes the binding context, and
 * the page code handles only layout and panel animation. While the page is on screen it turns on
 * ShortcutDetector.SoloShortcutAttivi, and it turns it off again on leaving. The filter panel
 * slides in or out with its toggle icon, and the search panel fades in or out.
 */
using CommunityToolkit.Maui.Core.Extensions;
using static SyroTo.Classi.Globale;
using  SyroTo.Classi.CustomControls;
using SyroTo.ViewModel;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;
using CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico
{
    public partial class RitiriDaCorrispondentePage : ContentPage
    {
        private readonly RitiriDaCorrispondenteViewModel _vm;
        public RitiriDaCorrispondentePage(RitiriDaCorrispondenteViewModel Vm)
        {
            InitializeComponent();
            // The field and the binding context hold the same instance.
            BindingContext = _vm = Vm;
        }

        #region EVENTI

        // cambia dimensione l'app
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Non-positive heights are skipped because they would give a negative request; a
            // height of 800 gives the list 715.
            if (height > 0)
            {
                LsvPacchi.HeightRequest = height - 85;
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShortcutDetector.SoloShortcutAttivi = true;
        }
        protected override void OnDisappearing()
        {
            // The flag is cleared before the base call, undoing what OnAppearing set.
            ShortcutDetector.SoloShortcutAttivi = false;
            base.OnDisappearing();
        }

        private void ImbApriFiltri_OnClicked(object? sender, EventArgs e)
        {
            if (DatiFiltro.IsVisible)
            {
                // The two dispatches queue separately, so the panel and icon animations run side
                // by side.
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await DatiFiltro.TranslateToAsync(26, 0);
                    // The panel is hidden only after it has slid 26 units right, so the slide
                    // stays visible.
                    DatiFiltro.IsVisible = false;
                });
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await ImbApriFiltri.TranslateToAsync(26, 0, 125, Easing.Linear);
                    // The icon snaps back to its place once it has slid, and then shows the open
                    // image.
                    ImbApriFiltri.TranslationX = 0;
                    ImbApriFiltri.Source = "f_open.png";
                });
            }
            else
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // The translation goes back to 0 before the panel is shown, so the next close
                    // starts again from its origin.
                    await DatiFiltro.TranslateToAsync(0, 0);
                    DatiFiltro.IsVisible = true;
                });
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // The icon starts 19 units right and slides in to its place.
                    ImbApriFiltri.TranslationX = 19;
                    await ImbApriFiltri.TranslateToAsync(0, 0, 125, Easing.Linear);
                    ImbApriFiltri.Source = "f_chiudi.png";
                });
            }

        }

        private void Filtri_OnApertura(object? sender, SelectionChangedEventArgs e)
        {
            if (DatiRicerca.IsVisible)
            {
                // The handlers pass null for both arguments, which Filtri_OnChiusura never reads.
                Filtri_OnChiusura(null, null);
            }
        }
        private void ImgFiltro_OnTapped(object? sender, TappedEventArgs e)
        {
            if (!DatiRicerca.IsVisible)
            {
                Filtri_OnChiusura(null, null);
            }
        }
        /// <summary>
        /// This is a toggle, not only a close: a hidden search panel is shown and a visible one is
        /// hidden.
        /// </summary>
        private void Filtri_OnChiusura(object? sender, EventArgs? e)
        {
            if (DatiRicerca.IsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await DatiRicerca.FadeToAsync(0, 125, Easing.Linear);
                    // IsVisible is cleared after the fade ends, so the fade-out can be seen.
                    DatiRicerca.IsVisible = false;
                });
                return;
            }
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                // The panel is made visible before fading to opacity 1; otherwise the fade-in
                // would run unseen.
                DatiRicerca.IsVisible = true;
                await DatiRicerca.FadeToAsync(1, 125, Easing.Linear);
            });
        }
        #endregion
    }
}
