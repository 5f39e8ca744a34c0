/*
 * Sets up Shell navigation by loading the shell's XAML and then binding each page type to a route
 * string with Routing.RegisterRoute, so other code can open a page by name with Shell.GoToAsync.
 * Each route string is nameof of the page class, which is the bare class name with no namespace:
 * nameof(View.Base.Utility.SuoniPage) gives "SuoniPage", and GoToAsync("SuoniPage") then opens
 * that page. The Routing table is static and shared by the whole process, so these registrations
 * serve every later navigation once the shell has been constructed.
 */
using Microsoft.Maui.Controls;
using Shell = Microsoft.Maui.Controls.Shell;
using ContentPage = Microsoft.Maui.Controls.ContentPage;
using Microsoft.Maui.Platform;

namespace SyroTo
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// Must run before any GoToAsync that targets one of these names, since Shell navigation to
        /// a name it does not know fails at runtime.
        /// </summary>
        public AppShell()
        {
            // Loads AppShell.xaml first, so the shell's own ShellContent hierarchy exists before
            // the extra routes are added.
            InitializeComponent();

            // Registrazione delle rotte che non sono già definite come ShellContent nell'AppShell.xaml
            Routing.RegisterRoute(nameof(View.Base.ConfigurazioneInizialePage), typeof(View.Base.ConfigurazioneInizialePage));

            //MENU
            Routing.RegisterRoute(nameof(View.Comuni.MenuBottoniPage), typeof(View.Comuni.MenuBottoniPage));

            // BARCODE
            Routing.RegisterRoute(nameof(View.Comuni.BarcodeSupportoPage), typeof(View.Comuni.BarcodeSupportoPage));

            // SELEZIONE NUMERICA
            Routing.RegisterRoute(nameof(View.Comuni.SelezioneNumericaPage), typeof(View.Comuni.SelezioneNumericaPage));

            // SELEZIONE DATA
            Routing.RegisterRoute(nameof(View.Comuni.SelezioneDataNumericaPage), typeof(View.Comuni.SelezioneDataNumericaPage));

            // SELEZIONE ALFA_NUMERICO
            Routing.RegisterRoute(nameof(View.Comuni.SelezioneAlfaNumericaPage), typeof(View.Comuni.SelezioneAlfaNumericaPage));

            // SELEZIONE MAGAZZINO ATTREZZATURA
            Routing.RegisterRoute(nameof(View.Base.Utility.SelezioneMagazzinoAttrezzaturaPage), typeof(View.Base.Utility.SelezioneMagazzinoAttrezzaturaPage));

            // UTILITY
            Routing.RegisterRoute(nameof(View.Base.Utility.MenuUtilityPage), typeof(View.Base.Utility.MenuUtilityPage));
            // Registration order has no effect on navigation; only the name-to-type pairs matter,
            // so a new route can go anywhere in this constructor.
            Routing.RegisterRoute(nameof(View.Base.Utility.InvioBarcodeAssistenzaPage), typeof(View.Base.Utility.InvioBarcodeAssistenzaPage));
            Routing.RegisterRoute(nameof(View.Base.Utility.SuoniPage), typeof(View.Base.Utility.SuoniPage));
            Routing.RegisterRoute(nameof(View.Base.Utility.AssociaStampantePage), typeof(View.Base.Utility.AssociaStampantePage));

            // ALTRO
            Routing.RegisterRoute(nameof(View.CrossDocking.Altro.AltroPage), typeof(View.CrossDocking.Altro.AltroPage));
            Routing.RegisterRoute(nameof(View.CrossDocking.Altro.StampeUdmPage), typeof(View.CrossDocking.Altro.StampeUdmPage));
            // Although listed under ALTRO, this page comes from View.Comuni. The group comments
            // only help reading, because every route shares one flat set of names.
            Routing.RegisterRoute(nameof(View.Comuni.SelezioneReportPage), typeof(View.Comuni.SelezioneReportPage));
            Routing.RegisterRoute(nameof(View.CrossDocking.Altro.UdmCaratteristicheSelezionePage), typeof(View.CrossDocking.Altro.UdmCaratteristicheSelezionePage));

            // Register routes for detail pages
            Routing.RegisterRoute(nameof(View.CrossDocking.Comuni.UdmCaratteristichePage), typeof(View.CrossDocking.Comuni.UdmCaratteristichePage));
            Routing.RegisterRoute(nameof(View.CrossDocking.Comuni.UdmCaratteristicheModificaPage), typeof(View.CrossDocking.Comuni.UdmCaratteristicheModificaPage));

            // INFORMAZIONI
            Routing.RegisterRoute(nameof(View.Magazzino.Altro.InformazioniPage), typeof(View.Magazzino.Altro.InformazioniPage));

            //CROSS DOCKING VERIFICA ENTRATO MERCE
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiPage), typeof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiPage));
            // Nuove rotte — verifica merce
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiNuovoPage), typeof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiNuovoPage));
            // Route names carry no namespace, so two page classes with the same name in different
            // folders would end up with the same route string. Flow-specific names such as the
            // Documenti and Trasporto variants keep these apart.
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiFiltriPage), typeof(View.CrossDocking.VerificaEntrataMerce.SceltaOrdineDiLavoroDocumentiFiltriPage));

            // Nuove rotte — verifica entrata trasporto
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataTrasporto.SceltaOrdineDiLavoroTrasportoPage), typeof(View.CrossDocking.VerificaEntrataTrasporto.SceltaOrdineDiLavoroTrasportoPage));
            // The transport flow mirrors the documents flow above, with its own selection and
            // filter pages under separate names.
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataTrasporto.SceltaOrdineDiLavoroTrasportoFiltriPage), typeof(View.CrossDocking.VerificaEntrataTrasporto.SceltaOrdineDiLavoroTrasportoFiltriPage));

            //CROSS DOCKING ENTRATA MERCE
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataTrasporto.EseguiEntrataTrasportoViaggioPage), typeof(View.CrossDocking.VerificaEntrataTrasporto.EseguiEntrataTrasportoViaggioPage));
            // None of the pages in this entry group is added to the service container in
            // MauiProgram. Any of them that gains constructor dependencies should be added there
            // as well as here.
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoPage), typeof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoPage));
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciPage), typeof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciPage));
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciImballiPage), typeof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciImballiPage));
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciPalettePage), typeof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoMerciPalettePage));
            Routing.RegisterRoute(nameof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoRiferimentiPage), typeof(View.CrossDocking.VerificaEntrataMerce.EseguiEntrataDocumentoRiferimentiPage));

            //CROSS DOCKING TRASFERIMENTO
            Routing.RegisterRoute(nameof(View.CrossDocking.Trasferimento.TrasferimentoPage), typeof(View.CrossDocking.Trasferimento.TrasferimentoPage));
            // In MauiProgram the single-transfer view model is built by a factory that passes
            // false to its constructor, while the bulk page's view model is registered by type
            // alone.
            Routing.RegisterRoute(nameof(View.CrossDocking.Trasferimento.TrasferimentoMassivoPage), typeof(View.CrossDocking.Trasferimento.TrasferimentoMassivoPage));

            //CROSS DOCKING COMPOSIZIONE
            Routing.RegisterRoute(nameof(View.CrossDocking.Composizione.ComposizionePage), typeof(View.CrossDocking.Composizione.ComposizionePage));
            // Both composition pages are routes, but MauiProgram adds only ComposizionePage and
            // its view model to the container.
            Routing.RegisterRoute(nameof(View.CrossDocking.Composizione.ComposizioneUdmPage), typeof(View.CrossDocking.Composizione.ComposizioneUdmPage));

            //CROSS DOCKING USCITA MERCE
            Routing.RegisterRoute(nameof(View.CrossDocking.UscitaMerce.UscitaPage), typeof(View.CrossDocking.UscitaMerce.UscitaPage));
            // UscitaCreazioneOrdinePage and UscitaUdmPage are route-only. MauiProgram adds only
            // UscitaPage and its view model for this flow.
            Routing.RegisterRoute(nameof(View.CrossDocking.UscitaMerce.UscitaCreazioneOrdinePage), typeof(View.CrossDocking.UscitaMerce.UscitaCreazioneOrdinePage));
            Routing.RegisterRoute(nameof(View.CrossDocking.UscitaMerce.UscitaUdmPage), typeof(View.CrossDocking.UscitaMerce.UscitaUdmPage));

            //CROSS DOCKING VISUALIZZAZIONE
            Routing.RegisterRoute(nameof(View.CrossDocking.Visualizzazione.UdmsPage), typeof(View.CrossDocking.Visualizzazione.UdmsPage));

            //CROSS ACQUISIZIONE FOTO
            Routing.RegisterRoute(nameof(View.Comuni.AcquisizioneFotoPage), typeof(View.Comuni.AcquisizioneFotoPage));

            //MODALITÀ CARICO SCARICO

            //MENU SP LISTE CARICO SCARICO
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.MenuSpListeCaricoScaricoPage), typeof(View.Spedizioni.ListeCaricoScarico.MenuSpListeCaricoScaricoPage));

            //VIAGGI PER CARICO SCARICO
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoPage), typeof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoPage));
            // Each list has a normal page and a Piccola page under separate route names, and the
            // caller chooses which one to open. MauiProgram registers both page types against one
            // view model type, added as transient, so each resolution gets its own instance.
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoPiccolaPage), typeof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoPiccolaPage));

            //VIAGGI PER CARICO SCARICO DETTAGLIO
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoDettaglioPage), typeof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoDettaglioPage));
            // The detail step follows the same pattern, with two page variants sharing one
            // transient view model registration in MauiProgram.
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoDettaglioPiccolaPage), typeof(View.Spedizioni.ListeCaricoScarico.ViaggiPerCaricoScaricoDettaglioPiccolaPage));

            //RITIRI DA CORRISPONDENTE
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondentePage), typeof(View.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondentePage));
            // The collection flow completes the three list flows that each have a Piccola variant.
            Routing.RegisterRoute(nameof(View.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondentePiccolaPage), typeof(View.Spedizioni.ListeCaricoScarico.RitiriDaCorrispondentePiccolaPage));

            //FSM - MAGAZZINO

            //INFORMAZIONI FSM
            Routing.RegisterRoute(nameof(View.Magazzino.Altro.InformazioniPage), typeof(View.Magazzino.Altro.InformazioniPage));

            //FSM ENTRATA MERCE
            Routing.RegisterRoute(nameof(View.Magazzino.Manuale.SelezioneAttivitaEseguiPage), typeof(View.Magazzino.Manuale.SelezioneAttivitaEseguiPage));

            //ENTRATA DA BARCODE
            Routing.RegisterRoute(nameof(View.Magazzino.Manuale.EntrataDaBarcodePage), typeof(View.Magazzino.Manuale.EntrataDaBarcodePage));

            //DETTAGLIO ENTRATA MERCE
            Routing.RegisterRoute(nameof(View.Magazzino.Comuni.AllocazionePage), typeof(View.Magazzino.Comuni.AllocazionePage));
            // ContenitorePage is registered in MauiProgram together with ContenitoreViewModel,
            // while AllocazionePage appears only as a route here.
            Routing.RegisterRoute(nameof(View.Magazzino.Comuni.ContenitorePage), typeof(View.Magazzino.Comuni.ContenitorePage));

            //FSM RIASSEGNAZIONE

            //RIASSEGNAZIONE CONTENITORI
            Routing.RegisterRoute(nameof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriPage), typeof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriPage));
            // The container reassignment pages form one flow made of a main page, a
            // goods-and-containers page and a weight-and-volume page, all route-only.
            Routing.RegisterRoute(nameof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriMerciContenitoriPage), typeof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriMerciContenitoriPage));
            Routing.RegisterRoute(nameof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriPesoVolumePage), typeof(View.Magazzino.Altro.Contenitori.EseguiInserimentoContenitoriPesoVolumePage));

            //FSM SEGNACOLLI

            Routing.RegisterRoute(nameof(View.Magazzino.Altro.SegnacolliSelezionePage), typeof(View.Magazzino.Altro.SegnacolliSelezionePage));
            // The selection page comes from View.Magazzino.Altro and the print page from
            // View.Magazzino.Azioni. Neither has an entry in MauiProgram, unlike
            // NuovoOrdineDiLavoroEntrataPage below, which is registered there with its view model.
            Routing.RegisterRoute(nameof(View.Magazzino.Azioni.SegnacolliStampaPage), typeof(View.Magazzino.Azioni.SegnacolliStampaPage));

            //FSM ENTRATA MERCE
            Routing.RegisterRoute(nameof(View.Magazzino.Azioni.NuovoOrdineDiLavoroEntrataPage), typeof(View.Magazzino.Azioni.NuovoOrdineDiLavoroEntrataPage));

        }

    }

}
