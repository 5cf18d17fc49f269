using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using mivoria;
using Xunit;

namespace Unterschriftenmappe.Tests.Kernel
{
    // The kernel job: the app hands EBICS tasks to mivoria.CFConnector, the native kernel (stubs/banking_kernel) answers through the client.
    [Collection("BankingKernel")]
    public class CFConnectorTests : IDisposable
    {
        private class Client : IClientCFConnector
        {
            public List<TaskResult> Results = new List<TaskResult>();
            public List<ErrorDto> Errors = new List<ErrorDto>();

            public void SetStatusText(string statusText) { }
            public void AddProtocolEntry(string content) { }
            public void HandleErrors(CFConnectorErrors connectorErrors) { Errors.AddRange(connectorErrors.ErrorDtos); }
            public void StoreTaskResult(TaskResult taskResult) { Results.Add(taskResult); }
            public int ShowCallbackDialog(CFCallbackData callbackData) { return -1; }
            public void AddTransmissionProtocolEntry(TransmissionProtocolEntryDto transmissionProtocolEntry) { }
        }

        // .NET keeps its own copy of the environment on Unix; the native kernel reads the C library's.
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        private readonly string bankDir = Directory.CreateTempSubdirectory("bank").FullName;

        public CFConnectorTests()
        {
            setenv("BANKING_KERNEL_BANK_DIR", bankDir, 1);
        }

        public void Dispose()
        {
            Directory.Delete(bankDir, true);
        }

        private static Client Run(pelratix.Task task)
        {
            var client = new Client();
            var config = new CFConnectorConfigKernel("nexxt.mobile", "5.0.0", "/a", "/b", "/c", "/d");
            using (var connector = new CFConnector(client, config))
            {
                connector.AddTask(task);
                connector.Execute();
            }
            return client;
        }

        private static TaskEbicsDownload Download(string orderType)
        {
            var access = new EbicsAccessDto("12345678", "", "USER1", "PARTNER1", 1, 10, 0, 25, 0, 280, 3) { BankUrl = "https://bank.invalid/ebics", HostId = "HOST1" };
            return new TaskEbicsDownload(access, new EbicsDto(new EbicsOrderDetailsDto { OrderType = orderType, OrderAttribute = "DZHNN" }, new EbicsOrderdataDto()));
        }

        [Fact]
        public void Download_returns_the_banks_order_data_to_the_client()
        {
            File.WriteAllText(Path.Combine(bankDir, "HVZ.xml"), "<HVZResponseOrderData>ü</HVZResponseOrderData>");
            var task = Download("HVZ");

            var client = Run(task);

            Assert.Empty(client.Errors);
            var result = Assert.Single(client.Results);
            Assert.Equal("EbicsTaskResult", result.ClassName);
            Assert.Equal(task.TaskId, result.TaskId);
            Assert.Equal(6, result.Status.StatusCode);
            var ebicsDto = Assert.IsType<EbicsDto>(Assert.Single(result.ResultDtos));
            Assert.Equal("<HVZResponseOrderData>ü</HVZResponseOrderData>", Encoding.UTF8.GetString(Convert.FromBase64String(ebicsDto.OrderData.DataBase64)));
        }

        [Fact]
        public void Download_without_data_at_the_bank_ends_in_HandleErrors()
        {
            var task = Download("HVT");

            var client = Run(task);

            var error = Assert.Single(client.Errors);
            Assert.Equal(task.TaskId, error.TaskId);
            Assert.Contains("[EBICS_", error.ErrorFreeText);
            var result = Assert.Single(client.Results);
            Assert.Equal(task.TaskId, result.TaskId);
            Assert.Equal(5, result.Status.StatusCode);
        }
    }
}
