using CommunityToolkit.Maui;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Platform;
using SyroTo.View.Base;
using SyroTo.View.Base.Utility;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.Altro;
using SyroTo.View.CrossDocking.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using SyroTo.View.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.View.CrossDocking.Trasferimento;
using SyroTo.View.CrossDocking.UscitaMerce;
using SyroTo.View.CrossDocking.Composizione;
using SyroTo.View.Magazzino.Azioni;
using SyroTo.View.Magazzino.Comuni;
using SyroTo.View.Magazzino.Manuale;
using SyroTo.ViewModel.Base;
using SyroTo.ViewModel.Base.Utility;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.CrossDocking.Altro;
using SyroTo.ViewModel.CrossDocking.Comuni;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;
using SyroTo.ViewModel.CrossDocking.Trasferimento;
using SyroTo.ViewModel.CrossDocking.UscitaMerce;
using SyroTo.ViewModel.CrossDocking.Composizione;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.ViewModel.Magazzino.Azioni;
using SyroTo.ViewModel.Magazzino.Comuni;
using SyroTo.ViewModel.Magazzino.Manuale;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

using SyroTo.View.Spedizioni.ListeCaricoScarico;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;


namespace SyroTo
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();

            builder
                .UseMauiApp<App>()
                .UseMauiCommunityToolkit(options =>
                    {
                        options.SetShouldEnableSnackbarOnWindows(true);
                    }) // gestione notifiche
                .UseBarcodeReader() // gestione lettura barcode
                .ConfigureFonts(fonts =>
                {
                    fonts.AddFont(Constants.Constants.IconsFont, Constants.Constants.IconsFontFamily); // icone
                    fonts.AddFont(Constants.Constants.ProductSans, Constants.Constants.ProductRegularFontFamily);
                    fonts.AddFont(Constants.Constants.RobotoBlack, Constants.Constants.RobotoBlackFontFamily);
                });

#if ANDROID
            // Rende trasparente la tinta di sfondo delle Entry
            Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping(
                Constants.Constants.EntrySenzaSfondo,
                (h, v) =>
                {
                    h.PlatformView.BackgroundTintList =
                        Android.Content.Res.ColorStateList.ValueOf(Microsoft.Maui.Graphics.Colors.Transparent.ToPlatform());
                });
#endif

#if DEBUG
            builder.Logging.AddDebug();
#endif

            // Registrazione servizi DI
            builder.Services.AddTransient<ConfigurazioneInizialePage>();
            builder.Services.AddTransient<ConfigurazioneInizialeViewModel>();

            builder.Services.AddTransient<LoginPage>();
            builder.Services.AddTransient<LoginViewModel>();

           //Barcode
            builder.Services.AddTransient<BarcodeSupportoPage>();
            builder.Services.AddTransient<BarcodeSupportoViewModel>();

            builder.Services.AddTransient<SelezioneMagazzinoAttrezzaturaPage>();
            builder.Services.AddTransient<SelezioneMagazzinoAttrezzaturaViewModel>();

            builder.Services.AddTransient<MenuPage>();
            builder.Services.AddTransient<MenuViewModel>();




            builder.Services.AddTransient<MenuUtilityPage>();
            builder.Services.AddTransient<MenuUtilityViewModel>();

            builder.Services.AddTransient<InvioBarcodeAssistenzaPage>();
            builder.Services.AddTransient<InvioBarcodeAssistenzaViewModel>();

            builder.Services.AddTransient<SuoniPage>();
            builder.Services.AddTransient<SuoniViewModel>();

            builder.Services.AddTransient<AssociaStampantePage>();
            builder.Services.AddTransient<AssociaStampanteViewModel>();

            builder.Services.AddTransient<AltroPage>();
            builder.Services.AddTransient<AltroViewModel>();

            builder.Services.AddTransient<StampeUdmPage>();
            builder.Services.AddTransient<StampeUdmViewModel>();

            builder.Services.AddTransient<SelezioneReportPage>();
            builder.Services.AddTransient<SelezioneReportViewModel>();

            builder.Services.AddTransient<UdmCaratteristicheSelezionePage>();
            builder.Services.AddTransient<UdmCaratteristicheSelezioneViewModel>();

            builder.Services.AddTransient<UdmCaratteristichePage>();
            builder.Services.AddTransient<UdmCaratteristicheViewModel>();

            builder.Services.AddTransient<SceltaOrdineDiLavoroDocumentiPage>();
            builder.Services.AddTransient<SceltaOrdineDiLavoroDocumentiViewModel>();

            builder.Services.AddTransient<TrasferimentoPage>();
            builder.Services.AddTransient(sp => new ViewModel.CrossDocking.Trasferimento.TrasferimentoViewModel(false));

            builder.Services.AddTransient<TrasferimentoMassivoPage>();
            builder.Services.AddTransient<ViewModel.CrossDocking.Trasferimento.TrasferimentoMassivoViewModel>();

            builder.Services.AddTransient<View.CrossDocking.Visualizzazione.UdmsPage>();
            builder.Services.AddTransient<ViewModel.CrossDocking.Visualizzazione.UdmsViewModel>();

            builder.Services.AddTransient<UscitaPage>();
            builder.Services.AddTransient<ViewModel.CrossDocking.UscitaMerce.UscitaViewModel>();

            builder.Services.AddTransient<ComposizionePage>();
            builder.Services.AddTransient<ViewModel.CrossDocking.Composizione.ComposizioneViewModel>();

            builder.Services.AddTransient<SceltaOrdineDiLavoroTrasportoPage>();
            builder.Services.AddTransient<SceltaOrdineDiLavoroTrasportoViewModel>();


            // FSM - MAGAZZINO

            //ENTRATA MERCE
            builder.Services.AddTransient<SelezioneAttivitaEseguiPage>();
            builder.Services.AddTransient<SelezioneAttivitaEseguiViewModel>();

            builder.Services.AddTransient<ContenitorePage>();
            builder.Services.AddTransient<ContenitoreViewModel>();

            builder.Services.AddTransient<MenuSpListeCaricoScaricoPage>();
            builder.Services.AddTransient<MenuSpListeCaricoScaricoViewModel>();

            //ENTRATA DA BARCODE
            builder.Services.AddTransient<EntrataDaBarcodePage>();
            builder.Services.AddTransient<EntrataDaBarcodeViewModel>();

            //AZIONI ENTRATA MERCE
            builder.Services.AddTransient<NuovoOrdineDiLavoroEntrataPage>();
            builder.Services.AddTransient<NuovoOrdineDiLavoroEntrataViewModel>();


            // Fine FSM MAGAZZINO


            builder.Services.AddTransient<ViaggiPerCaricoScaricoPage>();
            builder.Services.AddTransient<ViaggiPerCaricoScaricoPiccolaPage>();
            builder.Services.AddTransient<ViaggiPerCaricoScaricoViewModel>();

            builder.Services.AddTransient<ViaggiPerCaricoScaricoDettaglioPage>();
            builder.Services.AddTransient<ViaggiPerCaricoScaricoDettaglioPiccolaPage>();
            builder.Services.AddTransient<ViaggiPerCaricoScaricoDettaglioViewModel>();

            builder.Services.AddTransient<RitiriDaCorrispondentePage>();
            builder.Services.AddTransient<RitiriDaCorrispondentePiccolaPage>();
            builder.Services.AddTransient<RitiriDaCorrispondenteViewModel>();


            return builder.Build();
        }
    }
}
