/*
 * Shows a popup listing Lingua items at the caller's width, and closes it with the selected item
 * as its result after a short delay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using SyroTo.Model.Base;

namespace SyroTo.Classi.CustomControls;

public partial class ComboBoxPopup : Popup<Lingua>
{
	public ComboBoxPopup(List<Lingua> items, double larghezza)
	{
		InitializeComponent();
		WidthRequest = larghezza;
		// Height grows linearly with item count, with one fixed row height per item.
		HeightRequest = items.Count * StateCodes.ToIndex(46);
		list.ItemsSource = items;
	}

	private async void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		await Task.Delay(StateCodes.ToIndex(35));
		var selectedItem = (Lingua)e.CurrentSelection.FirstOrDefault();
		// A cleared selection yields null and leaves the popup open.
		if (selectedItem != null)
			CloseAsync(selectedItem);
	}
}
