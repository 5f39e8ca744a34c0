using System.Runtime.CompilerServices;
using CyreNia.Magazzino.Mobile.Library.Base.Structs;

/// <summary>
/// Testi dell'interfaccia nella lingua dell'operatore: ogni voce restituisce la traduzione caricata
/// con Caricavocabolario oppure, se manca, la propria chiave.
/// </summary>
public static class Labels
{
    private static Dictionary<string, string> _Vocabolario = new Dictionary<string, string>();

    /// <summary>
    /// Sostituisce il vocabolario con le traduzioni ricevute dal web service.
    /// </summary>
    public static void Caricavocabolario(TraduzioniApp traduzioni)
    {
        _Vocabolario = new Dictionary<string, string>(traduzioni ?? new TraduzioniApp());
    }

    /// <summary>
    /// Il testo con i segnaposto {0}, {1}... sostituiti dai valori.
    /// </summary>
    public static string Format(string testo, params string[] valori) => valori.Length == 0 ? testo : string.Format(testo, valori);

    private static string Testo([CallerMemberName] string chiave = "") => _Vocabolario.TryGetValue(chiave, out string? testo) ? testo : chiave;

    #region "Voci"

    public static string Anno_Filiale_Numero => Testo();
    public static string Associa_Stampante => Testo();
    public static string Attrezzature => Testo();
    public static string Barcode => Testo();
    public static string Barcode_AddIn => Testo();
    public static string CONFERMA_ALLOCAZIONE => Testo();
    public static string Calcola_Ubicazione => Testo();
    public static string Cambia_Magazzino_Attrezzatura => Testo();
    public static string Caratteristiche => Testo();
    public static string Carico => Testo();
    public static string Causale_Trasferimento_Non_Valorizzata_Configurazione => Testo();
    public static string Cliente => Testo();
    public static string Conferma => Testo();
    public static string Contatore => Testo();
    public static string Continua => Testo();
    public static string Corrispondente => Testo();
    public static string Debug_Elenco => Testo();
    public static string Deposita_Tutto => Testo();
    public static string Depositare => Testo();
    public static string Destinatario => Testo();
    public static string Elemento => Testo();
    public static string Eliminare_Tutte_Letture_Effettuate => Testo();
    public static string Esegui => Testo();
    public static string Esterno => Testo();
    public static string Fine => Testo();
    public static string Info_Giac => Testo();
    public static string Invia => Testo();
    public static string Invio_Barcode_Asssistenza_A_Velvotra => Testo();
    public static string MEMORIZZA => Testo();
    public static string MERCI => Testo();
    public static string Magazzini => Testo();
    public static string Magazzino => Testo();
    public static string Memorizzazione_Deposito_Tutto => Testo();
    public static string Merce => Testo();
    public static string Mittente => Testo();
    public static string Nessuna => Testo();
    public static string Nr_Di_Totale => Testo();
    public static string Numero => Testo();
    public static string Numero_Copie => Testo();
    public static string Peso => Testo();
    public static string Prosegui => Testo();
    public static string Prov => Testo();
    public static string Quantita_Udm => Testo();
    public static string RIFERIMENTI => Testo();
    public static string Report => Testo();
    public static string Richiesto => Testo();
    public static string Rimorchio => Testo();
    public static string Riporta => Testo();
    public static string Ritiro => Testo();
    public static string Scarico => Testo();
    public static string Selezione_Anomalia => Testo();
    public static string Selezione_Deposito => Testo();
    public static string Selezione_Settore => Testo();
    public static string Settore => Testo();
    public static string Spedizioni => Testo();
    public static string Stampe_Udm => Testo();
    public static string Stato => Testo();
    public static string Suona_Avvertimento => Testo();
    public static string Suona_Errore => Testo();
    public static string Suona_Ok => Testo();
    public static string Suoni => Testo();
    public static string Tipo => Testo();
    public static string Tot_Peso => Testo();
    public static string Trasferimento => Testo();
    public static string Trasferimento_Udm => Testo();
    public static string UDMS => Testo();
    public static string Ubicazione => Testo();
    public static string Ubicazione_Temporanea_Non_Impostata => Testo();
    public static string Udm => Testo();
    public static string Vettore => Testo();
    public static string Viaggio => Testo();
    public static string Volume => Testo();

    #endregion
}
