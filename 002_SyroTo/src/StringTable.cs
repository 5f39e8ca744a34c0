/// <summary>
/// Testi nascosti del programma: Lookup restituisce l'identificativo stesso come testo
/// (la tabella dei testi non fa parte di questo progetto).
/// </summary>
public static class StringTable
{
    public static string Lookup(int id) => id.ToString();
}
