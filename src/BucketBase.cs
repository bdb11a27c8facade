using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of saved keys that is merged with the server's copy.
/// </summary>
public abstract class BucketBase
{
    public abstract string GetBucketKey();

    public virtual void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
    }

    public virtual void HandleBucketServerData(Hashtable data)
    {
    }

    public virtual bool GetAllowsCloudSave()
    {
        return true;
    }

    /// <summary>
    /// The server's number replaces the local one only when it is greater.
    /// </summary>
    protected void CompareKeysGreater(Hashtable data, string key, string suffix)
    {
        string fullKey = key + suffix;
        if (data.ContainsKey(fullKey))
        {
            int serverValue = Convert.ToInt32(data[fullKey]);
            if (serverValue > PlayerPrefs.GetInt(fullKey, 0))
            {
                PlayerPrefs.SetInt(fullKey, serverValue);
            }
        }
    }
}
