/*
 * Turns an FKP order awaiting signature into a BankOrderEntity for the given account, copying
 * order data field by field and filling originator info from the account's context. It returns
 * default when the order, its Auftragsdaten or its Bankzugang is null; Bankzugang is only checked,
 * never copied. The account is dereferenced only when an entity is actually built, so a null
 * account fails only for complete orders.
 */
using System;
using System.Globalization;
using UMappe.Entities;
using UMappe.Services.FKP.Models;

namespace UMappe.Services.Marshaller
{
    public static class FKPAuftragToBankOrderEntityMarshaller
    {
        public static BankOrderEntity Marshall(FKPAuftragZuUnterschreiben auftrag, AccountEntity account)
        {
            // OrderID is kept only when it is non-empty, differs from FKPUnterschriftsKlassen.Erst
            // and is exactly four characters long; otherwise it becomes empty, and a null or empty
            // currency becomes empty too. ErstellungsTS must match the round-trip O format, else
            // the timestamp falls back to zero ticks.
            return auftrag == null ? default :
                   auftrag.Auftragsdaten == null || auftrag.Bankzugang == null ? default :
                   new BankOrderEntity {       FkAccountEntity = account.Id,
                                               InterfaceOrigin = BankInterface.Fkp,
                                               OrderType = auftrag.Auftragsdaten.EbicsAuftragsart,
                                               DateiID = auftrag.Auftragsdaten.DateiId,
                                               OrderID = string.IsNullOrEmpty(auftrag.Auftragsdaten.OrderId) ? string.Empty :
                                                         auftrag.Auftragsdaten.OrderId != FKPUnterschriftsKlassen.Erst && auftrag.Auftragsdaten.OrderId.Length == 4 ? auftrag.Auftragsdaten.OrderId : string.Empty,
                                               AnzahlSegmente = auftrag.Auftragsdaten.AnzahlSegmente,
                                               DataDigest = auftrag.Auftragsdaten.DateiHash,
                                               TotalOrders = auftrag.Auftragsdaten.AnzahlZahlungen,
                                               TotalAmount = auftrag.Auftragsdaten.Summe,
                                               Ablage = auftrag.Auftragsdaten.Ablage,
                                               Markiert = auftrag.Auftragsdaten.Markiert,
                                               Currency = string.IsNullOrEmpty(auftrag.Auftragsdaten.Waehrung) ? string.Empty : auftrag.Auftragsdaten.Waehrung,
                                               OriginatorInfo = new OriginatorInfoEntity {
                                                   Timestamp = DateTime.TryParseExact(auftrag.Auftragsdaten.ErstellungsTS, "O", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime datum) ? datum.Ticks : new DateTime(0).Ticks,
                                                   PartnerID = account.Context.PartnerId,
                                                   UserID = account.Context.UserId
                                               }
                   };
        }
    }
}
