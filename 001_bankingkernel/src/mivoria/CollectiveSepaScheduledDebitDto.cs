/*
 * Extends the collective SEPA debit data with scheduling details: an order identification,
 * execution and submission dates, an order count and a total amount. The second constructor fills
 * the inherited Account and the execution date in one step. ToString appends the set strings and
 * dates and the total amount to the text of CollectiveSepaDebitDto, but not the count.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class CollectiveSepaScheduledDebitDto : CollectiveSepaDebitDto
   {
      // ----------------------------------------------------------------------------
      public CollectiveSepaScheduledDebitDto() : base()
      {
         // Overrides any ClassName that CollectiveSepaDebitDto set, because it runs after that
         // base constructor.
         ClassName = "CollectiveSepaScheduledDebitDto";
      }

      // ------------------------------------------------------------------------
      public CollectiveSepaScheduledDebitDto(AccountDto account,
                                             DateTimeDto executionDate) : base()
      {
         // Both arguments are stored as given, with no null check; Account is the inherited
         // property.
         ClassName = "CollectiveSepaScheduledDebitDto";
         Account = account;
         ExecutionDate = executionDate;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("orderIdentification")]
      public string OrderIdentification
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("executionDate")]
      public DateTimeDto ExecutionDate
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("submissionDate")]
      public DateTimeDto SubmissionDate
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("numberOfOrders")]
      public long NumberOfOrders
      {
         // Stays 0 unless set or read from JSON, and ToString does not print it.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("totalAmount")]
      public AmountDto TotalAmount
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // The base here is CollectiveSepaDebitDto, so its text comes first and the scheduling
         // fields follow in the order identification, execution date, submission date, total.
         string strRet = base.ToString();
         strRet += "   ";
         if (OrderIdentification != null && OrderIdentification.Length > 0)
         {
            strRet += OrderIdentification;
            strRet += "   ";
         }
         if (ExecutionDate != null)
         {
            strRet += ExecutionDate.ToString();
            strRet += "   ";
         }
         if (SubmissionDate != null)
         {
            strRet += SubmissionDate.ToString();
            strRet += "   ";
         }
         if (TotalAmount != null)
         {
            strRet += TotalAmount.ToString();
            strRet += "   ";
         }
         return strRet;
      }
   }
}
