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
    /// Builds the working list for the trip: reference elements, external codes, one DettaglioKey
    /// per load/unload, then merges in rows already saved for the trip. Any failed read returns
    /// false and leaves the lists partly filled.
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

        ContenutiBarcode = callAll.LstCodiciEsterni;

        foreach (var item in callAll.LstCarichiScarichi)
        {
            DettaglioKey bbe = new DettaglioKey();
            bbe.ViaggioAnno = Viaggio.Anno;
            bbe.ViaggioFiliale = Viaggio.Filiale;
            bbe.ViaggioNumero = Viaggio.Numero;
            bbe.d = item.OdlNumeroRiga;
            // Provenance fields are filled only for elements belonging to the trip; other rows get
            // empty text and zero, so the unit match below pairs them with units recorded under
            // zero provenance.
            bbe.e = item.ElementoDelViaggio ? Viaggio.ProvenienzaTipo : "";
            bbe.ProvenienzaAnno = (short)(item.ElementoDelViaggio ? Viaggio.ProvenienzaAnno : 0);
            bbe.ProvenienzaFiliale = item.ElementoDelViaggio ? Viaggio.ProvenienzaFiliale : "";
            bbe.ProvenienzaNumero = item.ElementoDelViaggio ? Viaggio.ProvenienzaNumero : 0;
            bbe.CausaleCodice = Viaggio.CausaleCodice;
            bbe.j = Viaggio.CausaleDescrizione;
            bbe.k = Viaggio.Descrizione;
            bbe.l = Viaggio.Data;
            bbe.m = Viaggio.CorrispondenteCodice;
            bbe.n = Viaggio.CorrispondenteRagioneSociale;
            bbe.o = Viaggio.AssegnatoOperatore1;
            bbe.p = Viaggio.MotriceNumeroInterno;
            bbe.q = Viaggio.MotriceTarga;
            bbe.r = Viaggio.RimorchioNumeroInterno;
            bbe.s = Viaggio.RimorchioTarga;
            bbe.t = Viaggio.VettoreCodice;
            bbe.u = Viaggio.VettoreRagioneSociale;
            bbe.v = Viaggio.AutistaSede;
            bbe.w = Viaggio.AutistaCodice;
            bbe.x = Viaggio.Autista;
            bbe.Tipo = item.ElementoTipo;
            bbe.Anno = item.ElementoAnno;
            bbe.Filiale = item.ElementoFiliale;
            bbe.Numero = item.ElementoNumero;
            bbe.NumeroRiga = item.ElementoNumeroRiga;
            bbe.ad = item.Carico;
            bbe.ae = item.Scarico;
            bbe.Cliente = item.Cliente;
            bbe.ag = item.Ddt;
            bbe.ah = item.Merci;
            bbe.UdmLette = new List<NumeroCodice>();
            bbe.UdmPreviste = new List<NumeroCodice>();
            bbe.AnomaliaCodice = "";
            bbe.Immagini = new List<byte[]>();
            bbe.Presente = true;
            bbe.Entrata = null;
            bbe.ap = item.MovimentoPresente;
            bbe.aq = item.ElementoDelViaggio;

            // A unit belongs to this row only when provenance (Provenienza*) and all five detail-key
            // parts match; matching units go into UdmPreviste, while UdmLette holds units already stored on a
            // saved row.
            foreach (var udm in callAll.LstUdms)
            {
                if (udm.Anno == bbe.ProvenienzaAnno && udm.Filiale == bbe.ProvenienzaFiliale && udm.Numero == bbe.ProvenienzaNumero && udm.DettaglioTipo == bbe.Tipo && udm.DettaglioAnno == bbe.Anno && udm.DettaglioFiliale == bbe.Filiale && udm.DettaglioNumero == bbe.Numero && udm.DettaglioNumeroRiga == bbe.NumeroRiga)
                {
                    NumeroCodice num = new NumeroCodice();
                    num.UdmNumero = udm.Udm;
                    num.CodiceEsterno = udm.CodiceEsterno;
                    bbe.UdmPreviste.Add(num);
                }
            }

            Dettagli.Add(bbe);
        }

        OdlItemService call = new OdlItemService();
        if (!await call.LoadItems(Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero))
        {
            await ServiceClient.rispostaServer(call.RispostaWs);
            return false;
        }

        foreach (var item in call.Items)
        {
            // The code of the first saved row is taken as the header code for the whole trip;
            // later saves reuse it and only a new insert replaces it.
            if (idOdl == 0)
            {
                idOdl = item.Codice;
            }

            // Every saved row is recorded with its row number so Salva and SalvaRiferimenti can
            // tell update from insert by the detail key.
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

            // A row with no element type carries only the tractor and trailer data for the trip;
            // the last such row wins, and these values are sent with every later save.
            if (!StringChecks.HasValue(item.ElementoTipo))
            {
                LocMotriceNumeroInterno = item.MotriceNumeroInterno;
                LocMotriceTarga = item.MotriceTarga;
                LocRimorchioNumeroInterno = item.RimorchioNumeroInterno;
                LocRimorchioTarga = item.RimorchioTarga;
            }
            else
            {
                // Linear search on the five-part detail key; the first match is used if several
                // rows share a key.
                int index = -1;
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

                DettaglioKey bbe = new DettaglioKey();

                // A saved row with no matching load/unload still gets an entry, built from the
                // first element's trip data, so First() throws when the trip returned no loads or
                // unloads.
                if (index == -1)
                {
                    bbe.ViaggioAnno = Dettagli.First().ViaggioAnno;
                    bbe.ViaggioFiliale = Dettagli.First().ViaggioFiliale;
                    bbe.ViaggioNumero = Dettagli.First().ViaggioNumero;
                    bbe.d = 0;
                    bbe.CausaleCodice = Dettagli.First().CausaleCodice;
                    bbe.ProvenienzaAnno = 0;
                    bbe.ProvenienzaFiliale = "";
                    bbe.ProvenienzaNumero = 0;
                    bbe.Tipo = StringTable.Lookup(47917);
                    bbe.Anno = (short)DateTime.Now.Year;
                    bbe.Filiale = "";
                    bbe.Numero = 0;
                    bbe.NumeroRiga = 0;
                    bbe.Immagini = new List<byte[]>();
                    bbe.Presente = true;
                    bbe.UdmPreviste = new List<NumeroCodice>();
                    bbe.UdmLette = new List<NumeroCodice>();
                    bbe.ap = false;
                    bbe.aq = false;

                    Dettagli.Add(bbe);
                    index = Dettagli.Count - 1;
                }

                // Fields are then set on the list entry's own value, so new and existing entries
                // are handled the same way.
                bbe = Dettagli[index];

                bbe.AnomaliaCodice = item.AnomaliaCodice;
                // The saved presence flag and issue code replace the defaults set while building
                // the list.
                bbe.Presente = item.Presente;
                bbe.Confermato = true;

                item.LstUdm.ForEach(udm =>
                {
                    // Units already extracted are left out, so only units still on the row show as
                    // linked.
                    if (!udm.Estratto)
                    {
                        bbe.UdmLette.Add(new()
                        {
                            UdmNumero = udm.Numero,
                            CodiceEsterno = udm.CodiceEsterno,
                        });
                    }
                });

                item.LstImmagini.ForEach(img =>
                {
                    bbe.Immagini.Add(img);
                });


                // A handling-unit document is built only when the saved row reports a unit count;
                // otherwise Entrata stays as set earlier, null for rows built in this method.
                if (item.QuantitaTotaleUdm != 0)
                {
                    OrdineDiLavoroDocumento dl = new OrdineDiLavoroDocumento();

                    dl.OdlDettagliDefiniti = true;
                    dl.OdlAnno = Viaggio.Anno;
                    dl.OdlFiliale = Viaggio.Filiale;
                    dl.OdlNumero = Viaggio.Numero;
                    dl.OdlNumeroRiga = 0;

                    dl.OdlCausaleCodice = Viaggio.CausaleCodice;

                    dl.OdlElemento = new Elemento();
                    dl.OdlDescrizione = Viaggio.Descrizione;

                    dl.OdlData = Viaggio.Data;

                    dl.OdlMerci = new List<Merce>();

                    dl.OdlBarcodes = new List<Barcode>();

                    dl.Tipo = bbe.Tipo;
                    dl.Vettore = Viaggio.VettoreRagioneSociale;
                    dl.Autista = Viaggio.Autista;
                    // Plates read from the trip's vehicle row take priority; the trip header
                    // values are used only when those are empty.
                    dl.MotriceTarga = StringChecks.HasValue(LocMotriceTarga) ? LocMotriceTarga : Viaggio.MotriceTarga;
                    dl.RimorchioTarga = StringChecks.HasValue(LocRimorchioTarga) ? LocRimorchioTarga : Viaggio.RimorchioTarga;

                    dl.ProvenienzaElemento = new Elemento(TipoElemento.Viaggio, Viaggio.ProvenienzaAnno, Viaggio.ProvenienzaFiliale, Viaggio.ProvenienzaNumero, 0);
                    dl.Elemento = new Elemento(bbe.Tipo, bbe.Anno, bbe.Filiale, bbe.Numero, bbe.NumeroRiga);

                    dl.Segnacolli = new List<Barcode>();
                    dl.Riferimenti = new List<Riferimenti>();

                    foreach (var codice in bbe.UdmPreviste)
                    {
                        // The barcode source depends on the element type; types matching neither
                        // lookup get an empty source.
                        string src = "";
                        if (bbe.Tipo == StringTable.Lookup(47883))
                        {
                            src = StringTable.Lookup(47885);
                        }

                        if (bbe.Tipo == StringTable.Lookup(47657))
                        {
                            src = StringTable.Lookup(48621);
                        }

                        Barcode bc = new Barcode(0, "", codice.CodiceEsterno, bbe.Anno, src, codice.UdmNumero);

                        dl.Segnacolli.Add(bc);
                    }

                    // Reference-element units become Segnacolli on the document, while the row's
                    // own units become its Barcode list.
                    List<Barcode> b = new();

                    foreach (var udm in bbe.UdmLette)
                    {
                        string src = "";
                        if (bbe.Tipo == StringTable.Lookup(47883))
                        {
                            src = StringTable.Lookup(47885);
                        }

                        if (bbe.Tipo == StringTable.Lookup(47657))
                        {
                            src = StringTable.Lookup(48621);
                        }

                        Barcode bc = new Barcode(0, "", udm.CodiceEsterno, bbe.Anno, src, udm.UdmNumero);
                        b.Add(bc);
                    }

                    bbe.Entrata = new(dl);
                    bbe.Entrata.Barcode = b;
                    bbe.Entrata.Ubicazione = LocUbicazione;
                    bbe.Entrata.Settore = LocSettore;
                    bbe.Entrata.QuantitaUdm = item.QuantitaTotaleUdm;
                }

                // Writes the entry back in case DettaglioKey is a value type, where the edits
                // above would otherwise be lost.
                Dettagli[index] = bbe;
            }
        }

        return true;
    }

    /// <summary>
    /// Inserts the row on the first save of a detail key and updates it afterwards; photos are
    /// uploaded only after a successful insert or update.
    /// </summary>
    public async Task Salva(DettaglioKey p, bool salvaImmagini)
    {
        short NumeroRiga = 0;
        foreach (var item in odlDati)
        {
            if (item.DettaglioTipo == p.Tipo && item.DettaglioAnno == p.Anno && item.DettaglioFiliale == p.Filiale && item.DettaglioNumero == p.Numero && item.DettaglioNumeroRiga == p.NumeroRiga)
            {
                NumeroRiga = item.NumeroRiga;
                break;
            }
        }

        int quantita = 0;
        if (p.Entrata != null)
        {
            quantita = p.Entrata.QuantitaUdm;
        }

        // Zero means no saved row has this key yet, since row numbers taken from saved rows are
        // used as real keys.
        if (NumeroRiga == 0)
        {
            // With a header already present, the current highest row number is passed so the
            // insert can place the new row after it; with no header, zero is sent.
            if (idOdl != 0)
            {
                NumeroRiga = odlDati.Max(x => x.NumeroRiga);
            }

            InsertRowClient call = new InsertRowClient();
            if (!await call.InsertRowAsync(idOdl, NumeroRiga, Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero, p.Tipo, p.Anno, p.Filiale, p.Numero, p.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, p.AnomaliaCodice, p.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }

            // The header code and row number returned by the insert are kept so later saves of the
            // same key update instead of inserting again.
            idOdl = call.CodiceInserimento;
            NumeroRiga = call.NumeroRigaInserito;


            odlDati.Add(
            new()
            {
                NumeroRiga = NumeroRiga,
                DettaglioTipo = p.Tipo,
                DettaglioAnno = p.Anno,
                DettaglioFiliale = p.Filiale,
                DettaglioNumero = p.Numero,
                DettaglioNumeroRiga = p.NumeroRiga,
            });

            call = null;
        }
        else
        {
            OdlElementUpdateService call = new OdlElementUpdateService();
            if (!await call.UpdateOdlElement(idOdl, NumeroRiga, Viaggio.Anno, Viaggio.Filiale, Viaggio.Numero, p.Tipo, p.Anno, p.Filiale, p.Numero, p.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, p.AnomaliaCodice, p.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }
        }

        if (salvaImmagini)
        {
            UploadImagesClient call = new UploadImagesClient();
            // The upload result is not checked; a failed upload leaves the row saved without
            // photos.
            await call.UploadImagesAsync(idOdl, NumeroRiga, p.Immagini);
        }

        // La riga memorizzata non è più da eseguire.
        int indice = Dettagli.FindIndex(d => d.Corrisponde(p));
        DettaglioKey salvata = Dettagli[indice];
        salvata.Modificato = false;
        salvata.Confermato = true;
        Dettagli[indice] = salvata;
    }

    /// <summary>
    /// Links a unit reference at the given position to the row for this key, first inserting the
    /// row if the key has none, so a link always has a row to attach to.
    /// </summary>
    public async Task SalvaRiferimenti(DettaglioKey p, int posizione, string riferimento)
    {
        short NumeroRiga = 0;
        foreach (var item in odlDati)
        {
            if (item.DettaglioTipo == p.Tipo && item.DettaglioAnno == p.Anno && item.DettaglioFiliale == p.Filiale && item.DettaglioNumero == p.Numero && item.DettaglioNumeroRiga == p.NumeroRiga)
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

            int quantita = 0;
            if (p.Entrata != null)
            {
                quantita = p.Entrata.QuantitaUdm;
            }

            InsertRowClient call = new InsertRowClient();
            // Trip year, branch and number come from the key here, where Salva takes them from
            // Viaggio; for list entries both hold the same values.
            if (!await call.InsertRowAsync(idOdl, NumeroRiga, p.ViaggioAnno, p.ViaggioFiliale, p.ViaggioNumero, p.Tipo, p.Anno, p.Filiale, p.Numero, p.NumeroRiga, LocMotriceNumeroInterno, LocMotriceTarga, LocRimorchioNumeroInterno, LocRimorchioTarga, quantita, p.AnomaliaCodice, p.Presente))
            {
                await ServiceClient.rispostaServer(call.RispostaWs);
                return;
            }

            idOdl = call.CodiceInserimento;
            NumeroRiga = call.NumeroRigaInserito;


            odlDati.Add(
            new()
            {
                NumeroRiga = NumeroRiga,
                DettaglioTipo = p.Tipo,
                DettaglioAnno = p.Anno,
                DettaglioFiliale = p.Filiale,
                DettaglioNumero = p.Numero,
                DettaglioNumeroRiga = p.NumeroRiga,
            });

            call = null;
        }

        UdmLinkClient link = new UdmLinkClient();
        // Runs only when a row number exists; a failed insert returns before any link is made.
        await link.LinkUdmAsync(idOdl, NumeroRiga, p.UdmLette[posizione].UdmNumero, riferimento);
    }
}
