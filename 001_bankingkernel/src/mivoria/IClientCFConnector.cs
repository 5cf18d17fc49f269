using System;
using Newtonsoft.Json;
using pelratix;

namespace mivoria
{
    // Primary interface to be used by all clients of libCFConnector
    public interface IClientCFConnector
    {

        // Updates the currently shown status text
        // @param statusText The new status text
        void SetStatusText(String statusText);

        // Add a new entry to the ClientProtocol
        // @param content The new protocol entry
        void AddProtocolEntry(String content);

        // Informs about an error state
        // @param connectorErrors The JSON container which holds all occured errors
        void HandleErrors(CFConnectorErrors connectorErrors);

        // Informs the client about new results
        // @param taskResult The JSON container which holds all results
        void StoreTaskResult(TaskResult taskResult);

        // Callback method to show a dynamic dialog
        // @param  callbackData Contains the JSON formatted callback data holding the key/value list
        // @return CFCallbackDataReturnCode The returned value is important, if the return value is not MIVORIA_CALLBACK_OK, an error will be created in the core
        int ShowCallbackDialog(CFCallbackData callbackData);

        // Callback to signal the client to add a new entry to ClientProtocol.json
        // @param transmissionProtocolEntry The transmission protocol entry
        void AddTransmissionProtocolEntry(TransmissionProtocolEntryDto transmissionProtocolEntry);
    }

    // Secondary interface passing JSON strings instead of typed objects.
    public interface IClientCFConnector2
    {

        // Updates the currently shown status text
        // @param statusText The new status text
        void SetStatusText(String statusText);

        // Add a new entry to the ClientProtocol
        // @param content The new protocol entry
        void AddProtocolEntry(String content);

        // Informs about an error state
        // @param connectorErrorsJson The JSON container which holds all occured errors
        void HandleErrors(String connectorErrorsJson);

        // Informs the client about new results
        // @param taskResultJson The JSON container which holds all results
        void StoreTaskResult(String taskResultJson);

        // Callback method to show a dynamic dialog
        // @param  callbackDataJson Contains the JSON formatted callback data holding the key/value list
        // @return CFCallbackDataReturnCode The returned value is important, if the return value is not MIVORIA_CALLBACK_OK, an error will be created in the core
        int ShowCallbackDialog(String callbackDataJson);

        // Callback to signal the client to add a new entry to ClientProtocol.json
        // @param transmissionProtocolEntryJson String with transmission protocol entry in JSON format
        void AddTransmissionProtocolEntry(String transmissionProtocolEntryJson);
    }

}
