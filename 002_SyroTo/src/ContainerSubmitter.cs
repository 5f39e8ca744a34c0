/*
 * Posts a list of containers with a scope to a web service and reports whether the service
 * accepted them. SubmitContainers wraps a SubmitRequest, filled from the global company and user
 * values, as JSON inside a ProxyRequest with the proxy token. It sends this to an endpoint read
 * from StringTable. A false result leaves its reason in RispostaWs.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.CrossDocking.Enums;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class ContainerSubmitter
{
    private string endpoint = StringTable.Lookup(58286);
    /// <summary>
    /// Only the failure paths write this, so after a false result it holds that failure's message.
    /// </summary>
    private string risposta = "";
    public string RispostaWs => this.risposta;
    internal async Task<bool> SubmitContainers(Ambito scope, List<Contenitore> containers)
    {
        var body = new SubmitRequest
        {
            Societa = Globale.Societa,
            Utente = Globale.Utente,
            Ambito = scope,
            ListaUdm = containers
        };
        ResponseBody<SubmitResult> responseBody = await ServiceClient.PostAsync<SubmitResult>(endpoint, new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        });
        // Esito false means the envelope itself failed, so its Errore text is kept and the service
        // result is not read.
        if (!responseBody.Esito)
        {
            risposta = responseBody.Errore;
            return false;
        }
        SubmitResult response = responseBody.Response;
        // Response is a struct, so it needs no null check; a default instance has Errore false and
        // counts as success.
        if (!response.Errore)
        {
            return true;
        }
        // With description "X" and command "Y", the message is "X", then the looked-up text, then
        // "Y". C# concatenation treats a null part as empty.
        risposta = response.ErroreDescrizione + StringTable.Lookup(57802) + response.ErroreComando;
        return false;
    }
    /// <summary>
    /// Newtonsoft writes its public properties by name, so Societa, Utente, Ambito and ListaUdm
    /// become the JSON keys.
    /// </summary>
    private struct SubmitRequest
    {
        private short societa;
        private string utente;
        private Ambito ambito;
        private List<Contenitore> listaUdm;
        public short Societa
        {
            readonly get
            {
                return this.societa;
            }
            set
            {
                this.societa = value;
            }
        }
        public string Utente
        {
            readonly get
            {
                return this.utente;
            }
            set
            {
                this.utente = value;
            }
        }
        public Ambito Ambito
        {
            readonly get
            {
                return this.ambito;
            }
            set
            {
                this.ambito = value;
            }
        }
        public List<Contenitore> ListaUdm
        {
            readonly get
            {
                return this.listaUdm;
            }
            set
            {
                this.listaUdm = value;
            }
        }
    }
    private struct SubmitResult
    {
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public bool Errore
        {
            readonly get
            {
                return this.errore;
            }
            set
            {
                this.errore = value;
            }
        }
        public string ErroreDescrizione
        {
            readonly get
            {
                return this.erroreDescrizione;
            }
            set
            {
                this.erroreDescrizione = value;
            }
        }
        public string ErroreComando
        {
            readonly get
            {
                return this.erroreComando;
            }
            set
            {
                this.erroreComando = value;
            }
        }
    }
}
