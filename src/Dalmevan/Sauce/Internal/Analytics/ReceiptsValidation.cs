/*
 * Serializable shapes for a store receipt (store, transaction ID and payload) and for a Google
 * payload made of JSON text and a signature.
 */
using System;
using UnityEngine;

namespace Dalmevan.Sauce.Internal.Analytics
{
    [Serializable]
    internal class StoreReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    [Serializable]
    internal class GooglePayload
    {
        public string json;
        public string signature;
    }
}
