/*
 * Routes one finished connector task result to whichever caller is waiting for it, and persists
 * any account changes that the result implies. The task result's class name picks the branch. A
 * signature result yields a base64 signature. A database result completes the pending key or
 * account request for the current mode, saving new keys or disabling the account where needed. An
 * EBICS result decodes the returned order data and parses it into bank keys, order lists, payment
 * entries or version numbers. The method also removes the task id from `_unsentResults`, and only
 * once that set is empty does it complete the mode-level sources for HVZ, HPB, HVT, HEV, VSS and
 * VSZ. It reads the state prepared before the request started: `_currentMode`,
 * `_taskResultToAccountLink`, the pending key and password fields, and `_accountOverview`.
 */
using mivoria;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using U = global::UMappe.Utilities;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Security;
using UMappe.Services.XML;
using src = UMappe.Services.XML.DTO;
using UMappe.Services.Marshaller;
using UMappe.Diagnostics;

namespace UMappe.Services.EbicsTransaction
{
    /// <summary>
    /// An instance of this class implements the result handling of any EBICS transaction.
    /// </summary>
    public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
    {
        /// <summary>
        /// These values are compared with `taskResult.ClassName` in the switch below, using exact,
        /// case-sensitive string matching. A class name that matches none of them skips every
        /// per-class branch, but it still reaches the bookkeeping at the end of the method. That
        /// bookkeeping can complete the mode-level sources when it was the last outstanding result.
        /// </summary>
        private const String TaskResultClassOrderSignature = "OrderSignatureTaskResult";
        /// <summary>
        /// This class name marks results whose DTOs are ignored. Only the status code and
        /// `_currentMode` decide what happens for them.
        /// </summary>
        private const String TaskResultClassDataBase = "DataBaseTaskResult";
        /// <summary>
        /// This class name marks results whose DTOs carry base64 order data that the bank returned
        /// for the current mode.
        /// </summary>
        private const String TaskResultClassEbics = "EbicsTaskResult";

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// `IClientCFConnector` reference. Each task result of the running transaction is expected
        /// to arrive here once. The mode-level completion only fires when the last id in
        /// `_unsentResults` has been removed.
        /// </summary>
        void IClientCFConnector.StoreTaskResult(TaskResult taskResult)
        {
            // The account stays null in two cases: `_taskResultToAccountLink` is null, because the
            // null-conditional call then never runs, or the map has no entry for this task id.
            // Every branch below that writes to an account checks for null first. A result without
            // a link is therefore still reported to its waiter, but nothing is saved.
            AccountEntity account = null;

            _taskResultToAccountLink?.TryGetValue(taskResult.TaskId, out account);

            // Only an exact match with the success status code counts as success; any other code
            // is treated as failure. The same flag is reused by the final switch for HPB, VSS and
            // VSZ. Those modes therefore report the status of whichever result arrived last.
            Boolean success = taskResult.Status.StatusCode == (int)CFConnectorStatusCode.MIVORIA_STATUS_SUCCESS;

            switch (taskResult.ClassName)
            {
                /*
                 * Get the signature
                 */
                case TaskResultClassOrderSignature:
                    // The signature defaults to an empty string, which is what the waiting caller
                    // receives when no usable DTO is present.
                    string signature = String.Empty;
                    // A null or empty DTO list goes to the else branch and delivers an empty
                    // string, so the waiter is never left pending for this class of result.
                    if (taskResult.ResultDtos != null && taskResult.ResultDtos.Count > 0)
                    {
                        // The loop body always ends with `break`, so only the first DTO is
                        // examined. If that DTO is not an `EbicsOrderSignatureDto`, the result is
                        // an empty string, even when a later entry would have matched.
                        foreach (DtoBase dto in taskResult.ResultDtos)
                        {
                            EbicsOrderSignatureDto ebicsOrderSignatureDto = dto as EbicsOrderSignatureDto;

                            signature = String.Empty;

                            if (!(ebicsOrderSignatureDto is null))
                            {
                                // The value is passed on unchanged. If the DTO's
                                // `OrderSignatureBase64` property is itself null, null is what
                                // gets delivered.
                                signature = ebicsOrderSignatureDto.OrderSignatureBase64;
                            }

                            // The signature is delivered through
                            // `hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource`.
                            // Whoever awaits that source receives either base64 text or an empty
                            // string.
                            hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.TrySetResult(signature);
                            break;
                        }
                    }
                    else
                    {
                        hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.TrySetResult(String.Empty);
                    }
                    break;

                // For this class, the action depends only on the mode the transaction was started
                // in. Modes without a case here, such as HPB or HVZ, do nothing in this branch.
                // They are completed later by the final switch.
                case TaskResultClassDataBase:
                    switch (_currentMode.ToOrderMode())
                    {
                        // HVE and HVS share one completion source. VSS and VSZ use the same source
                        // in the final switch, so the waiter must know which mode it started.
                        case EbicsTransactionMode.HVE:
                        case EbicsTransactionMode.HVS:
                            hveSignatureRequestCompletionSource.TrySetResult(success);
                            break;
                        case EbicsTransactionMode.HIA: hiaRequestCompletionSource.TrySetResult(success); break;
                        case EbicsTransactionMode.INI: iniRequestCompletionSource.TrySetResult(success); break;
                        case EbicsTransactionMode.SPR:
                            // A successful SPR disables the linked account and saves it before the
                            // waiter is released, so the waiter sees the stored state. A failed
                            // SPR leaves the account unchanged but still reports false.
                            if (account != null && success)
                            {
                                account.Disabled = true;
                                _accountProvider.Save(account);
                            }
                            sprRequestCompletionSource.TrySetResult(success);
                            break;
                        case EbicsTransactionMode.HCA:

                            /*
                                Store the new keys for that account
                            */
                            if (account != null && success &&
                                newHcaAuthenticationKey != null && newHcaAuthenticationKey.Data.Length != 0 &&
                                newHcaEncryptionKey != null && newHcaEncryptionKey.Data.Length != 0)
                            {
                                // Both new keys are written only when the account is linked, the
                                // status is success, and both pending keys exist with non-empty
                                // `Data`. If either key is missing, neither one is stored, so the
                                // account never receives one new HCA key without the other.
                                account.SetKey(KeyType.PrivateUserAuthenticationKey, newHcaAuthenticationKey);
                                account.SetKey(KeyType.PrivateUserEncryptionKey, newHcaEncryptionKey);
                                // The two password keys prepared by the caller are passed to
                                // `Save` with the account. They must still be set when this result
                                // arrives, because they are cleared immediately afterwards.
                                _accountProvider.Save(account, authenticationPasswordKey, signaturePasswordKey);
                            }

                            // The pending keys and password keys are cleared whether the call
                            // succeeded or not. A repeated HCA attempt must set them again. A
                            // second HCA result in the same transaction would find them null and
                            // store nothing.
                            newHcaAuthenticationKey = null;
                            newHcaEncryptionKey = null;
                            authenticationPasswordKey = null;
                            signaturePasswordKey = null;

                            // Completion comes after the save and the clearing, so an awaiting
                            // caller can rely on the account already being persisted on success.
                            hcaRequestCompletionSource.TrySetResult(success);
                            break;
                        case EbicsTransactionMode.PUB:

                            /*
                             * Store the new key for that account
                             */
                            if (account != null && success &&
                                newPubUserSignatureKey != null && newPubUserSignatureKey.Data.Length != 0)
                            {
                                // This is the same pattern as HCA, but with a single key. The
                                // signature key is stored only for a linked account, a successful
                                // status and non-empty key data. The save also uses the caller's
                                // password keys.
                                account.SetKey(KeyType.PrivateUserSignatureKey, newPubUserSignatureKey);
                                _accountProvider.Save(account, authenticationPasswordKey, signaturePasswordKey);
                            }

                            // The pending signature key and both password keys are reset
                            // regardless of the outcome. Each PUB run must therefore supply fresh
                            // values before it starts.
                            newPubUserSignatureKey = null;
                            authenticationPasswordKey = null;
                            signaturePasswordKey = null;

                            pubRequestCompletionSource.TrySetResult(success);
                            break;
                    }
                    break;

                // Every DTO in the result is inspected. Entries that are not `EbicsDto`, or whose
                // `OrderData.DataBase64` is null or empty, are skipped silently. When nothing
                // usable is found, the HVT and HEV waiters are released by the final switch with
                // empty lists.
                case TaskResultClassEbics:
                    /* Get the response results and check for a BankOrders or BankKeys */
                    List<DtoBase> results = taskResult.ResultDtos ?? new List<DtoBase>();
                    // Unlike the signature branch, every DTO is processed. For HVZ, all of them
                    // add entities to `_accountOverview`. For HVT and HEV, each qualifying DTO
                    // calls `TrySetResult` again, and only the first call that completes the
                    // source decides what the waiter receives.
                    foreach (DtoBase dto in results)
                    {
                        EbicsDto ebicsDto = dto as EbicsDto;

                        /* Check the response for a DataBase64 */
                        if (!(ebicsDto is null))
                        {
                            // Only DTOs that carry non-empty base64 order data are decoded. The
                            // rest of the handling for this DTO is skipped otherwise.
                            if (ebicsDto.OrderData != null && !string.IsNullOrEmpty(ebicsDto.OrderData.DataBase64))
                            {
                                /* Convert to string data for processing */
                                byte[] data = Convert.FromBase64String(ebicsDto.OrderData.DataBase64);
                                // The decoded bytes are read as UTF-8 text, because every parser
                                // below works on a string. Text that is not valid base64 makes
                                // `Convert.FromBase64String` throw `FormatException` on the line
                                // above. That happens outside the HVT try block, so the exception
                                // leaves this method before the task id is removed from
                                // `_unsentResults`.
                                string filedata = Encoding.UTF8.GetString(data, 0, data.Length);

                                // The same decoded text is interpreted according to the mode the
                                // transaction was started in. A mode without a case here discards
                                // the data.
                                switch (_currentMode.ToOrderMode())
                                {
                                    /* 
                                     * Process the HPB results
                                     * Check if keys are available, if yes
                                     * check whether they have changed, if yes
                                     * update the Account entity
                                     */
                                    case EbicsTransactionMode.HPB:
                                        // The HPB order data is parsed into the response type. A
                                        // null parse result skips all key handling, and the HPB
                                        // outcome is then reported only by the final switch.
                                        src.HPBOrderData.HPBResponseOrderData hpbResponseOrderData = XMLParser<src.HPBOrderData.HPBResponseOrderData>.Parse(filedata);
                                        if (hpbResponseOrderData != null)
                                        {
                                            byte[] authKeyDerblob = null;
                                            // "A005" is the version label used when the response
                                            // leaves `AuthenticationVersion` empty or omits the
                                            // key info block.
                                            string authKeyVersion = "A005";
                                            if (hpbResponseOrderData.AuthenticationPubKeyInfo?.PubKeyValue?.RSAKeyValue != null)
                                            {
                                                // The base64 modulus and exponent are decoded and
                                                // combined by `KeyConverter` into a DER public key
                                                // blob. When `RSAKeyValue` is absent, the blob stays
                                                // null, and the `Key` built below has null `Data`.
                                                authKeyDerblob = KeyConverter.ConvertComponentsToPublicDer(Convert.FromBase64String(hpbResponseOrderData.AuthenticationPubKeyInfo.PubKeyValue.RSAKeyValue.Modulus),
                                                        Convert.FromBase64String(hpbResponseOrderData.AuthenticationPubKeyInfo.PubKeyValue.RSAKeyValue.Exponent));
                                            }

                                            if (hpbResponseOrderData.AuthenticationPubKeyInfo != null && !string.IsNullOrEmpty(hpbResponseOrderData.AuthenticationPubKeyInfo.AuthenticationVersion))
                                            {
                                                authKeyVersion = hpbResponseOrderData.AuthenticationPubKeyInfo.AuthenticationVersion;
                                            }

                                            // This key object is built even when the blob is null.
                                            // The comparisons further down decide whether it is
                                            // stored.
                                            Key authKeyDer = new Key
                                            {
                                                Version = authKeyVersion,
                                                Data = authKeyDerblob
                                            };


                                            byte[] encKeyDerblob = null;
                                            // "E002" is the version label used when the encryption
                                            // key info has no `EncryptionVersion`.
                                            string encKeyVersion = "E002";
                                            if (hpbResponseOrderData.EncryptionPubKeyInfo?.PubKeyValue?.RSAKeyValue != null)
                                            {
                                                // The encryption key is converted exactly like the
                                                // authentication key: base64 modulus and exponent
                                                // become a DER public key, or null when
                                                // `RSAKeyValue` is missing.
                                                encKeyDerblob = KeyConverter.ConvertComponentsToPublicDer(Convert.FromBase64String(hpbResponseOrderData.EncryptionPubKeyInfo.PubKeyValue.RSAKeyValue.Modulus),
                                                        Convert.FromBase64String(hpbResponseOrderData.EncryptionPubKeyInfo.PubKeyValue.RSAKeyValue.Exponent));
                                            }

                                            if (hpbResponseOrderData.EncryptionPubKeyInfo != null && !string.IsNullOrEmpty(hpbResponseOrderData.EncryptionPubKeyInfo.EncryptionVersion))
                                            {
                                                encKeyVersion = hpbResponseOrderData.EncryptionPubKeyInfo.EncryptionVersion;
                                            }

                                            Key encKeyDer = new Key
                                            {
                                                Version = encKeyVersion,
                                                Data = encKeyDerblob
                                            };

                                            // Without a linked account, the parsed bank keys are
                                            // discarded. The HPB waiter still receives the status
                                            // flag from the final switch.
                                            if (account != null)
                                            {
                                                Key oldAuthKey = account.GetKey(KeyType.PublicBankAuthenticationKey);
                                                Key oldEncKey = account.GetKey(KeyType.PublicBankEncryptionKey);

                                                // The flag is reset on every HPB response that
                                                // reaches this point, so it only reflects changes
                                                // found in this response. The account is saved after
                                                // the checks below whether or not anything changed.
                                                account.BankKeysHaveChanged = false;
                                                // When the account has neither bank key yet, both
                                                // parsed keys are stored unconditionally and the
                                                // change flag is set. This happens even if a parsed
                                                // key ended up with null `Data` because the response
                                                // lacked its RSA values.
                                                if (oldAuthKey == null && oldEncKey == null)
                                                {
                                                    account.SetKey(KeyType.PublicBankAuthenticationKey, authKeyDer);
                                                    account.SetKey(KeyType.PublicBankEncryptionKey, encKeyDer);
                                                    account.BankKeysHaveChanged = true;
                                                }
                                                else
                                                {
                                                    // An existing key is replaced only when its stored
                                                    // bytes differ from the new ones. For example, a
                                                    // stored authentication blob identical to the
                                                    // received one leaves that key and the flag
                                                    // untouched. A stored key with null `Data` is never
                                                    // replaced here. If only one of the two old keys
                                                    // existed, the missing one is not filled in on this
                                                    // path.
                                                    if (oldAuthKey != null && oldAuthKey.Data != null &&
                                                        !oldAuthKey.Data.SequenceEqual(authKeyDer.Data))
                                                    {
                                                        account.SetKey(KeyType.PublicBankAuthenticationKey, authKeyDer);
                                                        account.BankKeysHaveChanged = true;
                                                    }
                                                    // The encryption key gets the same byte comparison
                                                    // as the authentication key. A change in either key
                                                    // is enough to set `BankKeysHaveChanged`.
                                                    if (oldEncKey != null && oldEncKey.Data != null &&
                                                        !oldEncKey.Data.SequenceEqual(encKeyDer.Data))
                                                    {
                                                        account.SetKey(KeyType.PublicBankEncryptionKey, encKeyDer);
                                                        account.BankKeysHaveChanged = true;
                                                    }
                                                }

                                                /*
                                                 * Store public bank keys
                                                 */
                                                _accountProvider.Save(account);
                                            }
                                        }
                                        break;


                                    /*
                                     * Process list of order infos
                                     */
                                    case EbicsTransactionMode.HVZ:
                                        // The HVZ order data is parsed. A null result or a null
                                        // `Items` array adds nothing, but the final switch still
                                        // hands `_accountOverview` to the HVZ waiter.
                                        src.HVZOrderData.HVZResponseOrderData hvzResponseOrderData = XMLParser<src.HVZOrderData.HVZResponseOrderData>.Parse(filedata);
                                        if (hvzResponseOrderData?.Items != null)
                                        {
                                            src.HVZOrderData.HVZResponseOrderDataOrderDetails[] orderDetails = hvzResponseOrderData.Items;

                                            // Each order detail becomes a new `BankOrderEntity`
                                            // appended to the shared `_accountOverview` list. This
                                            // method never clears that list, so entries from every
                                            // HVZ result of the transaction accumulate there.
                                            for (Int32 i = 0; i < orderDetails.Length; i++)
                                            {
                                                BankOrderEntity bankOrderEntity = new BankOrderEntity();
                                                // The foreign key is set only when the task was
                                                // linked to an account. Otherwise the entity keeps
                                                // its default value.
                                                if (account != null)
                                                {
                                                    bankOrderEntity.FkAccountEntity = account.Id;
                                                }
                                                src.HVZOrderData.HVZResponseOrderDataOrderDetails orderDetail = orderDetails[i];
                                                bankOrderEntity.OrderType = orderDetail.OrderType;
                                                bankOrderEntity.OrderID = orderDetail.OrderID;
                                                // Only the first digest entry is copied, together
                                                // with its signature version. Further digests in the
                                                // array are ignored.
                                                if (orderDetail.DataDigest.Length != 0)
                                                {
                                                    bankOrderEntity.DataDigest = orderDetail.DataDigest[0].Value;
                                                    bankOrderEntity.DataDigestSignatureVersion = orderDetail.DataDigest[0].SignatureVersion;
                                                }

                                                // The `TryParse` calls below leave the entity
                                                // property at its default when the text does not
                                                // parse. For example, `bool.TryParse` accepts "true"
                                                // or "False" in any case but rejects "1".
                                                Boolean parseBool = false;
                                                DateTime parseDateTime;

                                                if (bool.TryParse(orderDetail.OrderDataAvailable, out parseBool))
                                                {
                                                    bankOrderEntity.OrderDataAvailable = parseBool;
                                                }
                                                if (bool.TryParse(orderDetail.OrderDetailsAvailable, out parseBool))
                                                {
                                                    bankOrderEntity.OrderDetailsAvailable = parseBool;
                                                }


                                                Int64 parseInt64 = 0;
                                                // The order data size is parsed as a 64-bit integer.
                                                // For example, "1048576" becomes 1048576, while a
                                                // blank or non-numeric value leaves `OrderDataSize`
                                                // unset.
                                                if (long.TryParse(orderDetail.OrderDataSize, out parseInt64))
                                                {
                                                    bankOrderEntity.OrderDataSize = parseInt64;
                                                }

                                                Int32 parseInt32 = 0;
                                                // `TotalOrders` is parsed the same way. The variable
                                                // `parseInt32` is reused below for the signature
                                                // counts.
                                                if (int.TryParse(orderDetail.TotalOrders, out parseInt32))
                                                {
                                                    bankOrderEntity.TotalOrders = parseInt32;
                                                }

                                                if (orderDetail.TotalAmount != null)
                                                {
                                                    // `TotalAmount` is formatted with the invariant
                                                    // culture, so the decimal separator is always a dot.
                                                    // For example, 1234.5 becomes "1234.5" on any
                                                    // machine. This differs from the SEPA branches
                                                    // below, which turn dots into commas.
                                                    bankOrderEntity.TotalAmount = ((Decimal)orderDetail.TotalAmount).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                                }
                                                bankOrderEntity.Currency = orderDetail.Currency;

                                                if (orderDetail.FirstOrderInfo != null)
                                                {
                                                    // Only the order party information of
                                                    // `FirstOrderInfo` is copied onto the entity.
                                                    bankOrderEntity.FirstOrderOrderPartyInfo = orderDetail.FirstOrderInfo.OrderPartyInfo;
                                                }

                                                if (orderDetail.SigningInfo != null)
                                                {
                                                    // The counts of signatures done and required, and
                                                    // the ready flag, are each copied only when their
                                                    // text parses. A failure in one leaves just that
                                                    // property at its default.
                                                    if (int.TryParse(orderDetail.SigningInfo.NumSigDone, out parseInt32))
                                                    {
                                                        bankOrderEntity.NumberOfDoneSignatures = parseInt32;
                                                    }
                                                    if (int.TryParse(orderDetail.SigningInfo.NumSigRequired, out parseInt32))
                                                    {
                                                        bankOrderEntity.NumberOfRequiredSignatures = parseInt32;
                                                    }

                                                    if (bool.TryParse(orderDetail.SigningInfo.readyToBeSigned, out parseBool))
                                                    {
                                                        bankOrderEntity.ReadyToBeSigned = parseBool;
                                                    }
                                                }

                                                // An `AccountInfoEntity` is attached only when
                                                // `FirstOrderInfo` carries account information. The
                                                // account number and the bank code each record
                                                // whether the response marked them as international.
                                                if (orderDetail.FirstOrderInfo?.AccountInfo != null)
                                                {
                                                    AccountInfoEntity accountInfoEntity = new AccountInfoEntity();
                                                    if (orderDetail.FirstOrderInfo.AccountInfo.AccountNumber != null)
                                                    {
                                                        if (bool.TryParse(orderDetail.FirstOrderInfo.AccountInfo.AccountNumber.international, out parseBool))
                                                        {
                                                            accountInfoEntity.AccountNumberIsInternational = parseBool;
                                                        }
                                                        accountInfoEntity.AccountNumber = orderDetail.FirstOrderInfo.AccountInfo.AccountNumber.Value;
                                                    }

                                                    if (orderDetail.FirstOrderInfo.AccountInfo.BankCode != null)
                                                    {
                                                        if (bool.TryParse(orderDetail.FirstOrderInfo.AccountInfo.BankCode.international, out parseBool))
                                                        {
                                                            accountInfoEntity.BankCodeIsInternational = parseBool;
                                                        }
                                                        accountInfoEntity.BankCode = orderDetail.FirstOrderInfo.AccountInfo.BankCode.Value;
                                                    }
                                                    bankOrderEntity.AccountInfo = accountInfoEntity;
                                                }

                                                /* Important, here we have an order owner and maybe more signers */
                                                if (orderDetail.OriginatorInfo != null)
                                                {
                                                    // The originator's timestamp is parsed with the
                                                    // current culture's rules and stored as ticks. When
                                                    // parsing fails, the originator entity is still
                                                    // attached without a timestamp.
                                                    Boolean timeGood = DateTime.TryParse(orderDetail.OriginatorInfo.Timestamp, out parseDateTime);
                                                    OriginatorInfoEntity originatorInfoEntity = new OriginatorInfoEntity
                                                    {
                                                        Name = orderDetail.OriginatorInfo.Name,
                                                        PartnerID = orderDetail.OriginatorInfo.PartnerID,
                                                        UserID = orderDetail.OriginatorInfo.UserID,
                                                    };
                                                    if (timeGood)
                                                    {
                                                        originatorInfoEntity.Timestamp = parseDateTime.Ticks;
                                                    }
                                                    bankOrderEntity.OriginatorInfo = originatorInfoEntity;
                                                }

                                                if (orderDetail.SignerInfo != null)
                                                {
                                                    // One `SignerInfoEntity` is created per signer in
                                                    // response order. Only the first permission's
                                                    // authorisation level is kept, and timestamps are
                                                    // stored as ticks when they parse.
                                                    List<SignerInfoEntity> signers = new List<SignerInfoEntity>();
                                                    src.HVZOrderData.HVZResponseOrderDataOrderDetailsSignerInfo[] signs = orderDetail.SignerInfo;
                                                    for (Int32 j = 0; j < signs.Length; j++)
                                                    {
                                                        src.HVZOrderData.HVZResponseOrderDataOrderDetailsSignerInfo signer = signs[j];
                                                        SignerInfoEntity signerInfoEntity = new SignerInfoEntity();
                                                        if (signer.Permission != null && signer.Permission.Length != 0)
                                                        {
                                                            signerInfoEntity.AuthorisationLevel = signer.Permission[0].AuthorisationLevel;
                                                        }
                                                        signerInfoEntity.Name = signer.Name;
                                                        signerInfoEntity.PartnerID = signer.PartnerID;
                                                        signerInfoEntity.UserID = signer.UserID;

                                                        if (DateTime.TryParse(signer.Timestamp, out parseDateTime))
                                                        {
                                                            signerInfoEntity.Timestamp = parseDateTime.Ticks;
                                                        }
                                                        signers.Add(signerInfoEntity);
                                                    }
                                                    bankOrderEntity.Signers = signers;
                                                }

                                                // Every HVZ entity is tagged as coming from the
                                                // EBICS interface and given the default mark from
                                                // settings before it is added to the overview.
                                                bankOrderEntity.InterfaceOrigin = BankInterface.Ebics;

                                                bankOrderEntity.Markiert = U.Settings.DEFAULT_BANK_ORDER_MARK_LAUNCH_MARK;
                                                _accountOverview.Add(bankOrderEntity);
                                            }

                                        }
                                        break;


                                    /* 
                                     * Processing bank orders as sepa pain container 
                                     */
                                    case EbicsTransactionMode.HVT:
                                        // A fresh list is created for each DTO. It is filled by
                                        // the first matching format below and then delivered, even
                                        // when it stays empty.
                                        List<BankOrderInfoEntity> bankOrderInfos = new List<BankOrderInfoEntity>();
                                        // All format parsing is inside this try. Any exception is
                                        // logged by the catch, and the orders gathered up to that
                                        // point are still delivered. A failure halfway through a
                                        // document therefore yields a partial list rather than
                                        // none.
                                        try
                                        {
                                            // The format is detected by checking whether the text
                                            // contains a namespace constant, tested in a fixed
                                            // order: pain.001.001.02, pain.007.001.02,
                                            // pain.002.001.03, pain.008.001.02, pain.001.001.03,
                                            // then DTAZV, then the HVT XML fallback. The first
                                            // match wins, so a text containing two of these
                                            // strings is parsed by the earlier branch.
                                            if (filedata.Contains(U.Settings.PAIN_001_001_02_NAMESPACE))
                                            {
                                                src.container_nnn_001_02_GBIC_3.conxml container = XMLParser<src.container_nnn_001_02_GBIC_3.conxml>.Parse(filedata);
                                                if (container != null)
                                                {
                                                    // Each container item is cast to `MsgPain001`. An
                                                    // item of any other type becomes null, and the next
                                                    // member access ends parsing through the catch
                                                    // below, keeping only the orders gathered so far.
                                                    System.Object[] items = container.Items;

                                                    for (Int32 k = 0; k < items.Length; k++)
                                                    {
                                                        Object item = items[k];
                                                        src.container_nnn_001_02_GBIC_3.MsgPain001 msgPain001 = item as src.container_nnn_001_02_GBIC_3.MsgPain001;
                                                        src.container_nnn_001_02_GBIC_3.PaymentInstructionInformationSCT[] paymentInformations = msgPain001.Document.CstmrCdtTrfInitn.PmtInf;

                                                        for (Int32 l = 0; l < paymentInformations.Length; l++)
                                                        {
                                                            src.container_nnn_001_02_GBIC_3.PaymentInstructionInformationSCT paymentInformation = paymentInformations[l];

                                                            Int64 executionDate = DateTime.Now.Ticks;
                                                            // The execution date is taken from each payment
                                                            // information block's requested execution date,
                                                            // converted to ticks. It is shared by all
                                                            // transactions in that block.
                                                            executionDate = paymentInformation.ReqdExctnDt.Ticks;

                                                            // One originator entity is created per payment
                                                            // information block. The same instance is added to
                                                            // every order built from that block, so a change to
                                                            // one order's originator shows in all of them.
                                                            AccountInfoEntity originator = new AccountInfoEntity();

                                                            originator.Role = Role.Originator;

                                                            if (paymentInformation.DbtrAcct != null && paymentInformation.DbtrAcct.Id != null)
                                                                originator.AccountNumber = paymentInformation.DbtrAcct.Id.IBAN;
                                                            if (paymentInformation.Dbtr != null)
                                                                originator.AccountHolder = paymentInformation.Dbtr.Nm;
                                                            if (paymentInformation.DbtrAgt != null && paymentInformation.DbtrAgt.FinInstnId != null)
                                                                originator.BankCode = paymentInformation.DbtrAgt.FinInstnId.Item.ToString();
                                                            // Bank codes are normalised in three steps.
                                                            // "NOTPROVIDED" in any case, any code starting with
                                                            // "XXXX" in any case, and an empty code are all
                                                            // replaced by the settings constant. For example,
                                                            // "xxxxABCD" is uppercased to "XXXXABCD", matches
                                                            // the prefix, and is replaced.
                                                            if (originator.BankCode.ToUpper() == "NOTPROVIDED")
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper().StartsWith("XXXX"))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(originator.BankCode))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                            if (paymentInformation.CdtTrfTxInf != null)
                                                            {
                                                                src.container_nnn_001_02_GBIC_3.CreditTransferTransactionInformationSCT[] creditTransferTransationInformations = paymentInformation.CdtTrfTxInf;

                                                                for (Int32 m = 0; m < creditTransferTransationInformations.Length; m++)
                                                                {
                                                                    src.container_nnn_001_02_GBIC_3.CreditTransferTransactionInformationSCT creditTransferTransation = creditTransferTransationInformations[m];

                                                                    BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();
                                                                    if (creditTransferTransation.Amt != null && creditTransferTransation.Amt.InstdAmt != null)
                                                                    {
                                                                        // The amount is rendered with the current culture,
                                                                        // and any dot is then turned into a comma. For
                                                                        // example, 1500.75 becomes "1500.75" and then
                                                                        // "1500,75". If the culture already uses a comma,
                                                                        // the replace changes nothing.
                                                                        bankOrder.Currency = creditTransferTransation.Amt.InstdAmt.Ccy.ToString();
                                                                        bankOrder.Amount = creditTransferTransation.Amt.InstdAmt.Value.ToString();
                                                                        bankOrder.Amount = bankOrder.Amount.Replace(".", ",");
                                                                    }
                                                                    if (creditTransferTransation.Purp != null)
                                                                    {
                                                                        bankOrder.Description = creditTransferTransation.Purp.Cd;
                                                                    }
                                                                    // In this pain.001.001.02 branch the `Credit` flag
                                                                    // is false. The pain.001.001.03 branch further down
                                                                    // sets it to true for its credit transfer entries.
                                                                    bankOrder.Credit = false;
                                                                    bankOrder.ExecutionDate = executionDate;

                                                                    // In all pain branches the account list is built in
                                                                    // the same order: originator first, recipient
                                                                    // second.
                                                                    bankOrder.AccountInfos = new List<AccountInfoEntity>();
                                                                    bankOrder.AccountInfos.Add(originator);

                                                                    AccountInfoEntity recipient = new AccountInfoEntity();
                                                                    recipient.Role = Role.Recipient;

                                                                    if (creditTransferTransation.CdtrAcct != null && creditTransferTransation.CdtrAcct.Id != null)
                                                                        recipient.AccountNumber = creditTransferTransation.CdtrAcct.Id.IBAN;
                                                                    if (creditTransferTransation.Cdtr != null)
                                                                        recipient.AccountHolder = creditTransferTransation.Cdtr.Nm;
                                                                    // The recipient's bank code is the creditor agent's
                                                                    // BIC. When the agent is absent, the not-provided
                                                                    // constant is used, and the normalisation below is
                                                                    // applied afterwards.
                                                                    if (creditTransferTransation.CdtrAgt != null && creditTransferTransation.CdtrAgt.FinInstnId != null)
                                                                        recipient.BankCode = creditTransferTransation.CdtrAgt.FinInstnId.BIC.ToString();
                                                                    else
                                                                        recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                    if (recipient.BankCode.ToUpper() == "NOTPROVIDED")
                                                                        recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                    if (recipient.BankCode.ToUpper().StartsWith("XXXX"))
                                                                        recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                    if (String.IsNullOrEmpty(recipient.BankCode))
                                                                        recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                                    bankOrder.AccountInfos.Add(recipient);

                                                                    /*  Store this transaction */
                                                                    bankOrderInfos.Add(bankOrder);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (filedata.Contains(U.Settings.PAIN_007_001_02_NAMESPACE))
                                            {
                                                // For a pain.007 reversal, all entries share the
                                                // group header's creation time as their execution
                                                // date, falling back to the current time when the
                                                // header is absent. The original creditor is mapped
                                                // to the originator and the original debtor to the
                                                // receiver.
                                                src.pain_007_001_02.Document document = XMLParser<src.pain_007_001_02.Document>.Parse(filedata);
                                                if (document != null && document.CstmrPmtRvsl != null && document.CstmrPmtRvsl.OrgnlPmtInfAndRvsl != null)
                                                {
                                                    Int64 executionDate = DateTime.Now.Ticks;
                                                    if (document.CstmrPmtRvsl.GrpHdr != null)
                                                    {
                                                        executionDate = document.CstmrPmtRvsl.GrpHdr.CreDtTm.Ticks;
                                                    }
                                                    src.pain_007_001_02.OriginalPaymentInformation2[] items = document.CstmrPmtRvsl.OrgnlPmtInfAndRvsl;

                                                    for (Int32 k = 0; k < items.Length; k++)
                                                    {
                                                        src.pain_007_001_02.OriginalPaymentInformation2 item = items[k];
                                                        src.pain_007_001_02.PaymentTransactionInformation28[] paymentInformations = item.TxInf;

                                                        for (Int32 l = 0; l < paymentInformations.Length; l++)
                                                        {
                                                            src.pain_007_001_02.PaymentTransactionInformation28 paymentInformation = paymentInformations[l];

                                                            AccountInfoEntity originator = new AccountInfoEntity();
                                                            originator.Role = Role.Originator;

                                                            // Account numbers here come from the `Id` choice
                                                            // element's `Item`, converted to text, rather than
                                                            // from an IBAN property.
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.CdtrAcct != null && paymentInformation.OrgnlTxRef.CdtrAcct.Id != null)
                                                                originator.AccountNumber = paymentInformation.OrgnlTxRef.CdtrAcct.Id.Item.ToString();
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.Cdtr != null)
                                                                originator.AccountHolder = paymentInformation.OrgnlTxRef.Cdtr.Nm;
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.CdtrAgt != null && paymentInformation.OrgnlTxRef.CdtrAgt.FinInstnId != null)
                                                                originator.BankCode = paymentInformation.OrgnlTxRef.CdtrAgt.FinInstnId.BIC.ToString();
                                                            else
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper() == "NOTPROVIDED")
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper().StartsWith("XXXX"))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(originator.BankCode))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                            BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();

                                                            if (paymentInformation.OrgnlTxRef.Amt != null)
                                                            {
                                                                // The reversal amount is taken from the `Amt` choice
                                                                // `Item` as text and gets the same dot-to-comma
                                                                // replacement. No currency is set in this branch.
                                                                bankOrder.Amount = paymentInformation.OrgnlTxRef.Amt.Item.ToString();
                                                                bankOrder.Amount = bankOrder.Amount.Replace(".", ",");
                                                            }
                                                            bankOrder.Credit = false;
                                                            bankOrder.ExecutionDate = executionDate;


                                                            bankOrder.AccountInfos = new List<AccountInfoEntity>();
                                                            bankOrder.AccountInfos.Add(originator);

                                                            AccountInfoEntity receiver = new AccountInfoEntity();
                                                            receiver.Role = Role.Recipient;

                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.DbtrAcct != null && paymentInformation.OrgnlTxRef.DbtrAcct.Id != null)
                                                                receiver.AccountNumber = paymentInformation.OrgnlTxRef.DbtrAcct.Id.Item.ToString();
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.Dbtr != null)
                                                                receiver.AccountHolder = paymentInformation.OrgnlTxRef.Dbtr.Nm;
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.DbtrAgt != null && paymentInformation.OrgnlTxRef.DbtrAgt.FinInstnId != null)
                                                                receiver.BankCode = paymentInformation.OrgnlTxRef.DbtrAgt.FinInstnId.BIC.ToString();
                                                            // The receiver's bank code is set only when the
                                                            // debtor agent exists, and is then normalised like
                                                            // every other bank code in this method.
                                                            if (receiver.BankCode.ToUpper() == "NOTPROVIDED")
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (receiver.BankCode.ToUpper().StartsWith("XXXX"))
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(receiver.BankCode))
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            bankOrder.AccountInfos.Add(receiver);

                                                            /* Store this transaction */
                                                            bankOrderInfos.Add(bankOrder);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (filedata.Contains(U.Settings.PAIN_002_001_03_NAMESPACE))
                                            {
                                                // For a pain.002 status report, entries are built
                                                // the same way as for pain.007. The creation time
                                                // comes from the group header, the original creditor
                                                // becomes the originator, and the original debtor
                                                // becomes the receiver.
                                                src.pain_002_001_03.Document document = XMLParser<src.pain_002_001_03.Document>.Parse(filedata);
                                                if (document != null && document.CstmrPmtStsRpt != null && document.CstmrPmtStsRpt.OrgnlPmtInfAndSts != null)
                                                {
                                                    Int64 executionDate = DateTime.Now.Ticks;
                                                    if (document.CstmrPmtStsRpt.GrpHdr != null)
                                                    {
                                                        executionDate = document.CstmrPmtStsRpt.GrpHdr.CreDtTm.Ticks;
                                                    }
                                                    src.pain_002_001_03.OriginalPaymentInformationSEPA[] items = document.CstmrPmtStsRpt.OrgnlPmtInfAndSts;

                                                    for (Int32 k = 0; k < items.Length; k++)
                                                    {
                                                        src.pain_002_001_03.OriginalPaymentInformationSEPA item = items[k];
                                                        src.pain_002_001_03.PaymentTransactionInformationSEPA[] paymentInformations = item.TxInfAndSts;

                                                        for (Int32 l = 0; l < paymentInformations.Length; l++)
                                                        {
                                                            src.pain_002_001_03.PaymentTransactionInformationSEPA paymentInformation = paymentInformations[l];

                                                            AccountInfoEntity originator = new AccountInfoEntity();
                                                            originator.Role = Role.Originator;

                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.CdtrAcct != null && paymentInformation.OrgnlTxRef.CdtrAcct.Id != null)
                                                                originator.AccountNumber = paymentInformation.OrgnlTxRef.CdtrAcct.Id.IBAN;
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.Cdtr != null)
                                                                originator.AccountHolder = paymentInformation.OrgnlTxRef.Cdtr.Nm;
                                                            // Here the creditor agent's `FinInstnId` choice
                                                            // `Item` is used as the bank code, with the
                                                            // not-provided constant as the fallback.
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.CdtrAgt != null && paymentInformation.OrgnlTxRef.CdtrAgt.FinInstnId != null)
                                                                originator.BankCode = paymentInformation.OrgnlTxRef.CdtrAgt.FinInstnId.Item.ToString();
                                                            else
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper() == "NOTPROVIDED")
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper().StartsWith("XXXX"))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(originator.BankCode))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                            BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();

                                                            if (paymentInformation.OrgnlTxRef.Amt != null)
                                                            {
                                                                // Currency and amount come from the instructed
                                                                // amount. The amount is rendered as text with dots
                                                                // turned into commas, for example 20.5 becomes
                                                                // "20,5".
                                                                bankOrder.Currency = paymentInformation.OrgnlTxRef.Amt.InstdAmt.Ccy.ToString();

                                                                bankOrder.Amount = paymentInformation.OrgnlTxRef.Amt.InstdAmt.Value.ToString();
                                                                bankOrder.Amount = bankOrder.Amount.Replace(".", ",");
                                                            }

                                                            bankOrder.Credit = false;
                                                            bankOrder.ExecutionDate = executionDate;


                                                            bankOrder.AccountInfos = new List<AccountInfoEntity>();
                                                            bankOrder.AccountInfos.Add(originator);

                                                            AccountInfoEntity receiver = new AccountInfoEntity();
                                                            receiver.Role = Role.Recipient;

                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.DbtrAcct != null && paymentInformation.OrgnlTxRef.DbtrAcct.Id != null)
                                                                receiver.AccountNumber = paymentInformation.OrgnlTxRef.DbtrAcct.Id.IBAN;
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.Dbtr != null)
                                                                receiver.AccountHolder = paymentInformation.OrgnlTxRef.Dbtr.Nm;
                                                            if (paymentInformation.OrgnlTxRef != null && paymentInformation.OrgnlTxRef.DbtrAgt != null && paymentInformation.OrgnlTxRef.DbtrAgt.FinInstnId != null)
                                                                receiver.BankCode = paymentInformation.OrgnlTxRef.DbtrAgt.FinInstnId.Item.ToString();
                                                            if (receiver.BankCode.ToUpper() == "NOTPROVIDED")
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (receiver.BankCode.ToUpper().StartsWith("XXXX"))
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(receiver.BankCode))
                                                                receiver.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            bankOrder.AccountInfos.Add(receiver);
                                                            bankOrderInfos.Add(bankOrder);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (filedata.Contains(U.Settings.PAIN_008_001_02_NAMESPACE))
                                            {
                                                /* GBIC 3 */

                                                src.pain_008_001_02_GBIC_3.Document pain_008_001_02_document = XMLParser<src.pain_008_001_02_GBIC_3.Document>.Parse(filedata);
                                                // For pain.008 direct debits, the creditor of each
                                                // payment information block is the originator,
                                                // shared by all its transactions. Each debtor
                                                // becomes a recipient. All entries use the group
                                                // header's creation time, falling back to the
                                                // current time.
                                                if (pain_008_001_02_document != null && pain_008_001_02_document.CstmrDrctDbtInitn != null && pain_008_001_02_document.CstmrDrctDbtInitn.PmtInf != null)
                                                {
                                                    Int64 executionDate = DateTime.Now.Ticks;
                                                    if (pain_008_001_02_document.CstmrDrctDbtInitn.GrpHdr != null)
                                                    {
                                                        executionDate = pain_008_001_02_document.CstmrDrctDbtInitn.GrpHdr.CreDtTm.Ticks;
                                                    }
                                                    src.pain_008_001_02_GBIC_3.PaymentInstructionInformationSDD[] items = pain_008_001_02_document.CstmrDrctDbtInitn.PmtInf;

                                                    for (Int32 k = 0; k < items.Length; k++)
                                                    {
                                                        src.pain_008_001_02_GBIC_3.PaymentInstructionInformationSDD item = items[k];

                                                        AccountInfoEntity originator = new AccountInfoEntity();
                                                        originator.Role = Role.Originator;

                                                        if (item.CdtrAcct != null && item.CdtrAcct.Id != null)
                                                            originator.AccountNumber = item.CdtrAcct.Id.IBAN;
                                                        if (item.Cdtr != null)
                                                            originator.AccountHolder = item.Cdtr.Nm;
                                                        if (item.CdtrAgt != null && item.CdtrAgt.FinInstnId != null)
                                                            originator.BankCode = item.CdtrAgt.FinInstnId.Item.ToString();
                                                        if (originator.BankCode.ToUpper() == "NOTPROVIDED")
                                                            originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                        if (originator.BankCode.ToUpper().StartsWith("XXXX"))
                                                            originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                        if (String.IsNullOrEmpty(originator.BankCode))
                                                            originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;


                                                        if (item.DrctDbtTxInf != null)
                                                        {
                                                            src.pain_008_001_02_GBIC_3.DirectDebitTransactionInformationSDD[] creditTransferTransationInformations = item.DrctDbtTxInf;

                                                            for (Int32 m = 0; m < creditTransferTransationInformations.Length; m++)
                                                            {
                                                                src.pain_008_001_02_GBIC_3.DirectDebitTransactionInformationSDD creditTransferTransation = creditTransferTransationInformations[m];

                                                                BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();
                                                                if (creditTransferTransation.InstdAmt != null)
                                                                {
                                                                    // The instructed amount is converted with the same
                                                                    // dot-to-comma step, and its currency code is stored
                                                                    // as text.
                                                                    bankOrder.Amount = creditTransferTransation.InstdAmt.Value.ToString();
                                                                    bankOrder.Amount = bankOrder.Amount.Replace(".", ",");

                                                                    bankOrder.Currency = creditTransferTransation.InstdAmt.Ccy.ToString();
                                                                }
                                                                if (creditTransferTransation.Purp != null)
                                                                {
                                                                    bankOrder.Description = creditTransferTransation.Purp.Cd;
                                                                }
                                                                bankOrder.Credit = false;
                                                                bankOrder.ExecutionDate = executionDate;

                                                                bankOrder.AccountInfos = new List<AccountInfoEntity>();
                                                                bankOrder.AccountInfos.Add(originator);

                                                                AccountInfoEntity recipient = new AccountInfoEntity();
                                                                recipient.Role = Role.Recipient;

                                                                // The recipient's account, name and bank code come
                                                                // from the debtor fields of the individual direct
                                                                // debit transaction.
                                                                if (creditTransferTransation.DbtrAcct != null && creditTransferTransation.DbtrAcct.Id != null)
                                                                    recipient.AccountNumber = creditTransferTransation.DbtrAcct.Id.IBAN;
                                                                if (creditTransferTransation.Dbtr != null)
                                                                    recipient.AccountHolder = creditTransferTransation.Dbtr.Nm;
                                                                if (creditTransferTransation.DbtrAgt != null && creditTransferTransation.DbtrAgt.FinInstnId != null)
                                                                    recipient.BankCode = creditTransferTransation.DbtrAgt.FinInstnId.Item.ToString();
                                                                if (recipient.BankCode.ToUpper() == "NOTPROVIDED")
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                if (recipient.BankCode.ToUpper().StartsWith("XXXX"))
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                if (String.IsNullOrEmpty(recipient.BankCode))
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                                bankOrder.AccountInfos.Add(recipient);

                                                                /* Store this transaction */
                                                                bankOrderInfos.Add(bankOrder);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (filedata.Contains(U.Settings.PAIN_001_001_03_NAMESPACE))
                                            {
                                                /* GBIC 3 */

                                                src.pain_001_001_03_GBIC_3.Document pain_001_001_03_document = XMLParser<src.pain_001_001_03_GBIC_3.Document>.Parse(filedata);
                                                // For pain.001.001.03 credit transfers, the debtor
                                                // is the originator for the whole block and each
                                                // creditor is a recipient. All entries use the group
                                                // header's creation time.
                                                if (pain_001_001_03_document != null && pain_001_001_03_document.CstmrCdtTrfInitn != null && pain_001_001_03_document.CstmrCdtTrfInitn.PmtInf != null)
                                                {
                                                    Int64 executionDate = DateTime.Now.Ticks;
                                                    if (pain_001_001_03_document.CstmrCdtTrfInitn.GrpHdr != null)
                                                    {
                                                        executionDate = pain_001_001_03_document.CstmrCdtTrfInitn.GrpHdr.CreDtTm.Ticks;
                                                    }
                                                    src.pain_001_001_03_GBIC_3.PaymentInstructionInformationSCT[] items = pain_001_001_03_document.CstmrCdtTrfInitn.PmtInf;

                                                    for (Int32 k = 0; k < items.Length; k++)
                                                    {
                                                        src.pain_001_001_03_GBIC_3.PaymentInstructionInformationSCT item = items[k];

                                                        AccountInfoEntity originator = new AccountInfoEntity();
                                                        originator.Role = Role.Originator;

                                                        if (item.DbtrAcct != null && item.DbtrAcct.Id != null)
                                                            originator.AccountNumber = item.DbtrAcct.Id.IBAN;
                                                        if (item.Dbtr != null)
                                                            originator.AccountHolder = item.Dbtr.Nm;
                                                        // Here the originator's bank code is normalised only
                                                        // inside this block. When the debtor agent is
                                                        // missing, `BankCode` keeps the entity's default and
                                                        // is not replaced by the constant.
                                                        if (item.DbtrAgt != null && item.DbtrAgt.FinInstnId != null)
                                                        {
                                                            originator.BankCode = item.DbtrAgt.FinInstnId.Item.ToString();
                                                            if (originator.BankCode.ToUpper() == "NOTPROVIDED")
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (originator.BankCode.ToUpper().StartsWith("XXXX"))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                            if (String.IsNullOrEmpty(originator.BankCode))
                                                                originator.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                        }

                                                        if (item.CdtTrfTxInf != null)
                                                        {
                                                            src.pain_001_001_03_GBIC_3.CreditTransferTransactionInformationSCT[] creditTransferTransationInformations = item.CdtTrfTxInf;

                                                            for (Int32 m = 0; m < creditTransferTransationInformations.Length; m++)
                                                            {
                                                                src.pain_001_001_03_GBIC_3.CreditTransferTransactionInformationSCT creditTransferTransation = creditTransferTransationInformations[m];

                                                                BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();
                                                                if (creditTransferTransation.Amt != null && creditTransferTransation.Amt.InstdAmt != null)
                                                                {
                                                                    bankOrder.Currency = creditTransferTransation.Amt.InstdAmt.Ccy.ToString();

                                                                    bankOrder.Amount = creditTransferTransation.Amt.InstdAmt.Value.ToString();
                                                                    bankOrder.Amount = bankOrder.Amount.Replace(".", ",");

                                                                }
                                                                if (creditTransferTransation.Purp != null)
                                                                {
                                                                    bankOrder.Description = creditTransferTransation.Purp.Cd;
                                                                }
                                                                // Entries from this namespace are flagged as credit,
                                                                // in contrast to the other pain branches above,
                                                                // which set false.
                                                                bankOrder.Credit = true;
                                                                bankOrder.ExecutionDate = executionDate;

                                                                bankOrder.AccountInfos = new List<AccountInfoEntity>();
                                                                bankOrder.AccountInfos.Add(originator);

                                                                AccountInfoEntity recipient = new AccountInfoEntity();
                                                                recipient.Role = Role.Recipient;

                                                                if (creditTransferTransation.CdtrAcct != null && creditTransferTransation.CdtrAcct.Id != null)
                                                                    recipient.AccountNumber = creditTransferTransation.CdtrAcct.Id.IBAN;
                                                                if (creditTransferTransation.Cdtr != null)
                                                                    recipient.AccountHolder = creditTransferTransation.Cdtr.Nm;
                                                                // The BIC string is assigned directly. The
                                                                // normalisation that follows still maps
                                                                // "NOTPROVIDED", an "XXXX" prefix and empty values
                                                                // to the constant.
                                                                if (creditTransferTransation.CdtrAgt != null && creditTransferTransation.CdtrAgt.FinInstnId != null)
                                                                    recipient.BankCode = creditTransferTransation.CdtrAgt.FinInstnId.BIC;
                                                                else
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                if (recipient.BankCode.ToUpper() == "NOTPROVIDED")
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                if (recipient.BankCode.ToUpper().StartsWith("XXXX"))
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                                if (String.IsNullOrEmpty(recipient.BankCode))
                                                                    recipient.BankCode = U.Settings.BANK_CODE_NOT_PROVIDED;

                                                                bankOrder.AccountInfos.Add(recipient);

                                                                /* Store this transaction */
                                                                bankOrderInfos.Add(bankOrder);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (DTAZVToBankOrderInfoMarshaller.IsDTAZVFormat(filedata))
                                            {
                                                // When the text is recognised as DTAZV, the
                                                // marshaller's list replaces the empty list created
                                                // above and is delivered as a whole.
                                                bankOrderInfos = DTAZVToBankOrderInfoMarshaller.Marshall(filedata);
                                            }
                                            else
                                            {
                                                // Any text matching none of the formats above is
                                                // treated as HVT order info XML. A null parse result
                                                // or missing `OrderInfo` delivers an empty list.
                                                src.HVTOrderData.HVTResponseOrderData hvtResponseOrderData = XMLParser<src.HVTOrderData.HVTResponseOrderData>.Parse(filedata);
                                                if (hvtResponseOrderData?.OrderInfo != null)
                                                {
                                                    src.HVTOrderData.HVTResponseOrderDataOrderInfo[] orderInfoItems = hvtResponseOrderData.OrderInfo;

                                                    for (Int32 i = 0; i < orderInfoItems.Length; i++)
                                                    {
                                                        src.HVTOrderData.HVTResponseOrderDataOrderInfo orderInfoItem = orderInfoItems[i];
                                                        BankOrderInfoEntity bankOrder = new BankOrderInfoEntity();
                                                        if (orderInfoItem.Amount != null)
                                                        {
                                                            // The amount and currency strings are copied exactly
                                                            // as the bank sent them, without the dot-to-comma
                                                            // step used for SEPA. The credit flag is set only
                                                            // when `isCredit` parses as a boolean.
                                                            bankOrder.Amount = orderInfoItem.Amount.Value;
                                                            bankOrder.Currency = orderInfoItem.Amount.Currency;

                                                            if (Boolean.TryParse(orderInfoItem.Amount.isCredit, out Boolean credit))
                                                            {
                                                                bankOrder.Credit = credit;
                                                            }
                                                        }
                                                        if (orderInfoItem.Description != null)
                                                        {
                                                            src.HVTOrderData.HVTResponseOrderDataOrderInfoDescription[] orderInfoItemDescriptions = orderInfoItem.Description;
                                                            for (Int32 j = 0; j < orderInfoItemDescriptions.Length; j++)
                                                            {
                                                                src.HVTOrderData.HVTResponseOrderDataOrderInfoDescription orderInfoItemDescription = orderInfoItemDescriptions[j];
                                                                // Description lines are concatenated in order, each
                                                                // followed by the boundary constant, starting from a
                                                                // null `Description`. For example, lines "Rent" and
                                                                // "May" give "Rent" + boundary + "May" + boundary.
                                                                bankOrder.Description = bankOrder.Description + orderInfoItemDescription.Value + U.Settings.BANK_ORDER_DESCRIPTION_ERZ_BOUNDARY;
                                                            }
                                                        }

                                                        // An order without descriptions gets the
                                                        // not-provided constant as its description, so the
                                                        // field is never left null or empty.
                                                        if (String.IsNullOrEmpty(bankOrder.Description))
                                                        {
                                                            bankOrder.Description = U.Settings.BANK_CODE_NOT_PROVIDED;
                                                        }

                                                        // The execution date is parsed with the current
                                                        // culture and stored as ticks. When parsing fails,
                                                        // `ExecutionDate` keeps its default.
                                                        if (DateTime.TryParse(orderInfoItem.ExecutionDate, out DateTime date))
                                                        {
                                                            bankOrder.ExecutionDate = date.Ticks;
                                                        }

                                                        // The account list is created only when
                                                        // `AccountInfo` is present. Each entry is taken from
                                                        // either the international or the national account
                                                        // number, and the international form is checked
                                                        // first.
                                                        if (orderInfoItem.AccountInfo != null)
                                                        {
                                                            bankOrder.AccountInfos = new List<AccountInfoEntity>();

                                                            src.HVTOrderData.HVTResponseOrderDataOrderInfoAccountInfo[] accountInfos = orderInfoItem.AccountInfo;
                                                            for (Int32 j = 0; j < accountInfos.Length; j++)
                                                            {
                                                                src.HVTOrderData.HVTResponseOrderDataOrderInfoAccountInfo accountInfo = accountInfos[j];
                                                                AccountInfoEntity accountInfoEntity = new AccountInfoEntity();
                                                                if (accountInfo.AccountNumber != null)
                                                                {
                                                                    if (Boolean.TryParse(accountInfo.AccountNumber.international, out Boolean international))
                                                                    {
                                                                        accountInfoEntity.AccountNumberIsInternational = international;
                                                                    }
                                                                    accountInfoEntity.AccountNumber = accountInfo.AccountNumber.Value;
                                                                    // Roles are mapped in two steps. An empty role first
                                                                    // becomes Other. Then "A", "B" and "C" map to
                                                                    // Originator, Recipient and Charges. Any other
                                                                    // value, including null, falls to `default` and
                                                                    // keeps the current role. So "" ends as Other, while
                                                                    // "D" keeps the entity's initial role.
                                                                    if (String.IsNullOrEmpty(accountInfo.AccountNumber.Role))
                                                                        accountInfoEntity.Role = Role.Other;
                                                                    switch (accountInfo.AccountNumber.Role)
                                                                    {
                                                                        case "A": accountInfoEntity.Role = Role.Originator; break;
                                                                        case "B": accountInfoEntity.Role = Role.Recipient; break;
                                                                        case "C": accountInfoEntity.Role = Role.Charges; break;
                                                                        default: accountInfoEntity.Role = accountInfoEntity.Role; break;
                                                                    }
                                                                }
                                                                else if (accountInfo.NationalAccountNumber != null)
                                                                {
                                                                    // A national account number is always marked as not
                                                                    // international. Its role letter is mapped the same
                                                                    // way as for international numbers.
                                                                    accountInfoEntity.AccountNumberIsInternational = false;
                                                                    accountInfoEntity.AccountNumber = accountInfo.NationalAccountNumber.Value;
                                                                    if (String.IsNullOrEmpty(accountInfo.NationalAccountNumber.Role))
                                                                        accountInfoEntity.Role = Role.Other;
                                                                    switch (accountInfo.NationalAccountNumber.Role)
                                                                    {
                                                                        case "A": accountInfoEntity.Role = Role.Originator; break;
                                                                        case "B": accountInfoEntity.Role = Role.Recipient; break;
                                                                        case "C": accountInfoEntity.Role = Role.Charges; break;
                                                                        default: accountInfoEntity.Role = accountInfoEntity.Role; break;
                                                                    }
                                                                }

                                                                // The bank code and account holder are copied when
                                                                // present. Unlike the SEPA branches, this branch
                                                                // applies no bank-code normalisation.
                                                                if (accountInfo.BankCode != null)
                                                                {
                                                                    if (Boolean.TryParse(accountInfo.BankCode.international, out Boolean international))
                                                                    {
                                                                        accountInfoEntity.BankCodeIsInternational = international;
                                                                    }
                                                                    accountInfoEntity.BankCode = accountInfo.BankCode.Value;
                                                                }
                                                                if (accountInfo.AccountHolder != null)
                                                                {
                                                                    accountInfoEntity.AccountHolder = accountInfo.AccountHolder.Value;
                                                                }
                                                                bankOrder.AccountInfos.Add(accountInfoEntity);
                                                            }
                                                        }
                                                        bankOrderInfos.Add(bankOrder);
                                                    }
                                                }
                                            }
                                        }
                                        catch(Exception e)
                                        {
                                            // Any parsing failure in the HVT branch is logged as a
                                            // parser error and is not rethrown, so the waiter
                                            // below is always released.
                                            Trace.TraceError("Failed to parser.", e, CustomExceptionTypes.PARSER_ERROR);
                                        }
                                        // The collected list is delivered, possibly empty or
                                        // partial. When several DTOs carry HVT data, only the
                                        // first call that completes the source determines the
                                        // result.
                                        hvtResponseCompletionSource.TrySetResult(bankOrderInfos);
                                        break;
                                    /*
                                     * Get a list of all supported version signatures from target bank
                                     */
                                    case EbicsTransactionMode.HEV:
                                        // The HEV response is parsed. A null response or null
                                        // `Items` yields an empty list of version numbers.
                                        src.HEV.ebicsHEVResponse hevResponse = XMLParser<src.HEV.ebicsHEVResponse>.Parse(filedata);
                                        List<String> versionNumbers = new List<String>();
                                        if (hevResponse?.Items != null)
                                        {
                                            foreach (object item in hevResponse.Items)
                                            {
                                                // Only items of the version-number type contribute
                                                // their value. Other item types in the response are
                                                // skipped.
                                                src.HEV.ebicsHEVResponseVersionNumber versionNumber = item as src.HEV.ebicsHEVResponseVersionNumber;
                                                Boolean hasValue = versionNumber != null;

                                                if (hasValue)
                                                {
                                                    versionNumbers.Add(versionNumber.Value);
                                                }
                                            }
                                        }
                                        // The version strings are delivered in response order. As
                                        // with HVT, a later DTO cannot replace a list that an
                                        // earlier one already delivered.
                                        hevRequestCompletionSource.TrySetResult(versionNumbers);
                                        break;
                                }

                            }
                        }
                    }
                    break;
            }

            // The handled task id is taken off the outstanding set. This happens for every class
            // of result, including unknown class names, so the countdown to the final completion
            // keeps moving.
            this._unsentResults.Remove(taskResult.TaskId);
            // While other task results are still outstanding, the method returns here. The
            // mode-level completions below run only for the last result of the transaction.
            if (this._unsentResults.Count != 0)
            {
                return;
            }

            // These completions release waiters that could not be finished by a single result. HVZ
            // receives the overview gathered from all results. HPB receives the last result's
            // status. HVT and HEV receive empty lists, which only take effect if no earlier order
            // data completed those sources. VSS and VSZ report through the HVE/HVS signature
            // source.
            switch (_currentMode.ToOrderMode())
            {
                case EbicsTransactionMode.HVZ:
                    hvzRequestCompletionSource.TrySetResult(_accountOverview);
                    break;
                case EbicsTransactionMode.HPB:
                    hpbRequestCompletionSource.TrySetResult(success);
                    break;
                case EbicsTransactionMode.HVT:
                    hvtResponseCompletionSource.TrySetResult(new List<BankOrderInfoEntity>());
                    break;
                case EbicsTransactionMode.HEV:
                    hevRequestCompletionSource.TrySetResult(new List<String>());
                    break;
                case EbicsTransactionMode.VSS:
                case EbicsTransactionMode.VSZ:
                    hveSignatureRequestCompletionSource.TrySetResult(success);
                    break;
            }
        }
    }
}
