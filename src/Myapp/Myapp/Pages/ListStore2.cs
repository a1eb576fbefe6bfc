/*
 * Page that lists every Store row from App.StoreDatabase, filters the list by search text, and on
 * selection opens DetailStore bound to a Gadget. The constructor loads the items once and counts
 * visits to decide when to make ad calls. OnAppearing shows the full list again. Settings.ShowMe
 * links the lifecycle methods: CallStore clears it, so leaving for the detail page skips the
 * ShowMe call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Myapp.Helpers;


namespace Myapp
{
    public partial class ListStore2 : ContentPage
    {
        IEnumerable<Store> items;
        public ListStore2()
        {
            InitializeComponent();
            Title = "List Doa";
            DataTemplate cell = new DataTemplate(typeof(StoreCell));
            List1.ItemTemplate = cell;
            List1.HasUnevenRows = true;
            if (Device.OS == TargetPlatform.Android)
            {
                List1.RowHeight = PMultiChange(70);
            }

            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;
            if (Settings.BuyApp.Contains("Buy"))
            {
            }
            else
            {
                // Runs only when BuyApp lacks "Buy". Show is called when the counter is a multiple
                // of 8 before the increment, so counts 0, 8 and 16 call it and counts 1 to 7 do
                // not.
                if (Settings.ShowAds % 8 == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Settings.ShowAds++;
            }
            // Loaded once per page instance, so database changes made later appear only on a newly
            // built page.
            items = App.StoreDatabase.GetItemsAll2();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Settings.ShowMe = true;
            // Reassigning the full list replaces any filtered list left from an earlier visit.
            List1.ItemsSource = items;
            GASConnect.Track_App_Page("learnshalat.ListStore");
        }
        protected override void OnDisappearing()
        {
            if (Settings.ShowMe)
            {
                DependencyService.Get<IMyadmobinter>().ShowMe();
            }

            base.OnDisappearing();
        }
        void CallStore(string brand, int pricenew, int priceold)
        {
            // Cleared before the push, so OnDisappearing, which fires as the detail page covers
            // this one, skips ShowMe; OnAppearing sets it again on return.
            Settings.ShowMe = false;
            stackLoading.IsVisible = false;
            Gadget item = new Gadget(brand, pricenew, priceold);
            DetailStore page = new DetailStore
            {
                BindingContext = item
            };
            Navigation.PushAsync(page);
        }

        async void GetData(string foldername, string filename,int order,int level)
        {
            // Path passed to CheckFile: an svg subfolder by default and a backslash png path on
            // Windows Phone, e.g. d1/svg/d1e1.svg.
            string imagecheck = foldername + "/svg/" + filename + ".svg";
            if (Device.OS == TargetPlatform.WinPhone)
            {
                imagecheck = foldername + "\\png\\" + filename + ".png";
            }
            string archivename = filename + ".tar.gz";

            // When CheckFile returns true, the archive is extracted under a loading indicator and
            // CallStore runs on the main thread after the await; otherwise the detail page opens
            // at once.
            if (DependencyService.Get<IMypath>().CheckFile(imagecheck))
            {
                StoreWebservice request = new StoreWebservice();
                labelLoading.Text = "Loading...";
                stackLoading.IsVisible = true;
                await request.ExtractAsync(archivename);
                Device.BeginInvokeOnMainThread(() =>
                {
                    CallStore(foldername,order,level);
                });
            }
            else
            {
                CallStore(foldername,order,level);
            }

        }

        void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Store item = (Store)e.SelectedItem;
            if (item == null) return;
            // Every selection passes the same folder name, the same file name and level 1. Only
            // pricenew varies, and it reaches Gadget as the second argument.
            GetData("d1", "d1e1", item.pricenew, 1);
        }
        void Search1_SearchButtonPressed(object sender, EventArgs e)
        {
        }

        void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Settings.DisplayLanguage.Contains("Indonesia"))
                {
                    // Concatenating with "" turns a null image1 into an empty string before the
                    // case-insensitive contains test. An exception, for example from null search
                    // text, is swallowed before the assignment, so the list stays as it was.
                    List1.ItemsSource = items.Where(t => ("" + t.image1).ToLower().Contains(Search1.Text.ToLower())).ToList();
                }
                else
                {
                    List1.ItemsSource = items.Where(t => ("" + t.image2).ToLower().Contains(Search1.Text.ToLower())).ToList();
                }
            }
            catch (Exception)
            {

            }
        }

           /// <summary>
           /// Same truncating scale as in the cell: with PMulti 1.5, the Android row height of 70
           /// becomes 105.
           /// </summary>
           int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
