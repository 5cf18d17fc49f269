using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using pelratix;

namespace mivoria
{
    // Primary class to hande different communication cascades.<br>
    //      Workflow on library based communications:<br>
    //      1) Call @see CFConnector::addTask to add one or multible tasks to the connector
    //      2) Call @see CFConnector::execute to let the lib handle the communication
    //      3) The lib reaches the callback functions for: @see IClientCFConnector::
    //      3.1) @see IClientCFConnector::addProtocolEntry for any protocol entries
    //      3.2) maybe statusText informations with @see IClientCFConnector::setStatusText
    //      3.3) Handle result from lib or errors from lib:
    //      3.3.1) @see IClientCFConnector::storeTaskResult
    //      3.3.2) @see IClientCFConnector::handleErrors
    public sealed class CFConnector : System.IDisposable, IClientCFConnector2
    {
        private IClientCFConnector client;
        private CFConnectorNative connectorImpl;
        private bool disposed = false;

        public CFConnector() : this(null, new CFConnectorConfigKernel("YOUR_PRODUCT_REGISTRATION_ID", "1.0", "/data/app/", "/sdcard/mivoria/appdata/", "/sdcard/mivoria/profil/", "/sdcard/mivoria/config/")) { }

        public CFConnector(IClientCFConnector client, CFConnectorConfigKernel connectorConfigKernel)
        {
            this.client = client;
            if (client != null && connectorConfigKernel != null)
            {
                String jsonConfig = "";
                try {
                    jsonConfig = JsonConvert.SerializeObject(connectorConfigKernel, Formatting.None, jsonSerializerSettings);
                    connectorImpl = new CFConnectorNative(this, jsonConfig);
                } catch(Exception ex) {
                    HandleExcection(ex, "CreateConnectorNative");
                }
            }
        }

        ~CFConnector()
        {
            Dispose(false);
        }

        // Creates a new unique task id
        public String CreateTaskId() {
            String taskId = Guid.NewGuid().ToString();
            return taskId;
        }

        // Add a task to be executed
        // @param task The task to be executed
        // @return true if task can be executed and so the adding task was successful, otherwise return false
        public bool AddTask(Task task) {
            bool result = false;
            if (client != null && task != null) {
                taskQueue.Add(task);
                String taskId = CreateTaskId ();
                task.TaskId = taskId;
                String serializedTask = "";
                try {
                    serializedTask = JsonConvert.SerializeObject(task, Formatting.None, jsonSerializerSettings);
                    result = true;
                } catch(Exception ex) {
                    HandleExcection(ex, "addTask");
                }
                connectorImpl.AddTask (serializedTask);
            }
            return result;
        }

        // Execute all added task(s) it will return all available results / errors with it's callback methods
        // @return true if execution could be done, otherwise return false
        public bool Execute() {
            bool result = false;
            try
            {
                if (client != null)
                {

                    connectorImpl.Execute();
                    result = true;
                }
                taskQueue.Clear();
            } catch(Exception ex) {
                HandleExcection(ex, "Execute");
            }

            return result;
        }

        // Get access to previously added task to fetch further information and results.
        // @param taskId unique Id to the corresponing task
        // @return null if task id is not known
        public Task GetTask(String taskId) {
            Task task = null;
            if (!String.IsNullOrEmpty(taskId)) {
                foreach(Task t in taskQueue) {
                    if (t.TaskId == taskId) {
                        task = t;
                        break;
                    }
                }
            }
            return task;
        }

        private void HandleExcection(Exception e, string errorText) {
            ErrorDto errorDto = new ErrorDto();
            errorDto.ErrorCode = 4711L;
            errorDto.ErrorText = errorText;
            errorDto.ErrorFreeText = e.StackTrace;
            HandleErrors (errorDto);
        }

        private void HandleErrors(ErrorDto errorDto) {
            CFConnectorErrors cFConnectorErrors = new CFConnectorErrors();
            cFConnectorErrors.ErrorDtos.Add (errorDto);
            if (client != null) {
                client.HandleErrors(cFConnectorErrors);
                client.AddProtocolEntry("-Error ---------------------------------------------");
                client.AddProtocolEntry(errorDto.ToString());
                client.AddProtocolEntry("----------------------------------------------------");
            }
        }

        public void Dispose() {
            Dispose (true);
            GC.SuppressFinalize (this);
        }

        private void Dispose (bool disposing) {
            if (!disposed) {
                if (connectorImpl != null)
                {
                    connectorImpl.Dispose ();
                }
            }
            disposed = true;
        }

        // IClientCFConnector2 methods
        public void SetStatusText(string statusText)
        {
            if (client != null)
            {
                client.SetStatusText (statusText);
            }
        }
        public void AddProtocolEntry(string content)
        {
            if (client != null)
            {
                client.AddProtocolEntry (content);
            }
        }
        public void HandleErrors(string connectorErrorsJson)
        {
            if (client != null && !String.IsNullOrEmpty(connectorErrorsJson))
            {
                try {
                    CFConnectorErrors cfConnectorErrors = JsonConvert.DeserializeObject<CFConnectorErrors>(connectorErrorsJson);
                    client.HandleErrors (cfConnectorErrors);
                } catch(Exception ex) {
                    HandleExcection(ex, "HandleErrors");
                }
            }
        }

        public void StoreTaskResult(string taskResultJson)
        {
            if (client != null && !String.IsNullOrEmpty (taskResultJson))
            {
                try {
                    TaskResult taskResult = JsonConvert.DeserializeObject <TaskResult >(taskResultJson);
                    client.StoreTaskResult(taskResult);
                } catch(Exception ex) {
                    HandleExcection(ex, "storeTaskResult");
                }
            }
        }

        public int ShowCallbackDialog(string callbackDataJson)
        {
            String responseJson = "";
            int returnValue = -1;
            if (client != null && !String.IsNullOrEmpty(callbackDataJson))
            {
                try {
                    CFCallbackData callbackData = JsonConvert.DeserializeObject<CFCallbackData>(callbackDataJson);
                    returnValue = client.ShowCallbackDialog(callbackData);
                    if (returnValue != -1) {
                        responseJson = JsonConvert.SerializeObject(callbackData, Formatting.None, jsonSerializerSettings);
                        connectorImpl.GetUserResponse (responseJson);
                    }
                } catch(Exception ex) {
                    HandleExcection(ex, "showCallbackDialog");
                }
            }
            return returnValue;
        }

        public void AddTransmissionProtocolEntry(string transmissionProtocolEntryJson)
        {
            if (client != null && !String.IsNullOrEmpty(transmissionProtocolEntryJson))
            {
                try {
                    TransmissionProtocolEntryDto transmissionProtocolEntry = JsonConvert.DeserializeObject<TransmissionProtocolEntryDto>(transmissionProtocolEntryJson);
                    client.AddTransmissionProtocolEntry(transmissionProtocolEntry);
                } catch(Exception ex) {
                    HandleExcection(ex, "AddTransmissionProtocolEntry");
                }
            }
        }

        private List<Task> taskQueue = new List<Task>();
        private JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore};
    }
}
