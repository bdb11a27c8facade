/*
 * Declares a bucket for the haptic-enabled setting, whose key is added to the shared key-to-bucket
 * map after the base class adds its own.
 */
using System.Collections.Generic;

namespace Core
{
    public class BucketHaptic : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_HAPTIC_MANAGER";
        public const string HAPTIC_ENABLED = "haptic_enabled";

        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            keyBucketDict.Add(HAPTIC_ENABLED, this);
        }

        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }
    }
}
