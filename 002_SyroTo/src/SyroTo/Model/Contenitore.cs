namespace SyroTo.Model;

/// <summary>
/// Contenitore letto (ContainerFetcher) o inserito in un documento (ContainerService).
/// </summary>
public struct Contenitore
{
    public string Codice { get; set; }
    public string Descrizione { get; set; }
}

public struct UccEan128Campi
{
}
