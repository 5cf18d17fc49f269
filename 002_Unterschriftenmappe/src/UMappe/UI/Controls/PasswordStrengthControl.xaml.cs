/*
 * Shows a live checklist of five password rules (at least eight characters, a digit, a lowercase
 * letter, an uppercase letter and one special character from a fixed set) and reports whether all
 * of them are met. Each change to the bound Password re-runs the checks, recolours and relabels
 * the five labels and writes the combined result to IsAccepted. A change of binding context resets
 * every label to the cross mark.
 */
#pragma warning disable CS1591

using System.Text.RegularExpressions;
using Prism.Ioc;
using UMappe.Services.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PasswordStrengthControl : ContentView
	{
		public string Password
		{
			get => (string)GetValue(PasswordProperty);
			set => SetValue(PasswordProperty, value);
		}

		/// <summary>
		/// The static callback resolves the localizer from the Prism container on each change. If
		/// the app resources lack "DisabledColor" or "TextColor", it uses LightGray or
		/// DarkSlateGray instead. A null new value leaves the labels and IsAccepted unchanged.
		/// </summary>
		public static readonly BindableProperty PasswordProperty = BindableProperty.Create("Password", typeof(string), typeof(PasswordStrengthControl), string.Empty, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			var ctrl = bindable as PasswordStrengthControl;
			if (ctrl == null || newValue == null)
				return;

			var languageUpdater = Prism.PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>();

			var disabledColor = Xamarin.Forms.Application.Current.Resources.TryGetValue("DisabledColor", out var rdc) ? (Color)rdc : Color.LightGray;
			var textColor = Xamarin.Forms.Application.Current.Resources.TryGetValue("TextColor", out var rtc) ? (Color)rtc : Color.DarkSlateGray;

			var password = newValue.ToString();
			// Each pattern is an unanchored lookahead, so it matches if the character appears
			// anywhere in the text. For example, "abc1!" passes the lowercase, digit and special
			// checks but fails the uppercase and length checks, since it has five characters
			// against the eight required.
			var matchLowercase = Regex.IsMatch(password, "(?=.*[a-z])");
			var matchUppercase = Regex.IsMatch(password, "(?=.*[A-Z])");
			var matchDigit = Regex.IsMatch(password, "(?=.*[0-9])");
			// A space counts as a special character, but characters outside this set, such as '?',
			// do not.
			var matchCharacter = Regex.IsMatch(password, @"(?=.*[!@#$%^&*()_+ ])");
			var matchLength = Regex.IsMatch(password, @"(?=.{8,})");

			ctrl.txtLength.TextColor = matchLength ? textColor : disabledColor;
			ctrl.txtDigit.TextColor = matchDigit ? textColor : disabledColor;
			ctrl.txtCharacter.TextColor = matchCharacter ? textColor : disabledColor;
			ctrl.txtLowercaseLetter.TextColor = matchLowercase ? textColor : disabledColor;
			ctrl.txtUppercaseLetter.TextColor = matchUppercase ? textColor : disabledColor;

			ctrl.txtLength.Text = matchLength ? $"{CHECK_MARK} {languageUpdater["MIN_8_CHARACTERS"]}" : $"{X_MARK} {languageUpdater["MIN_8_CHARACTERS"]}";
			ctrl.txtDigit.Text = matchDigit ? $"{CHECK_MARK} {languageUpdater["MIN_1_DIGIT"]}" : $"{X_MARK} {languageUpdater["MIN_1_DIGIT"]}";
			ctrl.txtCharacter.Text = matchCharacter ? $"{CHECK_MARK} {languageUpdater["MIN_1_CHARACTER"]}" : $"{X_MARK} {languageUpdater["MIN_1_CHARACTER"]}";
			ctrl.txtLowercaseLetter.Text = matchLowercase ? $"{CHECK_MARK} {languageUpdater["MIN_1_LOWERCASE_LETTER"]}" : $"{X_MARK} {languageUpdater["MIN_1_LOWERCASE_LETTER"]}";
			ctrl.txtUppercaseLetter.Text = matchUppercase ? $"{CHECK_MARK} {languageUpdater["MIN_1_UPPERCASE_LETTER"]}" : $"{X_MARK} {languageUpdater["MIN_1_UPPERCASE_LETTER"]}";

			// "Abcdef1!" passes all five checks and sets IsAccepted to true; failing any single
			// rule makes it false.
			ctrl.IsAccepted = matchLength & matchDigit & matchCharacter & matchLowercase & matchUppercase;
		});

		/// <summary>
		/// The default binding mode is TwoWay, so a bound view model receives the result without
		/// stating a mode.
		/// </summary>
		public static readonly BindableProperty IsAcceptedProperty = BindableProperty.Create("IsAccepted", typeof(bool), typeof(PasswordStrengthControl), default(bool), BindingMode.TwoWay);
		public bool IsAccepted
		{
			get => (bool)GetValue(IsAcceptedProperty);
			set => SetValue(IsAcceptedProperty, value);
		}

		private readonly ILanguageUpdater languageUpdater;
		public PasswordStrengthControl()
		{
			InitializeComponent();
			languageUpdater = Prism.PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>();
		}

		/// <summary>
		/// Resets the labels without re-checking the current Password, and skips the reset when no
		/// localizer was resolved.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (languageUpdater == null)
				return;

			txtLength.Text = $"{X_MARK} {languageUpdater["MIN_8_CHARACTERS"]}";
			txtDigit.Text = $"{X_MARK} {languageUpdater["MIN_1_DIGIT"]}";
			txtCharacter.Text = $"{X_MARK} {languageUpdater["MIN_1_CHARACTER"]}";
			txtLowercaseLetter.Text = $"{X_MARK} {languageUpdater["MIN_1_LOWERCASE_LETTER"]}";
			txtUppercaseLetter.Text = $"{X_MARK} {languageUpdater["MIN_1_UPPERCASE_LETTER"]}";
		}

		private const string CHECK_MARK = "✓";
		private const string X_MARK = "✗";
	}
}

#pragma warning restore CS1591
