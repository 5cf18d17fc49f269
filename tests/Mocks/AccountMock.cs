namespace UMappe.Testing
{
    /// <summary>The account that AccountProviderMock reads: an AccountEntity as JSON (the mock sets its Id, host, origin and bank code).</summary>
    public static class AccountMock
    {
        public const string Json = @"{
  ""Context"": { ""Url"": ""https://ebics.bank.example/ebics"", ""HostId"": ""EBIXHOST"", ""PartnerId"": ""PARTNER1"", ""UserId"": ""USER1"" },
  ""BankCodes"": [ ""37040044"" ],
  ""BIC"": ""COBADEFFXXX"",
  ""Name"": ""Musterbank"",
  ""IniHasBeenSentToBankServer"": true,
  ""HiaHasBeenSentToBankServer"": true,
  ""BankKeysConfirmedByUser"": true,
  ""EnabledFetchingInfos"": true
}";
    }
}
