// Stands in for the phone's screen and touch: prints the current page as text and takes one typed command a line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Xamarin.Forms
{
	public class TextHost
	{
		// The main thread's queue; async void work counts as pending until it ends.
		class MainLoop : SynchronizationContext
		{
			readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
			int pending;
			/// <summary>
			/// Queues the callback for Pump on the host's thread, where the base
			/// SynchronizationContext posts to the thread pool; OperationStarted and
			/// OperationCompleted, empty in the base, count running async void methods here so Pump
			/// keeps waiting for them.
			/// </summary>
			public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));
			public override void OperationStarted() => Interlocked.Increment(ref pending);
			public override void OperationCompleted() => Interlocked.Decrement(ref pending);
			public void Pump()
			{
				while (pending > 0 || queue.Count > 0)
					if (queue.TryTake(out var work, 50))
						work();
			}
		}

		const string Commands = "commands: tab N, type NAME TEXT, select N, tap NAME, back, wait SECONDS, quit";
		readonly Application app;
		readonly MainLoop loop = new MainLoop();

		public TextHost(Application app)
		{
			this.app = app;
			OnMain(() => app.MainPage.Appear());
		}

		public static void Run(Application app, TextReader input, TextWriter output)
		{
			var host = new TextHost(app);
			output.WriteLine(Commands + "\n" + host.Render());
			string line;
			while ((line = input.ReadLine()) != null && line.Trim() != "quit")
			{
				try { output.WriteLine(host.Do(line)); }
				catch (Exception error) { output.WriteLine("? " + (error.InnerException ?? error).Message + "\n" + Commands); }
			}
		}

		// Runs one command, waits for the work it started, and returns the page as it then is.
		public string Do(string command)
		{
			var words = command.Trim().Split(new[] { ' ' }, 3);
			var shown = Shown().ToList();
			var page = shown.Last();
			OnMain(() => {
				switch (words[0])
				{
					case "tab": shown.OfType<TabbedPage>().Single().Select(int.Parse(words[1]) - 1); break;
					case "type": page.All().OfType<SearchBar>().Single(bar => bar.XName == words[1]).Text = words.ElementAtOrDefault(2) ?? ""; break;
					case "select": page.All().OfType<ListView>().First().Select(int.Parse(words[1]) - 1); break;
					case "tap": page.All().OfType<Button>().Single(button => button.XName == words[1]).SendClicked(); break;
					case "back": shown.OfType<NavigationPage>().Last().PopAsync(); break;
					case "wait": Device.Wait(TimeSpan.FromSeconds(double.Parse(words[1])), loop.Pump); break;
					default: throw new ArgumentException("unknown command '" + words[0] + "'");
				}
			});
			return Render();
		}

		public string Render()
		{
			var lines = new List<string>();
			app.MainPage.Render(lines);
			return string.Join("\n", lines) + "\n";
		}

		IEnumerable<Page> Shown()
		{
			for (var page = app.MainPage; page != null; page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage)
				yield return page;
		}

		void OnMain(Action action)
		{
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(loop);
			try
			{
				action();
				loop.Pump();
			}
			finally { SynchronizationContext.SetSynchronizationContext(previous); }
		}
	}
}
