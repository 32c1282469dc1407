/// <summary>
/// Selects between loading from Resources and loading from asset bundles.
/// </summary>
public enum RunType
{
    ResourceLoad = 0,
    AssetBundleLoad
};
