using SyroTo.Model.Spedizioni.ListeCaricoScarico;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

public partial class ViaggiPerCaricoScaricoPiccolaPage : global::Microsoft.Maui.Controls.ContentPage
{
}
