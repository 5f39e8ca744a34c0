// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// ShowPopupAsync, which shows a popup as a modal page and ends when the popup closes.
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;

namespace CommunityToolkit.Maui.Extensions;

/// <summary>Shows popups over a page.</summary>
public static class PopupExtensions
{
	/// <summary>Pushes <paramref name="view"/>, framed as <paramref name="options"/> say, as a modal page on
	/// <paramref name="page"/>'s navigation. The task ends when the popup closes: with the result given to
	/// <see cref="Popup{T}.CloseAsync(T, CancellationToken)"/>, or with a default result when the popup is closed
	/// without one (its own <see cref="Popup.CloseAsync(CancellationToken)"/>, a tap outside it, the back button,
	/// or its modal page being popped by other code, which is seen only when <paramref name="page"/>
	/// is in a window). Cancelling <paramref name="token"/> closes the popup and cancels the task.</summary>
	public static Task<IPopupResult<TResult>> ShowPopupAsync<TResult>(this Page page, View view, IPopupOptions? options = null, CancellationToken token = default)
	{
		ArgumentNullException.ThrowIfNull(page);
		ArgumentNullException.ThrowIfNull(view);
		if (token.IsCancellationRequested)
			return Task.FromCanceled<IPopupResult<TResult>>(token);
		return new PopupPage<TResult>(page.Navigation, view, options ?? new PopupOptions()).ShowAsync(token);
	}

	/// <summary>As <see cref="ShowPopupAsync{TResult}(Page, View, IPopupOptions?, CancellationToken)"/>, when no result is wanted.</summary>
	public static async Task<IPopupResult> ShowPopupAsync(this Page page, View view, IPopupOptions? options = null, CancellationToken token = default)
		=> await ShowPopupAsync<object?>(page, view, options, token).ConfigureAwait(false);
}

/// <summary>The modal page a popup is shown on: the overlay colour over the whole page, the popup in a
/// frame of the given shape and shadow, and a layer behind the frame that a tap closes the popup on.</summary>
internal sealed class PopupPage<TResult> : ContentPage, IPopupHost
{
	readonly INavigation navigation;
	readonly View view;
	readonly IPopupOptions options;
	readonly Border frame;
	readonly TaskCompletionSource<IPopupResult<TResult>> done = new(TaskCreationOptions.RunContinuationsAsynchronously);
	bool pushed, closing;

	public PopupPage(INavigation navigation, View view, IPopupOptions options)
	{
		this.navigation = navigation;
		this.view = view;
		this.options = options;
		BackgroundColor = options.PageOverlayColor;

		var outside = new ContentView { BackgroundColor = Colors.Transparent };
		var tap = new TapGestureRecognizer();
		tap.Tapped += (_, _) => Dismiss();
		outside.GestureRecognizers.Add(tap);

		frame = new Border
		{
			StrokeShape = options.Shape,
			StrokeThickness = options.Shape?.StrokeThickness ?? 0,
			Stroke = options.Shape?.Stroke ?? Brush.Transparent,
			Shadow = options.Shadow!, // null: no shadow
			HorizontalOptions = view.HorizontalOptions,
			VerticalOptions = view.VerticalOptions,
			Content = view,
		};
		Content = new Grid { Children = { outside, frame } };
	}

	/// <summary>Pushes the page and waits for the popup to close.</summary>
	public async Task<IPopupResult<TResult>> ShowAsync(CancellationToken token)
	{
		if (view is Popup popup)
		{
			if (popup.Host is not null)
				throw new InvalidOperationException($"{popup.GetType().Name} is already shown.");
			popup.Host = this;
		}
		try
		{
			await navigation.PushModalAsync(this, false);
		}
		catch
		{
			Detach();
			throw;
		}
		pushed = true;
		using (token.Register(() => Run(() => CloseAsync(null, dismissed: false, token))))
			return await done.Task;
	}

	/// <inheritdoc/>
	public Task CloseAsync(object? result, bool dismissed) => CloseAsync(result, dismissed, CancellationToken.None);

	async Task CloseAsync(object? result, bool dismissed, CancellationToken cancelled)
	{
		if (closing)
			return;
		closing = true;
		try
		{
			if (navigation.ModalStack.Count > 0 && ReferenceEquals(navigation.ModalStack[^1], this))
				await navigation.PopModalAsync(false);
		}
		catch (Exception e)
		{
			Detach();
			done.TrySetException(e);
			throw;
		}
		Finish(result, dismissed, cancelled);
	}

	/// <summary>A tap outside the popup or the back button: closes it if the options allow.</summary>
	void Dismiss()
	{
		if (options.CanBeDismissedByTappingOutsideOfPopup)
			_ = CloseAsync(null, dismissed: true);
	}

	protected override bool OnBackButtonPressed()
	{
		Dismiss();
		return true;
	}

	/// <summary>Losing the parent (its window) after the push means the page was popped by other code: the popup is then
	/// closed without a result. A page pushed outside any window gets no parent, so such a pop goes unseen.</summary>
	protected override void OnParentSet()
	{
		base.OnParentSet();
		if (pushed && Parent is null && !closing)
		{
			closing = true;
			Finish(null, dismissed: true, CancellationToken.None);
		}
	}

	void Finish(object? result, bool dismissed, CancellationToken cancelled)
	{
		Detach();
		if (cancelled.IsCancellationRequested)
			done.TrySetCanceled(cancelled);
		else
			done.TrySetResult(new PopupResult<TResult>(result is TResult value ? value : default, dismissed));
	}

	/// <summary>Frees the popup so it can be shown again.</summary>
	void Detach()
	{
		if (view is Popup popup && ReferenceEquals(popup.Host, this))
			popup.Host = null;
		frame.Content = null;
	}

	/// <summary>Runs <paramref name="action"/> on the page's dispatcher when there is one and it is needed.</summary>
	void Run(Func<Task> action)
	{
		if (Dispatcher is { IsDispatchRequired: true } dispatcher)
			dispatcher.Dispatch(() => _ = action());
		else
			_ = action();
	}
}
