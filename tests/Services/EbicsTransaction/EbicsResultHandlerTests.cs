using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.Security;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.EbicsTransaction
{
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class BankFolderCollection
    {
        /// <summary>The tests of this collection point the native kernel at their bank folder; they run alone.</summary>
        public const string Name = "native kernel bank folder";
    }

    /// <summary>
    /// EbicsTransactionManager with the real CFConnector and the native kernel stand-in, which answers from a bank folder
    /// (copied from stubs/banking_kernel/bank): the result handler parses the order data into entities.
    /// </summary>
    [Collection(BankFolderCollection.Name)]
    public class EbicsResultHandlerTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);
        private readonly ServiceTestEnvironment env = new ServiceTestEnvironment().LoggedIn();
        private readonly string bankFolder;
        private readonly EbicsTransactionManager manager;
        private readonly AccountEntity account;

        public EbicsResultHandlerTests()
        {
            bankFolder = Path.Combine(env.Folder, "bank");
            Directory.CreateDirectory(bankFolder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "bank")))
            {
                File.Copy(file, Path.Combine(bankFolder, Path.GetFileName(file)));
            }
            ServiceTestEnvironment.SetNativeEnvironment("BANKING_KERNEL_BANK_DIR", bankFolder);

            account = new AccountEntity
            {
                BankCodes = new List<string> { "50040000" },
                Context = new ContextEntity("https://ebics.bank.example/ebics", "EBIXHOST", "PARTNER1", "USER1"),
                IniHasBeenSentToBankServer = true,
                HiaHasBeenSentToBankServer = true,
                BankKeysConfirmedByUser = true,
            };
            foreach (KeyType keyType in new[] { KeyType.PrivateUserAuthenticationKey, KeyType.PrivateUserEncryptionKey, KeyType.PrivateUserSignatureKey })
            {
                account.SetKey(keyType, new Key { Version = "X", Data = KeyCreator.CreateDEREncodedPrivateKey(1024) });
            }
            manager = new EbicsTransactionManager(env.Authenticator, env.Accounts);
        }

        private void SaveAccount()
        {
            env.Authenticator.Authenticate(ServiceTestEnvironment.AuthPassword, KeyType.AuthenticationPasswordKey, out DerivedKey authKey);
            env.Authenticator.Authenticate(ServiceTestEnvironment.SignPassword, KeyType.SignaturePasswordKey, out DerivedKey signKey);
            env.Accounts.Save(account, authKey, signKey);
        }

        private void SaveAccountWithBankKeys()
        {
            account.SetKey(KeyType.PublicBankAuthenticationKey, new Key { Version = "X002", Data = new byte[] { 1 } });
            account.SetKey(KeyType.PublicBankEncryptionKey, new Key { Version = "E002", Data = new byte[] { 2 } });
            SaveAccount();
        }

        [Fact]
        public async Task FetchPublicBankKeysStoresTheKeysOfTheBank()
        {
            SaveAccount();

            Assert.False(await manager.FetchPublicBankKeys("falsches Passwort").WaitAsync(Timeout));
            Assert.True(await manager.FetchPublicBankKeys(ServiceTestEnvironment.AuthPassword).WaitAsync(Timeout));

            var hpb = System.Xml.Linq.XDocument.Load(Path.Combine(bankFolder, "HPB.xml"));
            var modulus = hpb.Descendants().Where(e => e.Name.LocalName == "Modulus").Select(e => Convert.FromBase64String(e.Value)).ToList();
            AccountEntity stored = env.Accounts.GetAllAccountsWithNoUserKeys().Single();
            Key authKey = stored.GetKey(KeyType.PublicBankAuthenticationKey);
            Key encKey = stored.GetKey(KeyType.PublicBankEncryptionKey);
            Assert.Equal("X002", authKey.Version);
            Assert.Equal("E002", encKey.Version);
            Assert.Equal(KeyConverter.ConvertComponentsToPublicDer(modulus[0], new byte[] { 1, 0, 1 }), authKey.Data);
            Assert.Equal(KeyConverter.ConvertComponentsToPublicDer(modulus[1], new byte[] { 1, 0, 1 }), encKey.Data);
            Assert.True(stored.BankKeysHaveChanged);
        }

        [Fact]
        public async Task ObtainOrdersReturnsTheOrdersWaitingForSignatures()
        {
            SaveAccountWithBankKeys();

            List<BankOrderEntity> orders = await manager.ObtainOrders(ServiceTestEnvironment.AuthPassword).WaitAsync(Timeout);

            Assert.Equal(new[] { "A0B1", "A0B2" }, orders.Select(o => o.OrderID));
            BankOrderEntity order = orders[0];
            Assert.Equal("CCT", order.OrderType);
            Assert.Equal(BankInterface.Ebics, order.InterfaceOrigin);
            Assert.Equal(env.Accounts.GetAllAccounts().Single().Id, order.FkAccountEntity);
            Assert.Equal("A006", order.DataDigestSignatureVersion);
            Assert.Equal(32, Convert.FromBase64String(order.DataDigest).Length);
            Assert.Equal("1750.50", order.TotalAmount);
            Assert.Equal(2, order.TotalOrders);
            Assert.Equal(2, order.NumberOfRequiredSignatures);
            Assert.Equal(1, order.NumberOfDoneSignatures);
            Assert.True(order.ReadyToBeSigned);
            Assert.Equal("DE89370400440532013000", order.AccountInfo.AccountNumber);
            Assert.True(order.AccountInfo.AccountNumberIsInternational);
            Assert.Equal("Petra Schmidt", order.OriginatorInfo.Name);
            Assert.Equal("A", order.Signers.Single().AuthorisationLevel);
            Assert.Empty(orders[1].Signers ?? new List<SignerInfoEntity>());
        }

        private const string Pain00100103 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.001.001.03"">
  <CstmrCdtTrfInitn>
    <GrpHdr><MsgId>M1</MsgId><CreDtTm>2024-05-02T09:15:00</CreDtTm><NbOfTxs>2</NbOfTxs></GrpHdr>
    <PmtInf>
      <PmtInfId>P1</PmtInfId><PmtMtd>TRF</PmtMtd><ReqdExctnDt>2024-05-06</ReqdExctnDt>
      <Dbtr><Nm>Werkzeugbau Schmidt GmbH</Nm></Dbtr>
      <DbtrAcct><Id><IBAN>DE89370400440532013000</IBAN></Id></DbtrAcct>
      <DbtrAgt><FinInstnId><BIC>COBADEFFXXX</BIC></FinInstnId></DbtrAgt>
      <CdtTrfTxInf>
        <PmtId><EndToEndId>E1</EndToEndId></PmtId>
        <Amt><InstdAmt Ccy=""EUR"">1250.00</InstdAmt></Amt>
        <CdtrAgt><FinInstnId><BIC>BELADEBEXXX</BIC></FinInstnId></CdtrAgt>
        <Cdtr><Nm>Stahlhandel Berlin KG</Nm></Cdtr>
        <CdtrAcct><Id><IBAN>DE02100500000054540402</IBAN></Id></CdtrAcct>
        <RmtInf><Ustrd>Rechnung 2024-0815</Ustrd></RmtInf>
      </CdtTrfTxInf>
      <CdtTrfTxInf>
        <PmtId><EndToEndId>E2</EndToEndId></PmtId>
        <Amt><InstdAmt Ccy=""EUR"">500.50</InstdAmt></Amt>
        <Cdtr><Nm>Spedition Nord GmbH</Nm></Cdtr>
        <CdtrAcct><Id><IBAN>DE02200505501015871393</IBAN></Id></CdtrAcct>
      </CdtTrfTxInf>
    </PmtInf>
  </CstmrCdtTrfInitn>
</Document>";

        private const string Container = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<conxml xmlns=""urn:conxml:xsd:container.nnn.001.02"">
  <CreDtTm>2024-05-02T09:15:00</CreDtTm>
  <MsgPain001>
    <HashValue>00</HashValue><HashAlgorithm>SHA256</HashAlgorithm>
    <Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.001.001.02"">
      <CstmrCdtTrfInitn>
        <PmtInf>
          <ReqdExctnDt>2024-05-06</ReqdExctnDt>
          <Dbtr><Nm>Werkzeugbau Schmidt GmbH</Nm></Dbtr>
          <DbtrAcct><Id><IBAN>DE89370400440532013000</IBAN></Id></DbtrAcct>
          <DbtrAgt><FinInstnId><Othr><Id>NOTPROVIDED</Id></Othr></FinInstnId></DbtrAgt>
          <CdtTrfTxInf>
            <Amt><InstdAmt Ccy=""EUR"">1250.00</InstdAmt></Amt>
            <CdtrAgt><FinInstnId><BIC>BELADEBEXXX</BIC></FinInstnId></CdtrAgt>
            <Cdtr><Nm>Stahlhandel Berlin KG</Nm></Cdtr>
            <CdtrAcct><Id><IBAN>DE02100500000054540402</IBAN></Id></CdtrAcct>
            <Purp><Cd>SUPP</Cd></Purp>
          </CdtTrfTxInf>
        </PmtInf>
      </CstmrCdtTrfInitn>
    </Document>
  </MsgPain001>
</conxml>";

        private const string Pain00800102 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.008.001.02"">
  <CstmrDrctDbtInitn>
    <GrpHdr><MsgId>M2</MsgId><CreDtTm>2024-05-03T14:05:00</CreDtTm></GrpHdr>
    <PmtInf>
      <ReqdColltnDt>2024-05-08</ReqdColltnDt>
      <Cdtr><Nm>Werkzeugbau Schmidt GmbH</Nm></Cdtr>
      <CdtrAcct><Id><IBAN>DE89370400440532013000</IBAN></Id></CdtrAcct>
      <CdtrAgt><FinInstnId><BIC>COBADEFFXXX</BIC></FinInstnId></CdtrAgt>
      <DrctDbtTxInf>
        <InstdAmt Ccy=""EUR"">89.90</InstdAmt>
        <DbtrAgt><FinInstnId><BIC>HASPDEHHXXX</BIC></FinInstnId></DbtrAgt>
        <Dbtr><Nm>Spedition Nord GmbH</Nm></Dbtr>
        <DbtrAcct><Id><IBAN>DE02200505501015871393</IBAN></Id></DbtrAcct>
        <RmtInf><Ustrd>Wartung Mai</Ustrd></RmtInf>
      </DrctDbtTxInf>
    </PmtInf>
  </CstmrDrctDbtInitn>
</Document>";

        public static IEnumerable<object[]> OrderDetails => new[]
        {
            // file at the bank (null: the sample HVT.xml), transactions: recipient account, holder, bank code, amount, credit
            new object[] { null, new[] { "DE02100500000054540402|Stahlhandel Berlin KG|BELADEBEXXX|1250.00|False", "DE02200505501015871393|Spedition Nord GmbH|HASPDEHHXXX|500.50|False" } },
            new object[] { Pain00100103, new[] { "DE02100500000054540402|Stahlhandel Berlin KG|BELADEBEXXX|1250,00|True", "DE02200505501015871393|Spedition Nord GmbH|-|500,50|True" } },
            new object[] { Container, new[] { "DE02100500000054540402|Stahlhandel Berlin KG|BELADEBEXXX|1250,00|False" } },
            new object[] { Pain00800102, new[] { "DE02200505501015871393|Spedition Nord GmbH|HASPDEHHXXX|89,90|False" } },
        };

        [Theory]
        [MemberData(nameof(OrderDetails))]
        public async Task ObtainOrderInfosParsesTheOrderDetails(string hvt, string[] expected)
        {
            if (hvt != null)
            {
                File.WriteAllText(Path.Combine(bankFolder, "HVT.xml"), hvt);
            }
            SaveAccountWithBankKeys();
            var order = new BankOrderEntity { FkAccountEntity = env.Accounts.GetAllAccounts().Single().Id, OrderType = "CCT", OrderID = "A0B1", OrderDetailsAvailable = true };

            List<BankOrderInfoEntity> infos = await manager.ObtainOrderInfos(order, ServiceTestEnvironment.AuthPassword).WaitAsync(Timeout);

            Assert.Equal(expected, infos.Select(i =>
            {
                AccountInfoEntity recipient = i.AccountInfos.Single(a => a.Role == Role.Recipient);
                return string.Join("|", recipient.AccountNumber, recipient.AccountHolder, recipient.BankCode, i.Amount, i.Credit);
            }));
            Assert.All(infos, i => Assert.Equal("DE89370400440532013000", i.AccountInfos.Single(a => a.Role == Role.Originator).AccountNumber));
            Assert.All(infos, i => Assert.Equal(2024, new DateTime(i.ExecutionDate).Year));
        }

        [Fact]
        public async Task MissingOrderDetailsEndWithAnEbicsError()
        {
            File.Delete(Path.Combine(bankFolder, "HVT.xml"));
            SaveAccountWithBankKeys();
            var order = new BankOrderEntity { FkAccountEntity = env.Accounts.GetAllAccounts().Single().Id, OrderType = "CCT", OrderID = "A0B1" };

            Assert.Empty(await manager.ObtainOrderInfos(order, ServiceTestEnvironment.AuthPassword).WaitAsync(Timeout));
            Assert.Contains("[EBICS_", manager.LastError);
        }

        [Fact]
        public async Task GetSupportedEBICSVersionsReadsTheVersionsOfTheBank()
        {
            Assert.Equal(new[] { "02.40", "02.50", "03.00" },
                await manager.GetSupportedEBICSVersions("50040000", "https://ebics.bank.example/ebics", "EBIXHOST").WaitAsync(Timeout));
        }

        [Fact]
        public async Task KeysAndSignaturesAreUploadedAsTheirEbicsOrders()
        {
            SaveAccountWithBankKeys();

            Assert.True(await manager.SendPublicUserAuthCryptKeys(account).WaitAsync(Timeout));
            Assert.True(await manager.SendPublicUserSignKey(account).WaitAsync(Timeout));
            Assert.Single(Directory.GetFiles(bankFolder, "HIA_*.dat"));
            Assert.Single(Directory.GetFiles(bankFolder, "INI_*.dat"));

            var order = new BankOrderEntity { FkAccountEntity = env.Accounts.GetAllAccounts().Single().Id, OrderType = "CCT", OrderID = "A0B1", DataDigest = "q83v" };
            Assert.True(await manager.SignOrder(order, ServiceTestEnvironment.AuthPassword, ServiceTestEnvironment.SignPassword).WaitAsync(Timeout));
            Assert.True(await manager.CancelOrders(new List<BankOrderEntity> { order, order }, ServiceTestEnvironment.AuthPassword, ServiceTestEnvironment.SignPassword).WaitAsync(Timeout));
            Assert.Single(Directory.GetFiles(bankFolder, "HVE_*.dat"));
            Assert.Equal(2, Directory.GetFiles(bankFolder, "HVS_*.dat").Length);
            Assert.False(await manager.SignOrder(order, ServiceTestEnvironment.AuthPassword, "falsches Passwort").WaitAsync(Timeout));
        }

        [Fact]
        public async Task TheSignatureOfAnOrderHashComesBackFromTheKernel()
        {
            SaveAccountWithBankKeys();
            var order = new BankOrderEntity { FkAccountEntity = env.Accounts.GetAllAccounts().Single().Id, OrderType = "CCT", OrderID = "A0B1", DataDigest = "0a1b2c3d4e5f" };

            string signature = await manager.GetSignedOrderHashForBankOrder(order, ServiceTestEnvironment.AuthPassword, ServiceTestEnvironment.SignPassword, true).WaitAsync(Timeout);

            Assert.Equal(Convert.ToBase64String(SHA256.HashData(new byte[] { 0x0a, 0x1b, 0x2c, 0x3d, 0x4e, 0x5f })), signature);
        }

        public void Dispose() => env.Dispose();
    }
}
