/*
 * Static helpers with no shared state. One merges article decoder entries into a caller-owned
 * dictionary. Another maps a code string to another string through table lookups. A third chooses
 * a color from a text value. The last splits a delimited text into a date, a middle part and a
 * final part.
 */
using System;
using System.Collections.Generic;
using Color = Microsoft.Maui.Graphics.Color;

internal class WarehouseHelpers
{
  /// <summary>
  /// Entries are keyed by the (id, codice) pair. A new entry gets the barcode only when it passes
  /// StringChecks.HasValue. For an existing entry, a failing barcode returns early, so eanList is not
  /// merged either.
  /// </summary>
  public static void AddOrMergeDecoder(ref Dictionary<Tuple<int, string>, SyroTo.Model.Magazzino.DecoderArticoli> decoders, int id, string codice, string descrizione, string barcode, List<SyroTo.Model.Magazzino.EanCaratteristica> eanList, string extra1, string extra2)
  {
    // Tuple compares by value, so repeated calls with the same id and codice reach the same entry.
    Tuple<int, string> chiave = new(id, codice);
    if (!decoders.ContainsKey(chiave))
    {
      List<string> barcodes = new();
      if (StringChecks.HasValue(barcode))
        barcodes.Add(barcode);
      SyroTo.Model.Magazzino.DecoderArticoli nuovo = new();
      nuovo.Add(id, codice, descrizione, barcodes, eanList, "", extra1, extra2);
      decoders.Add(chiave, nuovo);
    }
    else
    {
      if (!StringChecks.HasValue(barcode))
        return;

      SyroTo.Model.Magazzino.DecoderArticoli esistente = decoders[chiave];
      // The barcode is appended without checking whether it is already listed, so repeating a call
      // adds it again.
      esistente.Barcode.Add(barcode);
      List<SyroTo.Model.Magazzino.EanCaratteristica> eanCaratteristicaList = new();
      // EAN items already present, by their Equals, are skipped. Duplicates inside eanList itself
      // are all added, because the check looks only at esistente.Ean.
      foreach (SyroTo.Model.Magazzino.EanCaratteristica ean in eanList)
      {
        if (!esistente.Ean.Contains(ean))
          eanCaratteristicaList.Add(ean);
      }
      esistente.Ean.AddRange(eanCaratteristicaList);
      decoders[chiave] = esistente;
    }
  }

  /// <summary>
  /// Only strings of one fixed length are examined. The character at one position selects a group
  /// of candidates, and each candidate is matched exactly against the whole string and mapped to
  /// its paired result. A null string, any other length or no match returns the single fallback
  /// value.
  /// </summary>
  public static string TranslateCode(string codice)
  {
    if (codice != null && codice.Length == StateCodes.ToIndex(5))
    {
      char ch = codice[StateCodes.ToIndex(1)];
      if (ch == StateCodes.ToIndex(238))
      {
        if (codice == StringTable.Lookup(59570))
          return StringTable.Lookup(60606);
        if (codice == StringTable.Lookup(59575))
          return StringTable.Lookup(60426);
      }
      else if (ch == StateCodes.ToIndex(183))
      {
        if (codice == StringTable.Lookup(59576))
          return StringTable.Lookup(59961);
        if (codice == StringTable.Lookup(59581))
          return StringTable.Lookup(60493);
      }
      else
      {
        // Subtracting a base character turns the switch into offsets from it. Only offsets 0, 2
        // and 3 have candidates, and every other offset falls through to the fallback.
        switch (ch - StateCodes.ToIndex(198))
        {
          case 0:
            if (codice == StringTable.Lookup(59940))
              return StringTable.Lookup(60528);
            break;
          case 2:
            if (codice == StringTable.Lookup(59938))
              return StringTable.Lookup(60432);
            if (codice == StringTable.Lookup(59943))
              return StringTable.Lookup(60518);
            break;
          case 3:
            if (codice == StringTable.Lookup(60204))
              return StringTable.Lookup(60442);
            break;
        }
      }
    }
    return StringTable.Lookup(60511);
  }

  public static Color ParseColor(string valore)
  {
    // A null valore matches neither string and gets the status color from ServiceClient.
    return valore == StringTable.Lookup(61315) || valore == StringTable.Lookup(61328) ? Color.FromArgb(StringTable.Lookup(61198)) : ServiceClient.GetColor((ServiceClient.StatoColore)StateCodes.ToIndex(0));
  }

  /// <summary>
  /// The outputs are preset so they stay defined when pieces are missing. testo must not be null,
  /// because Split is called on it.
  /// </summary>
  public static void SplitDateTimeParts(string testo, out DateTime dataOra, out string parteCentrale, out string parteFinale)
  {
    dataOra = SyroTo.Classi.Extensions.DataOra.Blank;
    parteCentrale = "";
    parteFinale = "";
    string[] parti = testo.Split((char)StateCodes.ToIndex(116), (StringSplitOptions)StateCodes.ToIndex(0));
    // Empty pieces are skipped but still count for their position. Pieces [d, m, x, y] give the
    // date from d, m as the middle part and y as the last part, because each later piece
    // overwrites parteFinale.
    for (int i = StateCodes.ToIndex(0); i < parti.Length; i += StateCodes.ToIndex(1))
    {
      string str = parti[i];
      if (StringChecks.HasValue(str))
      {
        if (i == 0)
          dataOra = SyroTo.Classi.Extensions.DataOra.StringToDateTime(str);
        else if (i == StateCodes.ToIndex(1))
          parteCentrale += str;
        else
          parteFinale = str;
      }
    }
  }
}
