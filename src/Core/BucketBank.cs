/*
 * Declares a bank bucket that adds two currency keys to the shared key-to-bucket map and, after
 * the base class handles incoming server data, runs an extra comparison on the currency amount
 * key.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core
{
    public class BucketBank : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_BANK";
        public const string BANK_CURRENCY_AMMOUNT = "bank_currency_ammount";
        public const string BANK_CURRENCY_GIFT_REGISTRATION = "bank_currency_gift_registration";

        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }

        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            keyBucketDict.Add(BANK_CURRENCY_AMMOUNT, this);
            keyBucketDict.Add(BANK_CURRENCY_GIFT_REGISTRATION, this);
        }

        public override void HandleBucketServerData(Hashtable data)
        {
            base.HandleBucketServerData(data);
            HandleServerData(data);
        }

        private void HandleServerData(Hashtable data)
        {
            // The loop runs exactly once, with i = 0, so CompareKeysGreater receives the string
            // "0" as its third argument.
            for (int i = 0; i < 1; i++)
            {
                CompareKeysGreater(data, BANK_CURRENCY_AMMOUNT, i.ToString());
            }
        }
    }
}
