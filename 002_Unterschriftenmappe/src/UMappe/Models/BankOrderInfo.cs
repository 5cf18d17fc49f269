/*
 * Maps "fkpType|sepaType" keys to German order descriptions and holds one bank order as a bindable
 * model. Each setter of BankOrderInfo first stores its value and then queues PropertyChanged onto
 * the UI thread with Device.BeginInvokeOnMainThread. This lets values be set from any thread while
 * bound views update on the main thread. Because the event is queued, it fires after the setter
 * has returned. It fires on every assignment, even one that leaves the value unchanged.
 */
using System;
using Prism.Mvvm;
using Xamarin.Forms;

namespace UMappe.Models
{


    /// <summary>
    /// Container for sepa payment types as fkpType + sepaType
    /// </summary>
    public static class BankOrderTypes
    {
        /// <summary>
        /// Dictionary of all available sepa order types. Element.Key = "fkpType|sepaType" (e.g. "EBO|SCT"), 
        /// Element.Value = corresponding description.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> OrderTypes =
            new System.Collections.Generic.Dictionary<string, string> {
                { "INV|CCT", "SEPA Firmenzahlung" },
                { "INV|SCT", "SEPA Überweisung" },
                { "INV|INS", "SEPA Instant" },
                { "INV|CNL", "SEPA Auftragskasse" },
                { "INV|DDB", "SEPA Firmenlastschriften (Basis)" },
                { "INV|DDL", "SEPA Firmenlastschriften (COR1)" },
                { "INV|DDO", "SEPA Basislastschrift Einzel" },
								{ "INV|DDX", "SEPA Firmen-Basislastschriften Einzel" },
                { "BTT|INS", "SEPA Instant pain.001.003.00" },
                { "UMS|SCT", "SEPA Überweisung pain.001.003.00" },
                { "PAB|SCT", "Abruf von einzelnen Umsätzen" },
                { "TKA|XCR", "Abruf der Anzahl inaktiver SEPA-Lastschriften (pain.012.001.02/camt.108.001.01)" },
                { "TKA|XDC", "Abruf offener SEPA-Firmenlastschriften (pain.011/camt.106) ab Prozessschritt 2" },
                { "TKA|XDD", "Abruf offener SEPA-Basislastschriften (pain.011/camt.106) ab Prozessschritt 2" },
                { "TPT|XDC", "SEPA Firmen-Lastschrifteneinreichung über MT104" },
                { "TPT|XDD", "SEPA Basis-Lastschrifteneinreichung über MT104" },
                { "TPA|XRC", "Einreichung von pain.012" },
                { "TNA|XIF", "Versorgung mit offenen SEPA-Lastschriften (camt.108.001.03, pain.017.001.03, TNA429)" },
                { "TNA|XLF", "Versorgung mit inaktiven SEPA-Lastschriften (pain.012.001.02, TNA428)" },
                { "TTD|XDC", "Versorgung mit offenen SEPA-Firmenlastschriften (camt.106/pain.011)" },
                { "TTD|XDD", "Versorgung mit offenen SEPA-Basislastschriften (camt.106/pain.011)" }
            };

    }

    /// <summary>
    /// Every property follows one pattern: a plain backing field, an assignment, then a queued
    /// notification named by a string literal. That literal must equal the property name, or bound
    /// views will not refresh.
    /// </summary>
    public class BankOrderInfo : BindableBase
    {

        /// <summary>
        /// Flag indicating visibility.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            // There is no equality check, so assigning the current value again still raises a
            // notification.
            set
            {
                _isVisible = value;
                // The lambda captures no value, so handlers read the property when it runs.
                // Setting IsVisible to true and then false in quick succession queues two
                // notifications, and both see false.
                Device.BeginInvokeOnMainThread(() => 
                    RaisePropertyChanged("IsVisible"));
            }
        }

        /// <summary>
        /// Defaults to false, so a new order reports itself as not visible until this is set.
        /// </summary>
        private bool _isVisible;

        /// <summary>
        /// Defaults to Guid.Empty until assigned, and nothing rejects that value.
        /// </summary>
        public Guid FkBankOrderEntity
        {
            get { return _fkBankOrderEntity; }
            set { 
                _fkBankOrderEntity = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("FkBankOrderEntity"));
            }
        }

        private Guid _fkBankOrderEntity;

        /// <summary>
        /// Kept as text exactly as assigned, with no parsing, rounding or format check, so "12,50"
        /// and "12.50" are both stored unchanged.
        /// </summary>
        public string Amount
        {
            get { return _amount; }
            set { 
                _amount = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("Amount"));
            }
        }

        private string _amount;

        /// <summary>
        /// Free text; nothing ties it to Amount or checks it as a currency code.
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set { 
                _currency = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("Currency"));
            }
        }

        private string _currency;

        /// <summary>
        /// Plain flag that defaults to false; the class itself gives neither value a meaning.
        /// </summary>
        public bool Credit
        {
            get { return _credit; }
            set { 
                _credit = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("Credit"));
            }
        }

        private bool _credit;

        /// <summary>
        /// Stored as a string rather than a DateTime, so no date format is enforced or converted.
        /// </summary>
        public string ExecutionDate
        {
            get { return _executionDate; }
            set { 
                _executionDate = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("ExecutionDate"));
            }
        }

        private string _executionDate;

        public string Description
        {
            get { return _description; }
            set { 
                _description = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("Description"));
            }
        }

        private string _description;

        /// <summary>
        /// Holder, IBAN and bank code of the recipient are stored as given, with no validation, and
        /// null is accepted.
        /// </summary>
        public string RecipientAccountHolder
        {
            get { return _recipientAccountHolder; }
            set { 
                _recipientAccountHolder = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("RecipientAccountHolder"));
            }
        }

        private string _recipientAccountHolder;

        public string RecipientIban
        {
            get { return _recipientIban; }
            set { 
                _recipientIban = value;
                Device.BeginInvokeOnMainThread(() =>
                    RaisePropertyChanged("RecipientIban"));
            }
        }

        private string _recipientIban;

        /// <summary>
        /// Not checked against BankCodes here; any string, including null or empty, is stored.
        /// </summary>
        public string RecipientBankcode
        {
	        get { return _recipientBankcode; }
	        set { 
		        _recipientBankcode = value;
		        Device.BeginInvokeOnMainThread(() =>
			        RaisePropertyChanged("RecipientBankcode"));
	        }
        }

        private string _recipientBankcode;

        /// <summary>
        /// The originator fields mirror the recipient fields and use the same unvalidated setter
        /// pattern.
        /// </summary>
        public string OriginatorAccountHolder
        {
	        get { return _originatorAccountHolder; }
	        set { 
		        _originatorAccountHolder = value;
		        Device.BeginInvokeOnMainThread(() =>
			        RaisePropertyChanged("OriginatorAccountHolder"));
	        }
        }

        private string _originatorAccountHolder;

        public string OriginatorIban
        {
	        get { return _originatorIban; }
	        set { 
		        _originatorIban = value;
		        Device.BeginInvokeOnMainThread(() =>
			        RaisePropertyChanged("OriginatorIban"));
	        }
        }

        private string _originatorIban;

        /// <summary>
        /// A new property must repeat this field, assignment and matching-name notification to stay
        /// bindable.
        /// </summary>
        public string OriginatorBankcode
        {
	        get { return _originatorBankcode; }
	        set { 
		        _originatorBankcode = value;
		        Device.BeginInvokeOnMainThread(() =>
			        RaisePropertyChanged("OriginatorBankcode"));
	        }
        }

        private string _originatorBankcode;
    }
}
