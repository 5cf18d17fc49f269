using System;
using Newtonsoft.Json;
namespace mivoria {
    // Element der Liste der Sollzinssaetze (AccountInformationDto.ListBorrowingRates); no field of it is read by the app
    public class AccountInformationBorrowingRateDto : DtoBase {

        // Construktor
        public AccountInformationBorrowingRateDto() {
            ClassName = "AccountInformationBorrowingRateDto";
        }
    }
}
