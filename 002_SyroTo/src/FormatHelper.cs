/*
 * Builds display strings from record fields: composite keys, date and decimal texts, an offset
 * label, a report name and a dated note. Every separator, suffix and format string comes from
 * StringTable.Lookup by index, so the output shape depends on that table. Most composers return an
 * empty string when a guard number is zero, and otherwise join numbers first and upper-cased text
 * last. Decimal output passes through FormatDecimalCulture, FormatDecimalByStyle and the current
 * culture, and date output through FormatDateValue. GetReportName reads the shared Globale.Reports
 * list, and no method here writes to it.
 */
using SyroTo.Classi;
using SyroTo.Classi.Extensions;
using System.Globalization;

/// <summary>
/// Holds only static methods, so callers need no instance and no call order.
/// </summary>
internal class FormatHelper
{
    /// <summary>
    /// Builds numero, anno and the upper-cased filiale joined by one separator. For example, numero=12,
    /// anno=3 and filiale="a" give "12", separator, "3", separator, "A". A zero anno returns an
    /// empty string instead of a key.
    /// </summary>
    public static string ComposeKeyedTag(short anno, string filiale, int numero)
    {
        // filiale is upper-cased without a null check, so a null filiale throws once anno is
        // non-zero.
        if (anno == 0)
            return "";

        return
             numero.ToString() +
             StringTable.Lookup(61678) +
             anno.ToString() +
             StringTable.Lookup(61678) +
             filiale.ToUpper();
    }

    /// <summary>
    /// Adds numeroRiga between numero and anno. The first separator differs from the two that follow, so
    /// segment order matters when splitting.
    /// </summary>
    public static string ComposeShortKeyedTag(short anno, string filiale, int numero, short numeroRiga)
    {
        if (anno == 0)
            return "";

        return
             numero.ToString() +
             StringTable.Lookup(61676) +
             numeroRiga.ToString() +
             StringTable.Lookup(61511) +
             anno.ToString() +
             StringTable.Lookup(61511) +
             filiale.ToUpper();
    }

    /// <summary>
    /// A zero azione_ gives an empty string. For example, DO=7, e=2, azione_=5 and char_="b" give
    /// "7", separator 61509, "2", separator 61535, "5", separator 61535, "B". char_ must not be
    /// null.
    /// </summary>
    public static string ComposeIntKeyedTag(short azione_, string char_, int DO, int e)
    {
        if (azione_ == 0)
            return "";

        return
             DO.ToString() +
             StringTable.Lookup(61509) +
             e.ToString() +
             StringTable.Lookup(61535) +
             azione_.ToString() +
             StringTable.Lookup(61535) +
             char_.ToUpper();
    }

    /// <summary>
    /// DO, e and c share one separator, then azione_ and the upper-cased char_ follow with a second
    /// separator. A zero azione_ returns an empty string.
    /// </summary>
    public static string ComposeDoubleShortTag(short azione_, string char_, int DO, short e, short c)
    {
        if (azione_ == 0)
            return "";

        return
             DO.ToString() +
             StringTable.Lookup(61521) +
             e.ToString() +
             StringTable.Lookup(61521) +
             c.ToString() +
             StringTable.Lookup(62242) +
             azione_.ToString() +
             StringTable.Lookup(62242) +
             char_.ToUpper();
    }

    /// <summary>
    /// The guard is azione, not azione_. azione_ is only compared against azioneInv_ to decide
    /// whether a suffix is added.
    /// </summary>
    public static string ComposeConditionalTag(short azione_, short azioneInv_, short azione, string char_, int DO)
    {
        if (azione == 0)
            return "";

        string Testo_ = "";

        // The suffix wraps azioneInv_ only when it is non-zero and differs from azione_. For
        // example, azione_=3 with azioneInv_=3 or 0 adds nothing, while azioneInv_=4 adds the
        // wrapped "4" after char_.
        if (azioneInv_ != 0)
        {
            if (azioneInv_ != azione_)
            {
                Testo_ = StringTable.Lookup(62178) + azioneInv_.ToString() + StringTable.Lookup(62857);
            }
        }

        return
             DO.ToString() +
             StringTable.Lookup(62919) +
             azione.ToString() +
             StringTable.Lookup(62919) +
             char_.ToUpper() +
             Testo_;
    }

    /// <summary>
    /// Follows ComposeConditionalTag but puts c between DO and azione. Its separators and suffix
    /// wrappers come from different table entries.
    /// </summary>
    public static string ComposeConditionalShortTag(short azione_, short azioneInv_, short azione, string char_, int DO, short c)
    {
        if (azione == 0)
            return "";

        string Testo_ = "";

        if (azioneInv_ != 0)
        {
            if (azioneInv_ != azione_)
            {
                Testo_ = StringTable.Lookup(62759) + azioneInv_.ToString() + StringTable.Lookup(62785);
            }
        }

        return
             DO.ToString() + StringTable.Lookup(62636) +
             c.ToString() + StringTable.Lookup(62630) + azione.ToString() + StringTable.Lookup(62630) +
             char_.ToUpper() +
             Testo_;
    }


    /// <summary>
    /// Same shape as ComposeConditionalShortTag, with the int e in the place of c.
    /// </summary>
    public static string ComposeConditionalIntTag(short azione_, short azioneInv_, short azione, string char_, int DO, int e)
    {
        if (azione == 0)
            return "";

        string Testo_ = "";

        if (azioneInv_ != 0)
        {
            if (azioneInv_ != azione_)
            {
                Testo_ = StringTable.Lookup(62654) + azioneInv_.ToString() + StringTable.Lookup(62643);
            }
        }

        return
             DO.ToString() + StringTable.Lookup(62698) +
             e.ToString() + StringTable.Lookup(62689) + azione.ToString() + StringTable.Lookup(62689) +
             char_.ToUpper() +
             Testo_;
    }

    /// <summary>
    /// Puts both e and c after DO with one separator, and then azione and char_ with another. It
    /// adds the same conditional azioneInv_ suffix as the other conditional composers.
    /// </summary>
    public static string ComposeExtendedTag(short azione_, short azioneInv_, short azione, string char_, int DO, short e, short c)
    {
        if (azione == 0)
            return "";

        string Testo_ = "";

        if (azioneInv_ != 0)
        {
            if (azioneInv_ != azione_)
            {
                Testo_ = StringTable.Lookup(62668) + azioneInv_.ToString() + StringTable.Lookup(62512);
            }
        }

        return
             DO.ToString() + StringTable.Lookup(62518) +
             e.ToString() + StringTable.Lookup(62518) + c.ToString() + StringTable.Lookup(62516) + azione.ToString() + StringTable.Lookup(62516) +
             char_.ToUpper() +
             Testo_;

    }

    /// <summary>
    /// Unlike the other composers, this guard is DO. campo_ is appended last as given, not
    /// upper-cased, with the same separator used between every segment.
    /// </summary>
    public static string ComposeStringTag(string campo_, short azione, string char_, int DO)
    {
        if (DO == 0)
            return "";

        return
              DO.ToString() + StringTable.Lookup(62474) +
              azione.ToString() + StringTable.Lookup(62474) +
             char_.ToUpper() + StringTable.Lookup(62474) + campo_;

    }


    /// <summary>
    /// campo_ never appears in the output. It only selects which table text ends the string.
    /// </summary>
    public static string ComposeOptionalTag(string campo_, short azione, string char_, int DO, short STATO)
    {
        if (azione == 0)
            return "";

        // This default text is used unless campo_ equals entry 63369 exactly, which is a
        // case-sensitive string comparison.
        string TESTO_ = StringTable.Lookup(62472);

        if (campo_ == StringTable.Lookup(63369))
            TESTO_ = StringTable.Lookup(63375);

        // A zero STATO gives four segments. A non-zero STATO is inserted after DO behind its own
        // separator, which gives five segments.
        if (STATO == 0)
        {
            return
                  DO.ToString() + StringTable.Lookup(63460) +
                  azione.ToString() + StringTable.Lookup(63460) +
                 char_.ToUpper() + StringTable.Lookup(63460) + TESTO_;
        }
        else
        {
            return
                  DO.ToString() +
                  StringTable.Lookup(63482) +
                  STATO.ToString() + StringTable.Lookup(63460) +
                  azione.ToString() + StringTable.Lookup(63460) +
                 char_.ToUpper() + StringTable.Lookup(63460) +
                 TESTO_;
        }
    }

    /// <summary>
    /// Passes false for both flags, so the result is never empty and uses the unabbreviated format.
    /// </summary>
    public static string FormatDateDefault(DateTime valore)
    {
        return FormatDateValue(valore, false, false);
    }

    /// <summary>
    /// Sets only bSenzaOre. bAbbreviato stays false, so this still uses the unabbreviated format.
    /// </summary>
    public static string FormatDateWithFlag(DateTime valore, bool bSenzaOre)
    {
        return FormatDateValue(valore, false, bSenzaOre);
    }

    /// <summary>
    /// bSenzaOre only decides whether a date rejected by Immessa returns an empty string. It does
    /// not change the format. bAbbreviato chooses between the two format strings.
    /// </summary>
    public static string FormatDateValue(DateTime valore, bool bAbbreviato, bool bSenzaOre)
    {
        if (bSenzaOre && valore.Immessa() == false)
            return "";

        if ((bAbbreviato == false))
        {
            return valore.ToString(StringTable.Lookup(63435));
        }
        else
        {
            return valore.ToString(StringTable.Lookup(63443));
        }
    }
    /// <summary>
    /// A zero anno gives an empty string. Otherwise StateCodes.ToIndex(256) is subtracted from
    /// anno, and the result is formatted with table entry 63345 before numero is joined.
    /// </summary>
    public static string FormatOffsetLabel(short anno, string filiale, int numero)
    {
        if (anno == 0)
            return "";

        // filiale sits between the offset year and numero only when StringChecks.HasValue accepts it.
        // Otherwise the label has two segments.
        if (StringChecks.HasValue(filiale))
            return
                (anno - StateCodes.ToIndex(256)).ToString(StringTable.Lookup(63345)) + StringTable.Lookup(63348) +
                 filiale +
                 StringTable.Lookup(63348) + numero.ToString();

        return
             (anno - StateCodes.ToIndex(256)).ToString(StringTable.Lookup(63345)) + StringTable.Lookup(63348)
             + numero.ToString();
    }

    public static string JoinWithSeparatorIfPresent(string magazzino, string testo, string campo)
    {

        // When testo is accepted, the result is testo, separator and campo. Otherwise campo comes
        // back unchanged. magazzino does not affect the result.
        if (StringChecks.HasValue(testo))
            return testo + StringTable.Lookup(63306) + campo;
        return campo;
    }
    public static string GetReportName(int codice)
    {
        if (codice == 0) return StringTable.Lookup(63108);
        // The first report with a matching code and a name accepted by StringChecks.HasValue wins. Later
        // duplicates are ignored.
        foreach (var item in Globale.Reports)
        {
            if (item.Codice == codice && StringChecks.HasValue(item.PersonalizzatoNome))
            {
                // A non-zero PersonalizzatoSocieta adds a table suffix to the custom name.
                if (item.PersonalizzatoSocieta == 0)
                    return item.PersonalizzatoNome;
                return item.PersonalizzatoNome + StringTable.Lookup(63124);
            }
        }
        return StringTable.Lookup(63010);
    }

    /// <summary>
    /// Zero with svuota gives an empty string. Zero without svuota gives a fixed table text instead
    /// of a formatted zero. Non-zero values use 2 grouped decimals in the current culture plus a
    /// suffix.
    /// </summary>
    public static string FormatDecimalAmount(bool svuota, decimal valore)
    {
        if (svuota && valore == 0)
            return "";
        if (valore != 0)
            return FormatDecimalCulture(valore, 2, false, true) + StringTable.Lookup(63028);
        return StringTable.Lookup(63076);
    }
    /// <summary>
    /// Same logic as FormatDecimalAmount, but it uses other table entries for the suffix and for
    /// the zero text.
    /// </summary>
    public static string FormatDecimalAmountAlt(bool svuota, decimal valore)
    {
        if (svuota && valore == 0)
            return "";
        if (valore != 0)
            return FormatDecimalCulture(valore, 2, false, true) + StringTable.Lookup(63103);
        return StringTable.Lookup(63093);
    }
    /// <summary>
    /// Same logic, with 4 decimals and its own suffix and zero text.
    /// </summary>
    public static string FormatDecimalPercent(bool svuota, decimal valore)
    {
        if (svuota && valore == 0)
            return "";
        if (valore != 0)
            return FormatDecimalCulture(valore, 4, false, true) + StringTable.Lookup(63904);
        return StringTable.Lookup(63908);
    }

    /// <summary>
    /// Passes svuotaZero false, so a zero is formatted and never blanked.
    /// </summary>
    public static string FormatDecimalDefault(decimal valore, byte nDecimali)
    {
        return FormatDecimalGrouped(valore, nDecimali, false);
    }

    public static string FormatDecimalGrouped(decimal valore, byte nDecimali, bool svuotaZero)
    {
        return FormatDecimalCulture(valore, nDecimali, svuotaZero, true);
    }
    public static string FormatDecimalCulture(decimal valore, byte nDecimali, bool svuotaZero, bool FormatNumber)
    {
        return FormatDecimalByStyle(valore, nDecimali, svuotaZero, FormatNumber, CultureInfo.CurrentCulture);
    }
    public static string FormatDecimalByStyle(decimal valore, byte nDecimali, bool svuotaZero, bool FormatNumber, CultureInfo CURRCULTURE)
    {
        string res_ = "";
        // The empty result is returned only when valore is zero and svuotaZero is true.
        if (valore != 0 || svuotaZero == false)
        {
            if (FormatNumber)
            {
                res_ = nDecimali switch
                {
                    0 => valore.ToString(StringTable.Lookup(63892), CURRCULTURE),
                    1 => valore.ToString(StringTable.Lookup(63971), CURRCULTURE),
                    2 => valore.ToString(StringTable.Lookup(63622), CURRCULTURE),
                    3 => valore.ToString(StringTable.Lookup(63634), CURRCULTURE),
                    4 => valore.ToString(StringTable.Lookup(63725), CURRCULTURE),
                    5 => valore.ToString(StringTable.Lookup(63743), CURRCULTURE),
                    6 => valore.ToString(StringTable.Lookup(63694), CURRCULTURE),
                    7 => valore.ToString(StringTable.Lookup(63534), CURRCULTURE),
                    8 => valore.ToString(StringTable.Lookup(63491), CURRCULTURE),
                    _ => valore.ToString(StringTable.Lookup(63892), CURRCULTURE),
                };
                return res_;
            }

            res_ = nDecimali switch
            {
                0 => valore.ToString(StringTable.Lookup(63609), CURRCULTURE),
                1 => valore.ToString(StringTable.Lookup(63553), CURRCULTURE),
                2 => valore.ToString(StringTable.Lookup(64428), CURRCULTURE),
                3 => valore.ToString(StringTable.Lookup(64399), CURRCULTURE),
                4 => valore.ToString(StringTable.Lookup(64489), CURRCULTURE),
                5 => valore.ToString(StringTable.Lookup(64457), CURRCULTURE),
                6 => valore.ToString(StringTable.Lookup(64296), CURRCULTURE),
                7 => valore.ToString(StringTable.Lookup(64268), CURRCULTURE),
                8 => valore.ToString(StringTable.Lookup(64378), CURRCULTURE),
                _ => valore.ToString(StringTable.Lookup(63609), CURRCULTURE),
            };
            return res_;
        }
        return res_;
    }

    /// <summary>
    /// ToShortDateString uses the current culture, so the date part of the note follows the
    /// thread's regional settings.
    /// </summary>
    public static string BuildDateNote(DateTime DATE, string NOTE_, string NOMINATIVO)
    {
        string res_ = "";

        // The name and its separator are prefixed only when StringChecks.HasValue accepts it. NOTE_ is
        // always appended, even when empty.
        if (StringChecks.HasValue(NOMINATIVO))
            res_ = NOMINATIVO + StringTable.Lookup(64231);
        res_ += NOTE_;

        // The separator and the date are appended only when Immessa accepts DATE. Otherwise the
        // result ends with NOTE_.
        if (DATE.Immessa())
        {
            res_ += StringTable.Lookup(64197) + DATE.ToShortDateString();
        }

        return res_;
    }
}
