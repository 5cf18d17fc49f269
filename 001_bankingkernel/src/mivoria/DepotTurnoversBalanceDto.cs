using System;
using Newtonsoft.Json;
namespace mivoria {
    // Saldo der Depotumsaetze (DepotTurnoversDto.DepotTurnoversBalance); no field of it is read by the app
    public class DepotTurnoversBalanceDto : DtoBase {

        // Construktor
        public DepotTurnoversBalanceDto() {
            ClassName = "DepotTurnoversBalanceDto";
        }
    }
}
