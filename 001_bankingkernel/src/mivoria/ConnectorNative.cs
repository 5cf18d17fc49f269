/*
 * Wraps a native connector library. The constructor creates a native connector from JSON
 * configuration, six callback delegates and a GCHandle pointer to the client, and keeps the
 * pointer it gets back. Callers then queue tasks with AddTask, run them with Execute, and pass
 * dialog answers back through GetUserResponse. While native code runs it calls the private
 * callback methods, which check their text and forward it to the client interface. If native
 * creation throws, bCallNative is cleared and later native calls are skipped; Dispose or the
 * finalizer deletes the connector and frees the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace mivoria
{
    public sealed class CFConnectorNative : IDisposable
    {
        private const string dllName = "banking_kernel";
        /// <summary>
        /// Strings go out as null-terminated ANSI text and each delegate is marshalled to a Cdecl
        /// function pointer. The returned nint is the native connector that every later native call
        /// takes as its first argument.
        /// </summary>
        [DllImport("banking_kernel", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "new_SFBKConnector_1")]
        private static extern nint CreateConnectorNative([MarshalAs(UnmanagedType.LPStr)]string jsonData, CallbackShowCallbackDialog clbShowDialog, CallbackStoreTaskResult clbStoreTaskResult, CallbackHandleErrors clbHandleErrors, CallbackAddTransmissionProtocolEntry clbAddTransmissionProtocolEntry, CallbackAddProtocolEntry clbkAddProtocolEntry, CallbackSetStatusText clbSetStatusText, nint context);
        [DllImport("banking_kernel", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "delete_SFBKConnector" )]
        private static extern bool DeleteConnectorNative(nint pMIVORIA);
        [DllImport("banking_kernel", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "sfbk_addTask")]
        private static extern bool AddTaskNative(nint pMIVORIA, [MarshalAs(UnmanagedType.LPStr)] string jsonData);
        [DllImport("banking_kernel", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "sfbk_runAllTasks")]
        private static extern bool ExecuteNative(nint pMIVORIA);
        /// <summary>
        /// Hands the JSON answer to a dialog request back to the native connector.
        /// </summary>
        [DllImport("banking_kernel", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "sfbk_impl_apple_getCallbackUserResponse")]
        private static extern void GetUserResponse(nint pMIVORIA, [MarshalAs(UnmanagedType.LPStr)] string jsonData);

        /// <summary>
        /// The delegate fields keep the callbacks referenced for as long as this object lives.
        /// Native code holds only raw function pointers, which the garbage collector does not
        /// track.
        /// </summary>
        private CallbackShowCallbackDialog clbShowDialog;
        private CallbackStoreTaskResult clbStoreTaskResult;
        private CallbackSetStatusText clbSetStatusText;
        private CallbackAddProtocolEntry clbAddProtocolEntry;
        private CallbackHandleErrors clbHandleErrors;
        private CallbackAddTransmissionProtocolEntry clbAddTransmissionProtocolEntry;
        private IClientCFConnector2 client;
        /// <summary>
        /// Pointer form of the GCHandle to client, passed to native code as its context value; it
        /// is zero once freed.
        /// </summary>
        private nint instancePtr;
        private nint pMIVORIA;
        private bool disposed;
        private string connectorInstanceID;
        /// <summary>
        /// Starts true and becomes false only when native creation throws. Every native call checks
        /// it first.
        /// </summary>
        private bool bCallNative = true;

        public CFConnectorNative(IClientCFConnector2 client, string connectorConfigKernelJson)
        {
            this.client = client;
            // A normal GCHandle keeps client reachable and yields a pointer-sized value for native
            // code; Dispose frees it.
            instancePtr = GCHandle.ToIntPtr(GCHandle.Alloc(client));
            clbShowDialog = new CallbackShowCallbackDialog(ShowCallbackDialog);
            clbStoreTaskResult = new CallbackStoreTaskResult(StoreTaskResult);
            clbSetStatusText = new CallbackSetStatusText(SetStatusText);
            clbAddProtocolEntry = new CallbackAddProtocolEntry(AddProtocolEntry);
            clbHandleErrors = new CallbackHandleErrors(HandleErrors);
            clbAddTransmissionProtocolEntry = new CallbackAddTransmissionProtocolEntry(AddTransmissionProtocolEntry);
           
            // With a null client no native connector is created, so pMIVORIA stays zero and
            // connectorInstanceID stays null.
            if ((client != null))
            {
                try
                {
                    if (bCallNative)
                    {
                        pMIVORIA = CreateConnectorNative(connectorConfigKernelJson, clbShowDialog, clbStoreTaskResult, clbHandleErrors, clbAddTransmissionProtocolEntry, clbAddProtocolEntry, clbSetStatusText, instancePtr);
                    }
                }
                catch (Exception)
                {
                    // Any exception from the native call, such as a missing library or entry
                    // point, disables later native calls instead of propagating.
                    bCallNative = false;
                }
                // Decimal text of the native pointer, which is "0" when creation threw.
                connectorInstanceID = pMIVORIA.ToString();
            }
        }

        ~CFConnectorNative()
        {
            Dispose(false);
        }     
        private string GetConnectorInstanceID()
        {
            return connectorInstanceID;
        }

        public string CreateTaskId()
        {
            // Returns fresh random GUID text on each call, without involving the native connector.
            string id = Guid.NewGuid().ToString();
            return id;
        }

        public bool AddTask(string taskJson )
        {
            bool bRet = false;
            // A null client or empty task JSON returns false without calling native code. An
            // exception from the native call is swallowed, and the method also returns false.
            if ((client != null) && (!String.IsNullOrEmpty(taskJson)))
            {
                try
                {
                    if (bCallNative)
                    {                
                        bRet = AddTaskNative(pMIVORIA, taskJson);
                    }
                }
                catch (Exception)
                {
                }
            }
            return bRet;
        }

        public bool Execute()
        {
            // Returns the native run result, or false when native calls are disabled or the call
            // throws.
            bool bret = false;
            try
            {              
                if (bCallNative)
                {
                    bret = ExecuteNative(pMIVORIA);                   
                }
            }
            catch (Exception)
            {
            }
            return bret;
        }
        // Nachfolgene Methoden sind Delegates und werden automatisch gerufen, wenn die Connectorbibliothek einem Callback ausloesen moechte
        //
        // Achtung: die Signatur (Parametertypen und Rueckgabewerte) der Methoden muessen mit den Delegates uebereinstimmen
        private int ShowCallbackDialog(nint pMIVORIA, string jsonData, nint pCntx)
        {
            // Returns -1 without asking the client when client is null or jsonData is empty;
            // otherwise the client's integer goes back to native code. The pMIVORIA parameter
            // hides the field of the same name in these callbacks.
            int nRet = -1;

            if ((client != null) && (!String.IsNullOrEmpty(jsonData)))
            {
                nRet = client.ShowCallbackDialog(jsonData);              
            }
              
            return nRet;
        }
        
        private void StoreTaskResult(nint pMIVORIA, string jsonData, nint pCntx)
        {
            if ((client != null) && (!String.IsNullOrEmpty(jsonData)))
            {
                // Drops any payload containing the text TaskResultUpd anywhere in it. For example,
                // {"x":"TaskResultUpd"} gives n = 6, so it is not stored; only other results reach
                // client.StoreTaskResult.
                int n = jsonData.IndexOf("TaskResultUpd");
                bool bUpdateResult = n >= 0;
                if (!bUpdateResult)
                {
                    client.StoreTaskResult(jsonData);
                }              
            }
        }

        /// <summary>
        /// Like the other forwarding callbacks, ignores null or empty text from native code.
        /// </summary>
        private void SetStatusText(nint pMIVORIA, string statusText, nint pCntx)
        {
            if ((client != null) && (!String.IsNullOrEmpty(statusText)))
            {
                client.SetStatusText(statusText);
            }
        }

        private void AddProtocolEntry(nint pMIVORIA, string content, nint pCntx)
        {
            if ((client != null) && (!String.IsNullOrEmpty(content)))
            {
                client.AddProtocolEntry(content);
            }
        }

        private void HandleErrors(nint pMIVORIA, string json, nint pCntx)
        {
            if ((client != null) && (!String.IsNullOrEmpty(json)))
            {
                client.HandleErrors(json);
            }
        }

        private void AddTransmissionProtocolEntry(nint pMIVORIA, string jsonData, nint pCntx)
        {
            if ((client != null) && (!String.IsNullOrEmpty(jsonData)))
            {
               client.AddTransmissionProtocolEntry(jsonData);
            }
        }

        public void GetUserResponse(string callbackResponseJson)
        {
            // Resolves to the private extern overload through its (nint, string) parameters.
            // Unlike AddTask, it does not check the JSON for null or empty.
            if (bCallNative)
            {
                GetUserResponse(pMIVORIA, callbackResponseJson);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running the cleanup a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer (false) and Dispose (true) take the same path, since disposing is never
        /// read. The disposed flag makes any repeat call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (bCallNative)
                {
                    DeleteConnectorNative(pMIVORIA);
                }
                if (instancePtr != 0)
                {
                    GCHandle.FromIntPtr(instancePtr).Free();
                    // Reset to zero after freeing, so the handle cannot be freed twice.
                    instancePtr = 0;
                }
            }
            disposed = true;
        }
        /* Delegates, Datentypen für Callbackmethoden */
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackAddProtocolEntry(nint pMIVORIA, string jsonData, nint pCntx);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackAddTransmissionProtocolEntry(nint pMIVORIA, string jsonData, nint pCntx);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackHandleErrors(nint pMIVORIA, string jsonData, nint pCntx);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSetStatusText(nint pMIVORIA, string jsonData, nint pCntx);
        /// <summary>
        /// Only the dialog callback returns a value: the int from client.ShowCallbackDialog, or -1.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int CallbackShowCallbackDialog(nint pMIVORIA, string jsonData, nint pCntx);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackStoreTaskResult(nint pMIVORIA, string jsonData, nint pCntx);
    }
}
