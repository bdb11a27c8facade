/// <summary>
/// Minimal bucket whose only own behaviour is returning its bucket key.
/// </summary>
public class BucketDefault : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_DEFAULT";
    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
