namespace SyroTo.Model.CrossDocking.VerificaEntrataMerci;

public enum Attivita
{
}
