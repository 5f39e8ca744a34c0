/*
 * Builds the list of trip details that the entry check works on, and writes single details back to
 * the server. Init runs three loads in order: the element list, the trip's load and unload entries
 * with their expected units, and the saved rows. Saved rows are merged into Dettagli by their
 * five-part key (Tipo, Anno, Filiale, Numero, NumeroRiga). Salva and SalvaRiferimenti share the
 * state Init fills: odlDati maps a detail key to its saved row number, idOdl holds the saved code,
 * and the Loc* fields hold vehicle data. A detail with no saved row yet is inserted and then
 * recorded in odlDati, so any later call on the same key finds that row.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

#pragma warning disable CA1416

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;

public partial class EseguiEntrataTrasportoViaggioViewModel : BaseViewModel
{
    /// <summary>
    /// Returns false as soon as one of the three loads fails, after passing that load's RispostaWs
    /// to ServiceClient.rispostaServer. A failure in the first two loads leaves Dettagli untouched,
    /// but a failure in the third leaves Dettagli already holding the rows built from the trip
    /// entries.
    /// </summary>
    private async Task<bool> Init()
    {
        this.IsBusy = true;

        LoadingDetailReader calls = new LoadingDetailReader();
        if (!await calls.LoadDetailsAsync())
        {
            await ServiceClient.rispostaServer(calls.RispostaWs);
            return false;
        }
        LstElementi = calls.LstElementi;

        LetturaDettaglio callAll = new LetturaDettaglio();
        if (!await callAll.ReadDetailAsync(Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero))
        {
            await ServiceClient.rispostaServer(callAll.RispostaWs);
            return false;
        }

        // Keeps the external codes returned with the trip detail in ContenutiBarcode; the merge
        // below does not read them.
        ContenutiBarcode = callAll.LstCodiciEsterni;

        // Builds one detail per load or unload entry, copying the header fields from Viaggio and
        // the key, goods and movement data from the entry.
        foreach (var item in callAll.LstCarichiScarichi)
        {
            DettaglioKey dettaglio = new DettaglioKey();
            dettaglio.ViaggioAnno = Viaggio.Anno;
            dettaglio.ViaggioFiliale = Viaggio.Filiale;
            dettaglio.ViaggioNumero = Viaggio.Numero;
            dettaglio.ViaggioNumeroRiga = item.OdlNumeroRiga;
            dettaglio.ProvenienzaTipo = item.ElementoDelViaggio ? Viaggio.ProvenienzaTipo : "";
            dettaglio.ProvenienzaAnno = (short)(item.ElementoDelViaggio ? Viaggio.ProvenienzaAnno : 0);
            dettaglio.ProvenienzaFiliale = item.ElementoDelViaggio ? Viaggio.ProvenienzaFiliale : "";
            dettaglio.ProvenienzaNumero = item.ElementoDelViaggio ? Viaggio.ProvenienzaNumero : 0;
            dettaglio.CausaleCodice = Viaggio.CausaleCodice;
            dettaglio.CausaleDescrizione = Viaggio.CausaleDescrizione;
            dettaglio.Descrizione = Viaggio.Descrizione;
            dettaglio.Data = Viaggio.Data;
            dettaglio.CorrispondenteCodice = Viaggio.CorrispondenteCodice;
            dettaglio.CorrispondenteRagioneSociale = Viaggio.CorrispondenteRagioneSociale;
            dettaglio.AssegnatoOperatore1 = Viaggio.AssegnatoOperatore1;
            dettaglio.MotriceNumeroInterno = Viaggio.MotriceNumeroInterno;
            dettaglio.MotriceTarga = Viaggio.MotriceTarga;
            dettaglio.RimorchioNumeroInterno = Viaggio.RimorchioNumeroInterno;
            dettaglio.RimorchioTarga = Viaggio.RimorchioTarga;
            dettaglio.VettoreCodice = Viaggio.VettoreCodice;
            dettaglio.VettoreRagioneSociale = Viaggio.VettoreRagioneSociale;
            dettaglio.AutistaSede = Viaggio.AutistaSede;
            dettaglio.AutistaCodice = Viaggio.AutistaCodice;
            dettaglio.Autista = Viaggio.Autista;
            dettaglio.Tipo = item.ElementoTipo;
            dettaglio.Anno = item.ElementoAnno;
            dettaglio.Filiale = item.ElementoFiliale;
            dettaglio.Numero = item.ElementoNumero;
            dettaglio.NumeroRiga = item.ElementoNumeroRiga;
            dettaglio.Carico = item.Carico;
            dettaglio.Scarico = item.Scarico;
            dettaglio.Cliente = item.Cliente;
            dettaglio.Ddt = item.Ddt;
            dettaglio.Merci = item.Merci;
            // Both unit lists, AnomaliaCodice and Immagini start empty. UdmLette is filled only
            // from saved rows in the second stage, and Entrata stays null unless a saved row
            // reports a unit count.
            dettaglio.UdmLette = new List<NumeroCodice>();
            dettaglio.UdmPreviste = new List<NumeroCodice>();
            dettaglio.AnomaliaCodice = "";
            dettaglio.Immagini = new List<byte[]>();
            dettaglio.Presente = true;
            dettaglio.Entrata = null;
            dettaglio.MovimentoPresente = item.MovimentoPresente;
            dettaglio.ElementoDelViaggio = item.ElementoDelViaggio;

            // A unit belongs to this row only when provenance (Provenienza*) and all five detail-key
            // parts match; matching units go into UdmPreviste, while UdmLette holds units already stored on a
            // saved row.
            foreach (var udm in callAll.LstUdms)
            {
                if (udm.Anno == dettaglio.ProvenienzaAnno && udm.Filiale == dettaglio.ProvenienzaFiliale && udm.Numero == dettaglio.ProvenienzaNumero && udm.DettaglioTipo == dettaglio.Tipo && udm.DettaglioAnno == dettaglio.Anno && udm.DettaglioFiliale == dettaglio.Filiale && udm.DettaglioNumero == dettaglio.Numero && udm.DettaglioNumeroRiga == dettaglio.NumeroRiga)
                {
                    NumeroCodice num = new NumeroCodice();
                    num.UdmNumero = udm.Udm;
                    num.CodiceEsterno = udm.CodiceEsterno;
                    dettaglio.UdmPreviste.Add(num);
                }
            }

            Dettagli.Add(dettaglio);
        }

        // Loads the rows already saved for this trip, so earlier work on the trip is restored onto
        // the details.
        OdlItemService call = new OdlItemService();
        if (!await call.LoadItems(Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero))
        {
            await ServiceClient.rispostaServer(call.RispostaWs);
            return false;
        }

        foreach (var item in call.Items)
        {
            // idOdl takes the Codice of the first item whose Codice is nonzero and does not change
            // after that. If every Codice is 0, idOdl stays 0 and Salva inserts with 0.
            if (idOdl == 0)
            {
                idOdl = item.Codice;
            }

            // Every saved row is recorded in odlDati with its row number, including the vehicle
            // row. Salva and SalvaRiferimenti look up rows here by key to choose between update
            // and insert.
            odlDati.Add(
                new()
                {
                    NumeroRiga = item.NumeroRiga,
                    DettaglioTipo = item.ElementoTipo,
                    DettaglioAnno = item.ElementoAnno,
                    DettaglioFiliale = item.ElementoFiliale,
                    DettaglioNumero = item.ElementoNumero,
                    DettaglioNumeroRiga = item.ElementoNumeroRiga,
                });

            if (!StringChecks.HasValue(item.ElementoTipo))
            {
                LocMotriceNumeroInterno = item.MotriceNumeroInterno;
                LocMotriceTarga = item.MotriceTarga;
                LocRimorchioNumeroInterno = item.RimorchioNumeroInterno;
                LocRimorchioTarga = item.RimorchioTarga;
            }
            else
            {
                int index = -1;
                // Searches linearly on the five key parts, and the first matching detail wins.
                for (int i = 0; i < Dettagli.Count; i++)
                {
                    if (Dettagli[i].Tipo == item.ElementoTipo &&
                        Dettagli[i].Anno == item.ElementoAnno &&
                        Dettagli[i].Filiale == item.ElementoFiliale &&
                        Dettagli[i].Numero == item.ElementoNumero &&
                        Dettagli[i].NumeroRiga == item.ElementoNumeroRiga)
                    {
                        index = i;
                        break;
                    }
                }

                DettaglioKey dettaglio = new DettaglioKey();

                // A saved row with no matching detail becomes a new detail at the end of Dettagli.
                // It takes its trip fields and causale from the first detail, Tipo from the string
                // table and Anno from the current year, and zero or empty for the rest of the key.
                if (index == -1)
                {
                    dettaglio.ViaggioAnno = Dettagli.First().ViaggioAnno;
                    dettaglio.ViaggioFiliale = Dettagli.First().ViaggioFiliale;
                    dettaglio.ViaggioNumero = Dettagli.First().ViaggioNumero;
                    dettaglio.ViaggioNumeroRiga = 0;
                    dettaglio.CausaleCodice = Dettagli.First().CausaleCodice;
                    dettaglio.ProvenienzaAnno = 0;
                    dettaglio.ProvenienzaFiliale = "";
                    dettaglio.ProvenienzaNumero = 0;
                    dettaglio.Tipo = StringTable.Lookup(47917);
                    dettaglio.Anno = (short)DateTime.Now.Year;
                    dettaglio.Filiale = "";
                    dettaglio.Numero = 0;
                    dettaglio.NumeroRiga = 0;
                    dettaglio.Immagini = new List<byte[]>();
                    dettaglio.Presente = true;
                    dettaglio.UdmPreviste = new List<NumeroCodice>();
                    dettaglio.UdmLette = new List<NumeroCodice>();
                    dettaglio.MovimentoPresente = false;
                    dettaglio.ElementoDelViaggio = false;

                    Dettagli.Add(dettaglio);
                    index = Dettagli.Count - 1;
                }

                dettaglio = Dettagli[index];

                dettaglio.AnomaliaCodice = item.AnomaliaCodice;
                dettaglio.Presente = item.Presente;
                dettaglio.Confermato = true;

                // Only units with Estratto false count as read, and they are appended after any
                // units already on the detail.
                item.LstUdm.ForEach(udm =>
                {
                    if (!udm.Estratto)
                    {
                        dettaglio.UdmLette.Add(new()
                        {
                            UdmNumero = udm.Numero,
                            CodiceEsterno = udm.CodiceEsterno,
                        });
                    }
                });

                // Images from the saved row are appended to those already on the detail.
                item.LstImmagini.ForEach(img =>
                {
                    dettaglio.Immagini.Add(img);
                });


                // A handling-unit document is built only when the saved row reports a unit count;
                // otherwise Entrata stays as set earlier, null for rows built in this method.
                if (item.QuantitaTotaleUdm != 0)
                {
                    OrdineDiLavoroDocumento documento = new OrdineDiLavoroDocumento();

                    documento.OdlDettagliDefiniti = true;
                    documento.OdlAnno = Viaggio.Anno;
                    documento.OdlFiliale = Viaggio.Filiale;
                    documento.OdlNumero = Viaggio.Numero;
                    documento.OdlNumeroRiga = 0;

                    documento.OdlCausaleCodice = Viaggio.CausaleCodice;

                    documento.OdlElemento = new Elemento();
                    documento.OdlDescrizione = Viaggio.Descrizione;

                    documento.OdlData = Viaggio.Data;

                    documento.OdlMerci = new List<Merce>();

                    documento.OdlBarcodes = new List<Barcode>();

                    documento.Tipo = dettaglio.Tipo;
                    documento.Vettore = Viaggio.VettoreRagioneSociale;
                    documento.Autista = Viaggio.Autista;
                    // Uses the Loc* plates when they hold a value, which within this loop needs
                    // the vehicle row to have been handled earlier; otherwise the trip's own
                    // plates are used.
                    documento.MotriceTarga = StringChecks.HasValue(LocMotriceTarga) ? LocMotriceTarga : Viaggio.MotriceTarga;
                    documento.RimorchioTarga = StringChecks.HasValue(LocRimorchioTarga) ? LocRimorchioTarga : Viaggio.RimorchioTarga;

                    // The provenance element is always typed Viaggio and built from the trip's
                    // provenance. The document's Elemento comes from the detail's own five key
                    // parts.
                    documento.ProvenienzaElemento = new Elemento(TipoElemento.Viaggio, Viaggio.ProvenienzaAnno, Viaggio.ProvenienzaFiliale, Viaggio.ProvenienzaNumero, 0);
                    documento.Elemento = new Elemento(dettaglio.Tipo, dettaglio.Anno, dettaglio.Filiale, dettaglio.Numero, dettaglio.NumeroRiga);

                    documento.Segnacolli = new List<Barcode>();
                    documento.Riferimenti = new List<Riferimenti>();

                    // Expected units become Segnacolli. The src value follows the detail type:
                    // Tipo equal to lookup 47883 gives lookup 47885, Tipo equal to 47657 gives
                    // 48621, and any other Tipo leaves src empty.
                    foreach (var codice in dettaglio.UdmPreviste)
                    {
                        string src = "";
                        if (dettaglio.Tipo == StringTable.Lookup(47883))
                        {
                            src = StringTable.Lookup(47885);
                        }

                        if (dettaglio.Tipo == StringTable.Lookup(47657))
                        {
                            src = StringTable.Lookup(48621);
                        }

                        Barcode bc = new Barcode(0, "", codice.CodiceEsterno, dettaglio.Anno, src, codice.UdmNumero);

                        documento.Segnacolli.Add(bc);
                    }

                    // Read units go through the same src rule but end up in Entrata.Barcode rather
                    // than in the document, which keeps expected and read units apart.
                    List<Barcode> barcodeLetti = new();

                    foreach (var udm in dettaglio.UdmLette)
                    {
                        string src = "";
                        if (dettaglio.Tipo == StringTable.Lookup(47883))
                        {
                            src = StringTable.Lookup(47885);
                        }

                        if (dettaglio.Tipo == StringTable.Lookup(47657))
                        {
                            src = StringTable.Lookup(48621);
                        }

                        Barcode bc = new Barcode(0, "", udm.CodiceEsterno, dettaglio.Anno, src, udm.UdmNumero);
                        barcodeLetti.Add(bc);
                    }

                    // The entry wraps the document and takes its location from LocUbicazione and
                    // LocSettore and its count from the saved row's QuantitaTotaleUdm.
                    dettaglio.Entrata = new(documento);
                    dettaglio.Entrata.Barcode = barcodeLetti;
                    dettaglio.Entrata.Ubicazione = LocUbicazione;
                    dettaglio.Entrata.Settore = LocSettore;
                    dettaglio.Entrata.QuantitaUdm = item.QuantitaTotaleUdm;
                }

                // Writes the local back into the list, which is what keeps the field changes above
                // if DettaglioKey is a value type.
                Dettagli[index] = dettaglio;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the detail's saved row number in odlDati, inserts the row when there is none and
    /// updates it otherwise. It then uploads images when asked and marks the detail as saved.
    /// </summary>
    public async Task Salva(DettaglioKey dettaglio, bool salvaImmagini)
    {
        short NumeroRiga = 0;
        foreach (var item in odlDati)
        {
            if (item.DettaglioTipo == dettaglio.Tipo && item.DettaglioAnno == dettaglio.Anno && item.DettaglioFiliale == dettaglio.Filiale && item.DettaglioNumero == dettaglio.Numero && item.DettaglioNumeroRiga == dettaglio.NumeroRiga)
            {
                NumeroRiga = item.NumeroRiga;
                break;
            }
        }

        // A detail without Entrata is sent with a unit quantity of 0.
        int quantita = 0;
        if (dettaglio.Entrata != null)
        {
            quantita = dettaglio.Entrata.QuantitaUdm;
        }

        // A row number of 0 means no saved row matches this key yet.
        if (NumeroRiga == 0)
        {
            if (idOdl != 0)
            {
                // When idOdl is known, passes the highest row number in odlDati, so rows 1, 2 and
                // 5 pass 5. The real number comes back in NumeroRigaInserito.
                NumeroRiga = odlDati.Max(x => x.NumeroRiga);
            }

            InsertRowClient call = new InsertRowClient();
            if (!await call.InsertRowAsync(idOdl, NumeroRiga, Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero, dettaglio.Tipo, dettaglio.Anno, dettaglio.Filiale, dettaglio.Numero, dettaglio.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, dettaglio.AnomaliaCodice, dettaglio.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }

            // The first insert with idOdl 0 sets idOdl, so every later insert and update uses the
            // code the server assigned.
            idOdl = call.CodiceInserimento;
            NumeroRiga = call.NumeroRigaInserito;


            // Recording the new row makes the next Salva on the same key take the update branch
            // instead of inserting again.
            odlDati.Add(
            new()
            {
                NumeroRiga = NumeroRiga,
                DettaglioTipo = dettaglio.Tipo,
                DettaglioAnno = dettaglio.Anno,
                DettaglioFiliale = dettaglio.Filiale,
                DettaglioNumero = dettaglio.Numero,
                DettaglioNumeroRiga = dettaglio.NumeroRiga,
            });

            call = null;
        }
        else
        {
            // Sends the same fields as the insert for a row that already exists, addressed by
            // idOdl and the saved row number.
            OdlElementUpdateService call = new OdlElementUpdateService();
            if (!await call.UpdateOdlElement(idOdl, NumeroRiga, Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero, dettaglio.Tipo, dettaglio.Anno, dettaglio.Filiale, dettaglio.Numero, dettaglio.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, dettaglio.AnomaliaCodice, dettaglio.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }
        }

        if (salvaImmagini)
        {
            // Images are sent against the idOdl and row number resolved above, including a row
            // that was just inserted.
            UploadImagesClient call = new UploadImagesClient();
            await call.UploadImagesAsync(idOdl, NumeroRiga, dettaglio.Immagini);
        }

        // La riga memorizzata non è più da eseguire.
        int indice = Dettagli.FindIndex(d => d.Corrisponde(dettaglio));
        // This step runs only after a successful insert or update, because the earlier returns
        // skip it; a detail whose save failed stays Modificato.
        DettaglioKey salvata = Dettagli[indice];
        salvata.Modificato = false;
        salvata.Confermato = true;
        Dettagli[indice] = salvata;
    }

    /// <summary>
    /// Links one read unit of the detail to a reference string. If the detail has no saved row it
    /// is inserted first; if it already has one, no update is sent.
    /// </summary>
    public async Task SalvaRiferimenti(DettaglioKey dettaglio, int posizione, string riferimento)
    {
        short NumeroRiga = 0;
        foreach (var item in odlDati)
        {
            if (item.DettaglioTipo == dettaglio.Tipo && item.DettaglioAnno == dettaglio.Anno && item.DettaglioFiliale == dettaglio.Filiale && item.DettaglioNumero == dettaglio.Numero && item.DettaglioNumeroRiga == dettaglio.NumeroRiga)
            {
                NumeroRiga = item.NumeroRiga;
                break;
            }
        }

        if (NumeroRiga == 0)
        {
            if (idOdl != 0)
            {
                NumeroRiga = odlDati.Max(x => x.NumeroRiga);
            }

            // The quantity rule matches Salva: Entrata.QuantitaUdm when an entry exists, otherwise
            // 0.
            int quantita = 0;
            if (dettaglio.Entrata != null)
            {
                quantita = dettaglio.Entrata.QuantitaUdm;
            }

            InsertRowClient call = new InsertRowClient();
            // Unlike Salva, the insert takes the trip year, branch and number from the detail's
            // own Viaggio* fields instead of from Viaggio.
            if (!await call.InsertRowAsync(idOdl, NumeroRiga, dettaglio.ViaggioAnno, dettaglio.ViaggioFiliale, dettaglio.ViaggioNumero, dettaglio.Tipo, dettaglio.Anno, dettaglio.Filiale, dettaglio.Numero, dettaglio.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, dettaglio.AnomaliaCodice, dettaglio.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }

            idOdl = call.CodiceInserimento;
            NumeroRiga = call.NumeroRigaInserito;


            // Records the new row in odlDati, as in Salva, so a later Salva on this key updates
            // the row instead of inserting it again.
            odlDati.Add(
            new()
            {
                NumeroRiga = NumeroRiga,
                DettaglioTipo = dettaglio.Tipo,
                DettaglioAnno = dettaglio.Anno,
                DettaglioFiliale = dettaglio.Filiale,
                DettaglioNumero = dettaglio.Numero,
                DettaglioNumeroRiga = dettaglio.NumeroRiga,
            });

            call = null;
        }

        UdmLinkClient link = new UdmLinkClient();
        // posizione indexes UdmLette, so it must lie between 0 and UdmLette.Count - 1.
        await link.LinkUdmAsync(idOdl, NumeroRiga, dettaglio.UdmLette[posizione].UdmNumero, riferimento);
    }
}
