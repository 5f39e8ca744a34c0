namespace SyroTo.Model;

public struct Contenitore
{
}

public struct UccEan128Campi
{
}
