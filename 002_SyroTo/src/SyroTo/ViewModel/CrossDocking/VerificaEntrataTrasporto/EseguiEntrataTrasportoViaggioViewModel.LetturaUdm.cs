/*
 * Handles a scanned unit code against the trip's rows and confirms an entry on the selected row.
 * LoadEntry first matches the scan against each row's expected UDMs, by number and year or by
 * external code. Failing that, it builds a new row from the barcode's transport reference or from
 * the known barcode contents, and asks the user to choose when several candidates remain. The
 * chosen read is either appended to an existing row or added to Dettagli as a new row, passed to
 * AggiungiUdmVerificata, and made the selection. IndiceSelezionato is a position in the shown
 * list, filtered when FiltraSoloDaEseguire is set, and ConfirmEntry maps it back to Dettagli
 * before calling Salva and AggiornaLista.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.Extensions;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.Model.Comune;
using SyroTo.View.Base;
using SyroTo.View.CrossDocking.VerificaEntrataTrasporto;
using CyreNia.Magazzino.Mobile.Library.Base;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto
{
    public partial class EseguiEntrataTrasportoViaggioViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns false when the barcode load fails, the selection yields null, or the same UDM
        /// read is already recorded on a matching row. Returns true once the code is handled,
        /// including when nothing is found and GestisciCodiceNonAssociato takes over.
        /// </summary>
        private async Task<bool> LoadEntry(BarcodeDataLoader.BarcodeData context, string codice)
        {
            DettaglioKey selezionato;
            List<DettaglioKey> trovati = new List<DettaglioKey>();

            // Each candidate is built from a row but gets a fresh UdmLette, so it holds only the
            // reads this scan produces, apart from the row's own list.
            foreach (DettaglioKey dettaglio in this.Dettagli)
            {
                DettaglioKey candidato = new DettaglioKey(dettaglio);
                candidato.UdmLette = new List<NumeroCodice>();
                foreach (NumeroCodice udm in dettaglio.UdmPreviste)
                {
                    // A match on number and year ends the scan of that row. A match on external
                    // code adds the candidate and lets the scan go on.
                    if (udm.UdmNumero == context.Udm.Numero && dettaglio.Anno == context.Udm.Anno)
                    {
                        candidato.UdmLette.Add(udm);
                        candidato.Modificato = true;
                        trovati.Add(candidato);
                        break;
                    }
                    if (udm.CodiceEsterno == codice)
                    {
                        candidato.UdmLette.Add(udm);
                        candidato.Modificato = true;
                        trovati.Add(candidato);
                    }
                }
            }

            bool nuovo = false;
            // No expected UDM matched but the barcode names a transport (year not zero), so a new
            // row is built with trip and plant fields copied from the first row. Dettagli must not
            // be empty here, because First throws on an empty sequence.
            if (trovati.Count == 0 && context.TrasportoAnno != 0)
            {
                DettaglioKey dettaglio = new DettaglioKey();
                dettaglio.ViaggioAnno = this.Dettagli.First().ViaggioAnno;
                dettaglio.ViaggioFiliale = this.Dettagli.First().ViaggioFiliale;
                dettaglio.ViaggioNumero = this.Dettagli.First().ViaggioNumero;
                dettaglio.Progressivo = 0;
                dettaglio.Stabilimento = this.Dettagli.First().Stabilimento;
                dettaglio.Stato = 0;
                dettaglio.Note = "";
                dettaglio.Quantita = 0;
                // Tipo follows the UDM group, and a group equal to neither lookup leaves Tipo at
                // its default.
                if (context.Udm.Gruppo == StringTable.Lookup(45780))
                {
                    dettaglio.Tipo = StringTable.Lookup(45602);
                }
                if (context.Udm.Gruppo == StringTable.Lookup(45606))
                {
                    dettaglio.Tipo = StringTable.Lookup(45626);
                }
                dettaglio.Anno = context.TrasportoAnno;
                dettaglio.Filiale = context.TrasportoFiliale;
                dettaglio.Numero = context.TrasportoNumero;
                dettaglio.NumeroRiga = context.TrasportoNumeroRiga;
                dettaglio.Immagini = new List<byte[]>();
                dettaglio.Presente = true;
                dettaglio.Modificato = true;
                dettaglio.UdmPreviste = new List<NumeroCodice>();
                dettaglio.UdmLette = new List<NumeroCodice>();
                // The read carries the scanned UDM number with an empty external code, so the
                // later duplicate check only catches an earlier read that also has an empty code.
                dettaglio.UdmLette.Add(new NumeroCodice
                {
                    UdmNumero = context.Udm.Numero,
                    CodiceEsterno = "",
                });
                dettaglio.Confermato = false;
                dettaglio.Sospeso = false;
                nuovo = true;
                trovati.Add(dettaglio);
            }

            // Without a transport reference, the known barcode contents are searched by external
            // code. Each hit becomes a new row, so several hits lead to the selection step.
            if (trovati.Count == 0 && context.TrasportoAnno == 0)
            {
                foreach (LetturaDettaglio.ContentBarcode contenuto in this.ContenutiBarcode)
                {
                    if (contenuto.CodiceEsterno == codice)
                    {
                        DettaglioKey dettaglio = new DettaglioKey();
                        dettaglio.ViaggioAnno = this.Dettagli.First().ViaggioAnno;
                        dettaglio.ViaggioFiliale = this.Dettagli.First().ViaggioFiliale;
                        dettaglio.ViaggioNumero = this.Dettagli.First().ViaggioNumero;
                        dettaglio.Progressivo = 0;
                        dettaglio.Stabilimento = this.Dettagli.First().Stabilimento;
                        dettaglio.Stato = 0;
                        dettaglio.Note = "";
                        dettaglio.Quantita = 0;
                        dettaglio.Tipo = contenuto.DettaglioTipo;
                        dettaglio.Anno = contenuto.DettaglioAnno;
                        dettaglio.Filiale = contenuto.DettaglioFiliale;
                        dettaglio.Numero = contenuto.DettaglioNumero;
                        dettaglio.NumeroRiga = contenuto.DettaglioNumeroRiga;
                        dettaglio.Immagini = new List<byte[]>();
                        dettaglio.Presente = true;
                        dettaglio.Modificato = true;
                        dettaglio.UdmPreviste = new List<NumeroCodice>();
                        dettaglio.UdmLette = new List<NumeroCodice>();
                        dettaglio.UdmLette.Add(new NumeroCodice
                        {
                            UdmNumero = contenuto.Udm,
                            CodiceEsterno = contenuto.CodiceEsterno,
                        });
                        dettaglio.Confermato = false;
                        dettaglio.Sospeso = false;
                        nuovo = true;
                        trovati.Add(dettaglio);
                    }
                }
            }

            if (trovati.Count == 0)
            {
                await this.GestisciCodiceNonAssociato(codice);
                return true;
            }

            // Starts empty so that, after the multi-candidate search, an unset Tipo shows that no
            // candidate matched the user's choice.
            selezionato = new DettaglioKey();
            if (trovati.Count == 1)
            {
                selezionato = trovati[0];
            }
            if (trovati.Count > 1)
            {
                List<CodiceDescrizione> source = new List<CodiceDescrizione>();
                BarcodeService barcodeService = new BarcodeService();
                // Barcodes are loaded only for the first candidate's first read code, and the
                // choices shown come from what this load returns.
                if (!await barcodeService.LoadBarcodes(trovati[0].UdmLette[0].CodiceEsterno))
                {
                    return false;
                }
                // Grouping by type, document reference, UDM and external code makes each choice
                // one distinct group. Its description gathers locations and documents from every
                // barcode in that group.
                foreach (var item in from x in barcodeService.Barcodes
                                     group x by new { x.Tipo, x.Anno, x.Filiale, x.Numero, x.NumeroRiga, Udm = x.Udm, x.CodiceEsterno } into Barcodes
                                     select new
                                     {
                                         Key = Barcodes.Key,
                                         Value = Barcodes.ToList(),
                                     })
                {
                    CodiceDescrizione voce = new CodiceDescrizione();
                    // Codice is the short tag followed by UDM and external code: tag T, UDM 12 and
                    // code "AB" give "T12AB". The lookup after the selection rebuilds the same
                    // text, so both compositions must stay alike.
                    voce.Codice = $"{(FormatHelper.ComposeShortKeyedTag(item.Key.Anno, item.Key.Filiale, item.Key.Numero, item.Key.NumeroRiga))}{(item.Key.Udm)}{(item.Key.CodiceEsterno)}";
                    voce.Descrizione = "";
                    if (item.Key.Tipo == StringTable.Lookup(45602))
                    {
                        voce.Descrizione += (Codifica.UdmOrdine(item.Key.Anno, item.Key.Udm));
                    }
                    if (item.Key.Tipo == StringTable.Lookup(45626))
                    {
                        voce.Descrizione += (Codifica.UdmListaOrdini(item.Key.Anno, item.Key.Udm));
                    }
                    foreach (var barcode in item.Value)
                    {
                        if (StringChecks.HasValue(barcode.CaricoLocalita))
                        {
                            voce.Descrizione += ($"\n{Labels.Carico}: {barcode.CaricoLocalita}");
                        }
                        if (StringChecks.HasValue(barcode.ScaricoLocalita))
                        {
                            voce.Descrizione += ($"\n{Labels.Scarico}: {barcode.ScaricoLocalita}");
                        }
                        if (StringChecks.HasValue(barcode.DocumentoNumero))
                        {
                            voce.Descrizione += ($"\nNumero: {barcode.DocumentoNumero} data {(FormatHelper.FormatDateValue(barcode.DocumentoData, false, true))}");
                        }
                    }
                    source.Add(voce);
                }
                // A null result ends the call with nothing recorded.
                var scelta = await ServiceClient.ShowSelectionAsync("Aggiungi in lista", source, "", false);
                if (scelta == null)
                {
                    return false;
                }
                // Stays at its default values if no loaded barcode rebuilds the chosen Codice.
                BarcodeService.BarcodeItem barcodeScelto = default(BarcodeService.BarcodeItem);
                foreach (BarcodeService.BarcodeItem barcode in barcodeService.Barcodes)
                {
                    if (FormatHelper.ComposeShortKeyedTag(barcode.Anno, barcode.Filiale, barcode.Numero, barcode.NumeroRiga) + barcode.Udm.ToString() + barcode.CodiceEsterno == scelta.Codice)
                    {
                        barcodeScelto = barcode;
                        break;
                    }
                }

                foreach (DettaglioKey trovato in trovati)
                {
                    // A candidate must agree with the chosen barcode on type and document
                    // reference, and one of its reads must carry the barcode's UDM number.
                    if (trovato.Tipo == barcodeScelto.Tipo && trovato.Anno == barcodeScelto.Anno && trovato.Filiale == barcodeScelto.Filiale && trovato.Numero == barcodeScelto.Numero && trovato.NumeroRiga == barcodeScelto.NumeroRiga && trovato.UdmLette.Any(s => s.UdmNumero == barcodeScelto.Udm))
                    {
                        selezionato = trovato;
                        break;
                    }
                }
                // No candidate matched the choice, so a new row is built from the chosen barcode,
                // with trip and plant fields taken from the first row.
                if (!StringChecks.HasValue(selezionato.Tipo))
                {
                    selezionato = new DettaglioKey();
                    selezionato.ViaggioAnno = this.Dettagli.First().ViaggioAnno;
                    selezionato.ViaggioFiliale = this.Dettagli.First().ViaggioFiliale;
                    selezionato.ViaggioNumero = this.Dettagli.First().ViaggioNumero;
                    selezionato.Progressivo = 0;
                    selezionato.Stabilimento = this.Dettagli.First().Stabilimento;
                    selezionato.Stato = 0;
                    selezionato.Note = "";
                    selezionato.Quantita = 0;
                    selezionato.Tipo = barcodeScelto.Tipo;
                    selezionato.Anno = barcodeScelto.Anno;
                    selezionato.Filiale = barcodeScelto.Filiale;
                    selezionato.Numero = barcodeScelto.Numero;
                    selezionato.NumeroRiga = barcodeScelto.NumeroRiga;
                    selezionato.Immagini = new List<byte[]>();
                    selezionato.Presente = true;
                    selezionato.Modificato = true;
                    selezionato.UdmPreviste = new List<NumeroCodice>();
                    selezionato.UdmLette = new List<NumeroCodice>();
                    selezionato.UdmLette.Add(new NumeroCodice
                    {
                        UdmNumero = barcodeScelto.Udm,
                        CodiceEsterno = barcodeScelto.CodiceEsterno,
                    });
                    selezionato.Confermato = false;
                    selezionato.Sospeso = false;
                    nuovo = true;
                }
            }

            // A scan already recorded is rejected before anything changes: that means a row that
            // Corrisponde with a read of the same UDM number and external code.
            foreach (DettaglioKey dettaglio in this.Dettagli)
            {
                if (dettaglio.Corrisponde(selezionato) && dettaglio.UdmLette.Any(s => s.UdmNumero == selezionato.UdmLette[0].UdmNumero && s.CodiceEsterno == selezionato.UdmLette[0].CodiceEsterno))
                {
                    return false;
                }
            }

            if (nuovo)
            {
                this.Dettagli.Add(selezionato);
            }
            if (!nuovo)
            {
                // Only the first read of the selection is appended, to the first row that
                // Corrisponde matches. If none matches, index stays -1 and Dettagli is left
                // unchanged, though AggiungiUdmVerificata still runs.
                int index = -1;
                for (int i = 0; i < this.Dettagli.Count; i++)
                {
                    DettaglioKey item = this.Dettagli[i];
                    if (item.Corrisponde(selezionato))
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                {
                    DettaglioKey esistente = this.Dettagli[index];
                    esistente.Modificato = selezionato.Modificato;
                    esistente.UdmLette.Add(selezionato.UdmLette[0]);
                    // Assigning the element back keeps the change whether DettaglioKey is a class
                    // or a struct.
                    this.Dettagli[index] = esistente;
                }
            }

            // Runs after Dettagli is updated, with the first read's UDM number and external code.
            await this.AggiungiUdmVerificata(selezionato, selezionato.UdmLette[0].UdmNumero, selezionato.UdmLette[0].CodiceEsterno);

            // The last matching position among the rows shown becomes the selection, as
            // ConfirmEntry, IndiceRiga and AggiornaLista read it.
            List<DettaglioKey> mostrate = this.Dettagli;
            // ApplicaFiltro narrows the list by ref, so j counts positions in the shown view, not
            // in Dettagli. If no shown row matches, IndiceSelezionato keeps its earlier value.
            if (this.FiltraSoloDaEseguire)
            {
                this.ApplicaFiltro(ref mostrate);
            }
            int j = 0;
            while (j < mostrate.Count)
            {
                DettaglioKey mostrata = mostrate[j];
                if (mostrata.Corrisponde(selezionato))
                {
                    this.IndiceSelezionato = j;
                }
                j++;
            }

            return true;
        }

        /// <summary>
        /// Records entrata on the row selected in the shown list, marks it modified, saves it and
        /// refreshes the list.
        /// </summary>
        private async Task ConfirmEntry(GestioneEntrata entrata)
        {
            // Rebuilds the same shown view that LoadEntry used to set IndiceSelezionato.
            List<DettaglioKey> list = this.Dettagli;
            if (this.FiltraSoloDaEseguire)
            {
                this.ApplicaFiltro(ref list);
            }
            int index = -1;
            // Maps the shown position back to Dettagli: with B hidden from A, B, C,
            // IndiceSelezionato 1 points at C and index becomes 2. IndiceSelezionato must lie
            // within the shown list and some Dettagli row must match it, since Dettagli[-1]
            // throws.
            for (int i = 0; i < this.Dettagli.Count; i++)
            {
                DettaglioKey item = this.Dettagli[i];
                if (item.Corrisponde(list[this.IndiceSelezionato]))
                {
                    index = i;
                    break;
                }
            }

            DettaglioKey riga = this.Dettagli[index];
            riga.Entrata = entrata;
            riga.Modificato = true;
            // Writing the row back before Salva keeps the list and the saved row in step for class
            // or struct rows.
            this.Dettagli[index] = riga;

            // Awaiting Salva first means AggiornaLista rebuilds the list only after the save has
            // completed.
            await this.Salva(riga, false);

            this.AggiornaLista();
        }
        
    }
}
