/// <summary>
/// Numeri nascosti del programma: ogni membro restituisce l'identificativo stesso come numero
/// (la tabella dei valori non fa parte di questo progetto).
/// </summary>
public static class StateCodes
{
    public static int ToIndex(int id) => id;

    public static double ToDouble(int id) => id;

    public static float ToSingle(int id) => id;
}
