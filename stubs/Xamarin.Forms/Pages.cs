// Stands in for Xamarin.Forms' pages and navigation: a page appears when it is shown and disappears when it is covered or removed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application
	{
		public static Application Current { get; private set; }
		public Application() { Current = this; }
		public Page MainPage { get; set; }
	}

	public interface INavigation
	{
		Task PushAsync(Page page);
		Task<Page> PopAsync();
	}

	public class Page : VisualElement
	{
		public string Title { get; set; }
		/// <summary>
		/// A page's Navigation is the MainPage when that is a NavigationPage, and null otherwise;
		/// in Xamarin.Forms every page has its own navigation.
		/// </summary>
		public INavigation Navigation => Application.Current.MainPage as INavigation;
		protected virtual void OnAppearing() { }
		protected virtual void OnDisappearing() { }
		internal virtual void Appear() => OnAppearing();
		internal virtual void Disappear() => OnDisappearing();
		/// <summary>
		/// Writes the alert to the console and completes at once, whereas Xamarin.Forms shows a
		/// dialog and completes when it is dismissed.
		/// </summary>
		public Task DisplayAlert(string title, string message, string cancel)
		{
			Console.WriteLine("alert: " + title + ": " + message + " [" + cancel + "]");
			return Task.CompletedTask;
		}
	}

	public class ContentPage : Page
	{
		public View Content { get; set; }
		internal override IEnumerable<Element> Kids => One(Content);
		internal override void Render(List<string> lines)
		{
			lines.Add("== " + Title + " ==");
			base.Render(lines);
		}
	}

	public class NavigationPage : Page, INavigation
	{
		readonly List<Page> stack = new List<Page>();
		public NavigationPage(Page root) { stack.Add(root); }
		public Page CurrentPage => stack.Last();
		public Task PushAsync(Page page)
		{
			CurrentPage.Disappear();
			stack.Add(page);
			page.Appear();
			return Task.CompletedTask;
		}
		public Task<Page> PopAsync()
		{
			var top = CurrentPage;
			if (stack.Count > 1)
			{
				top.Disappear();
				stack.Remove(top);
				CurrentPage.Appear();
			}
			return Task.FromResult(top);
		}
		internal override void Appear() => CurrentPage.Appear();
		internal override void Disappear() => CurrentPage.Disappear();
		internal override void Render(List<string> lines) => CurrentPage.Render(lines);
	}

	public class TabbedPage : Page
	{
		Page current;
		public IList<Page> Children { get; } = new List<Page>();
		public Page CurrentPage => current ?? Children[0];
		internal void Select(int index)
		{
			CurrentPage.Disappear();
			current = Children[index];
			current.Appear();
		}
		internal override void Appear() => CurrentPage.Appear();
		internal override void Disappear() => CurrentPage.Disappear();
		internal override void Render(List<string> lines)
		{
			lines.Add("tabs: " + string.Join(" | ", Children.Select(page => page == CurrentPage ? "[" + page.Title + "]" : page.Title)));
			CurrentPage.Render(lines);
		}
	}
}
