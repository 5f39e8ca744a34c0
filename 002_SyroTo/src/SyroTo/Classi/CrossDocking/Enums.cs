namespace SyroTo.Classi.CrossDocking.Enums;

public enum TipoOrdine
{
}

public enum CalcoloResiduo
{
}

public enum Ambito
{
}
