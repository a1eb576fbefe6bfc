using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Myapp.Helpers;


namespace Myapp
{
    public partial class ListStore2 : ContentPage
    {
        IEnumerable<Store> dummy;
        public ListStore2()
        {
            InitializeComponent();
            Title = "List Doa";
            DataTemplate time = new DataTemplate(typeof(StoreCell));
            List1.ItemTemplate = time;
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
                if (Settings.ShowAds % 8 == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Settings.ShowAds++;
            }
            dummy = App.StoreDatabase.GetItemsAll2();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Settings.ShowMe = true;
            List1.ItemsSource = dummy;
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
            Settings.ShowMe = false;
            stackLoading.IsVisible = false;
            Gadget item = new Gadget(brand, pricenew, priceold);
            DetailStore news = new DetailStore
            {
                BindingContext = item
            };
            Navigation.PushAsync(news);
        }

        async void GetData(string foldername, string filename,int order,int level)
        {
            string straudio = foldername + "/svg/" + filename + ".svg";
            if (Device.OS == TargetPlatform.WinPhone)
            {
                straudio = foldername + "\\png\\" + filename + ".png";
            }
            string straudio2 = filename + ".tar.gz";

            if (DependencyService.Get<IMypath>().CheckFile(straudio))
            {
                StoreWebservice news = new StoreWebservice();
                labelLoading.Text = "Loading...";
                stackLoading.IsVisible = true;
                bool MBloop = await news.ExtractAsync(straudio2);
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
            Store z = (Store)e.SelectedItem;
            if (z == null) return;
            GetData("d1", "d1e1", z.pricenew, 1);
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
                    List1.ItemsSource = dummy.Where(t => ("" + t.image1).ToString().ToLower().Contains(Search1.Text.ToLower())).ToList();
                }
                else
                {
                    List1.ItemsSource = dummy.Where(t => ("" + t.image2).ToString().ToLower().Contains(Search1.Text.ToLower())).ToList();
                }
            }
            catch (Exception)
            {

            }
        }

           int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
