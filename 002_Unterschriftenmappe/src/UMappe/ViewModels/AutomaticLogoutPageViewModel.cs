/*
 * Lets the user pick an automatic-logout delay from localized labels. The constructor builds a map
 * from label to seconds and offers its keys as the choices. A tap on the command is unwrapped to
 * its label text, and on a background task that label is turned into seconds, stored as
 * Settings.LockTime, and the logout timer is reset. SelectedTime maps the stored seconds back to
 * their label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Helpers;
using Prism.Navigation;
using UMappe.Services.Localization;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
	public class AutomaticLogoutPageViewModel : BaseViewModel
	{
		private ICommand _chooseValueCommand;

		/// <summary>
		/// Only the object-taking overload fits the command's Action&lt;object&gt;, so taps enter
		/// there and are forwarded to the string overload.
		/// </summary>
		public ICommand ChooseValueCommand => 
            _chooseValueCommand ?? (_chooseValueCommand = new Command(ChangeAutomaticLogoutSliderValue));
		
	    private string[] _automaticLogoutValues;
	    private readonly Dictionary<string, int> _automaticLogoutTimes;

	    private void ChangeAutomaticLogoutSliderValue(string valueToChoose)
	    {
            if (_automaticLogoutTimes.TryGetValue(valueToChoose, out int valueInSeconds))
            {
                Settings.LockTime = valueInSeconds;
            }
	        else
	        {
	            // Anybody sets anyvalue which is not included in the map :( 5 Minutes default
	            Settings.LockTime = 5 * 60;
	        }
            
	        LogoutTimer.ResetTimer();
        }


	    public string[] AutomaticLogoutValues
	    {
	        get => _automaticLogoutValues;
	        set
	        {
	            _automaticLogoutValues = value;
	            RaisePropertyChanged(nameof(AutomaticLogoutValues));
	        }
	    }

	    /// <summary>
	    /// Looks up the label by its value; if LockTime matches no entry, the default pair yields a
	    /// null key, so nothing is selected. For example, LockTime 120 gives the TwoMinutes label.
	    /// </summary>
	    public object SelectedTime => _automaticLogoutTimes.FirstOrDefault(x => x.Value == Settings.LockTime).Key;

        public AutomaticLogoutPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater) : base(navigationService, languageUpdater)
        {
            // The collection initializer calls Add, so if two keys translate to the same text, the
            // constructor throws here.
            _automaticLogoutTimes = new Dictionary<string, int>
                {
                    {languageUpdater["Values.TwoSeconds"], 2},
                    {languageUpdater["Values.OneMinute"], 1 * 60},
                    {languageUpdater["Values.TwoMinutes"], 2 * 60},
                    {languageUpdater["Values.FiveMinutes"], 5 * 60},
                    {languageUpdater["Values.TenMinutes"], 10 * 60},
                    {languageUpdater["Values.FifteenMinutes"], 15 * 60},
                };

            AutomaticLogoutValues = _automaticLogoutTimes.Keys.ToArray();
        }


	    private void ChangeAutomaticLogoutSliderValue(object value)
        {
            // the list's TapCommand hands over its tap event, which carries the tapped text
            Task.Run(() => ChangeAutomaticLogoutSliderValue(((value as Syncfusion.ListView.XForms.ItemTappedEventArgs)?.ItemData ?? value) as string));
	    }
    }
}
