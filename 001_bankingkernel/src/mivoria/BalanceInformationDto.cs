/*
 * Carries a balance snapshot for one account, mapped to camelCase JSON keys: the owning account,
 * product text, currency, booked and unbooked balances, four amounts and two timestamps. The
 * nested values are themselves DtoBase subclasses, so each carries its own className and is
 * rebuilt as its own type when read. ToString chains into each nested object's own ToString.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class BalanceInformationDto : DtoBase
    {
        public BalanceInformationDto()
        {
            // Fixes the className discriminator; without it the converter declared on DtoBase
            // could not pick this type when reading JSON.
            this.ClassName = "BalanceInformationDto";
        }

        [JsonProperty("ownerAccount")]
        public AccountDto OwnerAccount {get;set;}
        [JsonProperty("productDescription")]
        public string ProductDescription {get;set;}
        [JsonProperty("accountCurrency")]
        public string AccountCurrency {get;set;}
        /// <summary>
        /// BookedBalance and UnbookedBalance are BalanceDto objects, while the four amounts below
        /// are AmountDto.
        /// </summary>
        [JsonProperty("bookedBalance")]
        public BalanceDto BookedBalance {get;set;}
        [JsonProperty("unbookedBalance")]
        public BalanceDto UnbookedBalance {get;set;}
        [JsonProperty("creditLineAmount")]
        public AmountDto CreditLineAmount {get;set;}
        [JsonProperty("availableAmount")]
        public AmountDto AvailableAmount {get;set;}
        [JsonProperty("alreadySpentAmount")]
        public AmountDto AlreadySpentAmount {get;set;}
        [JsonProperty("overdrawAmount")]
        public AmountDto OverdrawAmount {get;set;}
        [JsonProperty("bookingDateTime")]
        public DateTimeDto BookingDateTime {get;set;}
        [JsonProperty("expirationDate")]
        public DateTimeDto ExpirationDate {get;set;}

        /// <summary>
        /// Builds a flat log string: three spaces, then every non-null nested object's text and
        /// every non-empty string in declaration order, each followed by three spaces. With only
        /// AccountCurrency "EUR" set the result is "   EUR   ". A nested AmountDto brings its own
        /// leading three spaces, so the separators double between parts.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            // Null nested objects are skipped rather than printed, so a missing balance leaves no
            // placeholder.
            if (this.OwnerAccount != null)
            {
                ret = ret + this.OwnerAccount.ToString();
                ret = ret + "   ";
            }
            if (this.ProductDescription != null && this.ProductDescription.Length > 0)
            {
                ret = ret + this.ProductDescription;
                ret = ret + "   ";
            }
            if (this.AccountCurrency != null && this.AccountCurrency.Length > 0)
            {
                ret = ret + this.AccountCurrency;
                ret = ret + "   ";
            }
            if (this.BookedBalance != null)
            {
                ret = ret + this.BookedBalance.ToString();
                ret = ret + "   ";
            }
            if (this.UnbookedBalance != null)
            {
                ret = ret + this.UnbookedBalance.ToString();
                ret = ret + "   ";
            }
            if (this.CreditLineAmount != null)
            {
                ret = ret + this.CreditLineAmount.ToString();
                ret = ret + "   ";
            }
            if (this.AvailableAmount != null)
            {
                ret = ret + this.AvailableAmount.ToString();
                ret = ret + "   ";
            }
            if (this.AlreadySpentAmount != null)
            {
                ret = ret + this.AlreadySpentAmount.ToString();
                ret = ret + "   ";
            }
            if (this.OverdrawAmount != null)
            {
                ret = ret + this.OverdrawAmount.ToString();
                ret = ret + "   ";
            }
            if (this.BookingDateTime != null)
            {
                ret = ret + this.BookingDateTime.ToString();
                ret = ret + "   ";
            }
            if (this.ExpirationDate != null)
            {
                ret = ret + this.ExpirationDate.ToString();
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
