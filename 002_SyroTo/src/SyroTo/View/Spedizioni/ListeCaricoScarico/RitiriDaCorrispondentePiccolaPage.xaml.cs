/*
 * Shows a set of pickups in a carousel whose state and actions live in the view model handed to
 * the constructor. A grid overlay can be shown or hidden with a short fade, by tapping it or its
 * frame, and it closes itself whenever the carousel selection changes. The arrow buttons move
 * through the carousel and wrap around at both ends. While the page is on screen a global flag
 * limits shortcut handling to active shortcuts, and the open button passes the current pickup to
 * the view model's click command.
 */
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico
{
    public partial class RitiriDaCorrispondentePiccolaPage : global::Microsoft.Maui.Controls.ContentPage
    {
        /// <summary>
        /// The view model comes from the caller and becomes the binding context, so the XAML
        /// bindings resolve against it.
        /// </summary>
        public RitiriDaCorrispondentePiccolaPage(SyroTo.ViewModel.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondenteViewModel Vm)
        {
            InitializeComponent();
            this.viewModel = Vm;
            base.BindingContext = viewModel;
        }
        private readonly SyroTo.ViewModel.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondenteViewModel viewModel;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Set here and cleared in OnDisappearing, so the restriction lasts only while this
            // page is visible.
            SyroTo.Classi.Globale.ShortcutDetector.SoloShortcutAttivi = true;
        }

        protected override void OnDisappearing()
        {
            SyroTo.Classi.Globale.ShortcutDetector.SoloShortcutAttivi = false;
            base.OnDisappearing();
        }

        private void Grid_Tapped(object? sender, System.EventArgs e)
        {
            // Usa Dispatcher per garantire l'esecuzione in thread sicuro
            if (this.GridInData.IsVisible == true)
            {
                // Fades out first and only then hides, so the fade can still be seen.
                global::Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await GridInData.FadeToAsync(0, 145, Easing.Linear);
                    this.GridInData.IsVisible = false;
                });
            }
            else
            {
                global::Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // Made visible before fading in, so the fade-in can be seen.
                    this.GridInData.IsVisible = true;
                    await GridInData.FadeToAsync(1, 145, Easing.Linear);
                });
            }
        }

        private void CarouselView_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            if (this.GridInData.IsVisible == true)
            {
                // Reuses the toggle to close an open overlay when the user moves to another
                // pickup.
                this.Grid_Tapped(null, null);
            }
        }

        private void GridFrame_Tapped(object? sender, global::Microsoft.Maui.Controls.TappedEventArgs e)
        {
            if (this.GridInData.IsVisible == false)
            {
                // The frame tap only opens the overlay and never closes it.
                this.Grid_Tapped(null, null);
            }
        }

        private void LeftArrow_Clicked(object? sender, System.EventArgs e)
        {
            int NewPosition = CarouselRitiri.Position - 1;

            // Wraps backwards: with 5 items, position 0 gives -1, which becomes 4.
            if (NewPosition < 0)
                NewPosition = Enumerable.Cast<object>(CarouselRitiri.ItemsSource).Count() - 1;

            this.CarouselRitiri.ScrollTo(NewPosition, -1, ScrollToPosition.MakeVisible, true);
        }

        private void RightArrow_Clicked(object? sender, System.EventArgs e)
        {
            int NewPosition = CarouselRitiri.Position + 1;

            // Wraps forwards: with 5 items, position 4 gives 5, which is past index 4 and becomes
            // 0.
            if (NewPosition > Enumerable.Cast<object>(CarouselRitiri.ItemsSource).Count() - 1)
                NewPosition = 0;

            this.CarouselRitiri.ScrollTo(NewPosition, -1, ScrollToPosition.MakeVisible, true);
        }

        private void ButtonIndietroShortcut_Clicked(object? sender, System.EventArgs e)
        {
            this.GridMenu.IsVisible = false;
            ServiceClient.GoBack();
        }


        private void ButtonAvantiShortcut_Clicked(object? sender, System.EventArgs e)
        {
            this.GridMenu.IsVisible = true;
        }

        private void ApriRitiro_Clicked(object? sender, System.EventArgs e)
        {
            if (CarouselRitiri.CurrentItem == null)
            {
                return;
            }
            // Cast to the pickup struct type, after the null check above.
            var Ritiro = (CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs.ListeCaricoScaricoRitiro)CarouselRitiri.CurrentItem;
            this.viewModel?.Item_ClickCommand.Execute(Ritiro);
        }
    }
}
